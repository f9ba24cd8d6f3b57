/*
 * Moves this object up one unit over 1.5 seconds and back down, linearly, forever.
 */
using UnityEngine;
using DG.Tweening;

public class Pattern3Script : MonoBehaviour {

    void OnEnable () {
		

    }

	void OnDisable () {
		
	}

	void Start () {
        transform.DOBlendableMoveBy(new Vector3(0, 1, 0), 1.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);

    }
}
