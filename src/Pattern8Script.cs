/*
 * Oscillates three assigned objects vertically by 0.7 units over 2 seconds per leg, with the first
 * starting down and the other two up, so it moves opposite to them.
 */
using UnityEngine;
using DG.Tweening;

public class Pattern8Script : MonoBehaviour {

	// Use this for initialization
	public GameObject frontNetI;
	public GameObject frontNetII;
	public GameObject frontNetIII;

	void OnEnable () {

	}

	void OnDisable () {

	}

	void Start () {
		
		frontNetI.transform.DOBlendableMoveBy(new Vector3(0, -0.7f, 0), 2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		frontNetII.transform.DOBlendableMoveBy(new Vector3(0, 0.7f, 0), 2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		frontNetIII.transform.DOBlendableMoveBy(new Vector3(0, 0.7f, 0), 2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }
}
