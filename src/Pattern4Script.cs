/*
 * Slides three assigned objects in step along x by 0.6 units, 1.2 seconds each way, looping back
 * and forth without end once Start runs.
 */
using UnityEngine;
using DG.Tweening;

public class Pattern4Script : MonoBehaviour {

	/// <summary>
	/// All three must be assigned in the Inspector, or Start throws.
	/// </summary>
	public GameObject frontNetI;
	public GameObject frontNetII;
	public GameObject frontNetIII;

    void OnEnable () {


	}

	void OnDisable () {

	}

	void Start () {
		frontNetI.transform.DOBlendableMoveBy(new Vector3(0.6f, 0, 0), 1.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		frontNetII.transform.DOBlendableMoveBy(new Vector3(0.6f, 0, 0), 1.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		frontNetIII.transform.DOBlendableMoveBy(new Vector3(0.6f, 0, 0), 1.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
	}
}
