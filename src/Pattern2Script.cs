/*
 * Sways this object endlessly: 1 unit right over 1.5 seconds, then back, at constant speed.
 */
using UnityEngine;
using DG.Tweening;

public class Pattern2Script : MonoBehaviour
{
    private int starSelection;

    void OnEnable() {}

    private void OnDisable() {}
    
    void Start()
    {
        this.transform.DOBlendableMoveBy(new Vector3(1, 0, 0), 1.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }
}
