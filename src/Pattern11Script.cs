/*
 * Makes four objects bob up and down in a staggered wave: Start runs a coroutine that gives each
 * object an endless linear yoyo tween, each starting one second after the previous.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Pattern11Script : MonoBehaviour
{
    public GameObject frontNetI;
    public GameObject frontNetII;
    public GameObject frontNetIII;
    public GameObject frontNetIV;

    void OnEnable() {}

    private void OnDisable() {}
    
    private IEnumerator StartAnimationRoutine()
    {
        // Rises 3 units relative to the current position over 3 seconds and returns, so each full
        // cycle lasts 6 seconds.
        this.frontNetI.transform.DOBlendableMoveBy(new Vector3(0, 3, 0), 3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        yield return new WaitForSeconds(1f);
        this.frontNetII.transform.DOBlendableMoveBy(new Vector3(0, 3, 0), 3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        yield return new WaitForSeconds(1f);
        this.frontNetIII.transform.DOBlendableMoveBy(new Vector3(0, 3, 0), 3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        yield return new WaitForSeconds(1f);
        this.frontNetIV.transform.DOBlendableMoveBy(new Vector3(0, 3, 0), 3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }
    void Start()
    {
        // The string must match the coroutine's method name exactly.
        StartCoroutine("StartAnimationRoutine");
    }
}
