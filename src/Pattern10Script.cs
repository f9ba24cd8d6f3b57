/*
 * Scrolls four front nets left in an endless loop, starting them one second apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Pattern10Script : MonoBehaviour
{

    public GameObject frontNetI, frontNetII, frontNetIII, frontNetIV;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Each net moves 3 units left over 3 seconds and jumps back on restart. The 1-second gaps
    /// space the nets a third of a cycle, 1 unit, apart. Blendable moves add to other position
    /// tweens on the same net.
    /// </summary>
    IEnumerator StartAnimationRoutine()
    {
        frontNetI.transform.DOBlendableMoveBy(new Vector3(-3f, 0f, 0f), 3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        yield return new WaitForSeconds(1f);
        frontNetII.transform.DOBlendableMoveBy(new Vector3(-3f, 0f, 0f), 3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        yield return new WaitForSeconds(1f);
        frontNetIII.transform.DOBlendableMoveBy(new Vector3(-3f, 0f, 0f), 3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        yield return new WaitForSeconds(1f);
        frontNetIV.transform.DOBlendableMoveBy(new Vector3(-3f, 0f, 0f), 3f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
    }

    void Start()
    {
        // Started from Start, so it runs once per object lifetime; the empty OnEnable does not
        // restart it.
        StartCoroutine("StartAnimationRoutine");
    }
}
