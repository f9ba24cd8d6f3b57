/*
 * Store panel. At Start it gives each StoreItem its index and the price at the same position in
 * _Price, refreshes the item, wires the item's buy and select callbacks back to this dialog, then
 * hides itself. ShowStore reopens the panel with an animation and re-tints the items.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class StoreDialog : MonoBehaviour {

	public GameScript _GameScript;

	public Text _Title;
	public DOTweenAnimation _ShowAnimation;
	public List<int> _Price = new List<int>();

	public List<StoreItem> _Item = new List<StoreItem>();
	void Start () {
		
		// _Price needs at least as many entries as _Item, or indexing throws.
		for(int i = 0; i < _Item.Count; i++)
		{
			_Item[i].UpdateCount (i, _Price [i]);
			_Item [i].UpdateStutas ();
			_Item [i].BuyCallFunc = new StoreItem.BuyCall(BuyCallFunc);
			_Item[i].SelCallFunc = new StoreItem.SelCall(SelCallFunc);
		}
        gameObject.SetActive(false);
	}

    public void ShowStore()
    {
        gameObject.SetActive(true);
        // Restarts the tweens tagged with id "11" so the opening animation plays from the start on
        // each show.
        _ShowAnimation.DORestartById("11");

        for (int i = 0; i < _Item.Count; i++)
        {
            _Item[i].UpdateColor();
        }
    }

    public void ClickedCloseBtn()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// After a purchase only the bought item is refreshed, followed by the game's star display.
    /// </summary>
    void BuyCallFunc(int index)
    {
        if (index < _Item.Count)
        {
            _Item[index].UpdateStutas();
        }

        _GameScript.UpdateStar();
    }
    /// <summary>
    /// A new selection changes which item shows as selected, so every item is refreshed.
    /// </summary>
    void SelCallFunc(int index)
    {
        for (int i = 0; i < _Item.Count; i++)
        {
            _Item[i].UpdateStutas();
        }
    }
}
