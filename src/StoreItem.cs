/*
 * One store entry whose buttons and labels follow PlayerPrefs. The key "Buy" plus the index marks
 * ownership, "SelBall" holds the chosen index and "star" holds the balance. Buying spends stars
 * and records ownership; selecting stores the index. Both actions report back through delegates.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreItem : MonoBehaviour {

	public delegate void BuyCall(int index);
	public delegate void SelCall(int index);
	private BuyCall _BuyCallFunc;
	private SelCall _SelCallFunc;

	public Text _CountText;
	public GameObject _Sel;
	public GameObject _Buy;
	public GameObject _seled;

	public Image _IconBox;
	public Image _SelBtn;

	private int _Index;
	private int _Count;

	public BuyCall BuyCallFunc 
	{
		get 
		{
			return _BuyCallFunc;
		}
		set 
		{
			_BuyCallFunc = value;
		}
	}
	public SelCall SelCallFunc
	{
		get 
		{
			return _SelCallFunc;
		}
		set 
		{
			_SelCallFunc = value;
		}
	}

    /// <summary>
    /// Tints the icon, button and price text with the colour ThemColor last stored.
    /// </summary>
    public void UpdateColor()
    {
        _IconBox.color = ThemColor.GetCurColor();
        _SelBtn.color = ThemColor.GetCurColor();
        _CountText.color = ThemColor.GetCurColor();
    }
	/// <summary>
	/// Must run before UpdateStatus or the buy handlers, since they read _Index and _Count.
	/// </summary>
	public void UpdateCount(int index, int count)
	{
		_Index = index;
		_Count = count;

		_CountText.text = count.ToString ();
	}

	public void UpdateStutas()
	{
		int iValue = 0;
		string str = "Buy" + _Index.ToString();
		if(PlayerPrefs.HasKey(str))
		{
			iValue = PlayerPrefs.GetInt (str);
		}
		// Item 0 counts as owned even with no key saved.
		if (iValue == 1 || _Index == 0) 
		{
			_Sel.SetActive (true);
			_Buy.SetActive (false);
			_seled.SetActive (false);
		}
		else
		{
			_Sel.SetActive (false);
			_Buy.SetActive (true);
			_seled.SetActive (false);
		}

		iValue = 0;

		// With no SelBall key the selected index defaults to 0, so item 0 shows as selected.
		if (PlayerPrefs.HasKey ("SelBall")) 
		{
			iValue = PlayerPrefs.GetInt ("SelBall");
		}

        // The selected state overrides both owned and unowned states.
        if (iValue == _Index)
        {
            _Sel.SetActive(false);
            _Buy.SetActive(false);
            _seled.SetActive(true);
        }


    }

	public void ClickedBuyBtn()
	{
		int iValue = 0;
		if (PlayerPrefs.HasKey ("star")) 
		{
			iValue = PlayerPrefs.GetInt ("star");
		}

		// With 50 stars and a price of 30, the balance becomes 20 and the item is marked owned;
		// with 20 stars nothing changes and no callback fires.
		if (iValue >= _Count) 
		{
			PlayerPrefs.SetInt ("star", (iValue - _Count));
			string str = "Buy" + _Index.ToString();
			PlayerPrefs.SetInt (str, 1);

			if (_BuyCallFunc != null) 
			{
				_BuyCallFunc (_Index);
			}
		}
	}

	public void ClickedSelBtn()
	{
		PlayerPrefs.SetInt ("SelBall", _Index);

		if (_SelCallFunc != null) 
		{
			_SelCallFunc (_Index);
		}
	}

}
