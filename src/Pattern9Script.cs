/*
 * Oscillates four assigned objects vertically by one unit over 2 seconds per leg. The first and
 * third start downward and the second and fourth upward, so neighbours always move in opposite
 * directions.
 */
using UnityEngine;
using DG.Tweening;

public class Pattern9Script : MonoBehaviour {

	// Use this for initialization
	public GameObject frontNetI;
	public GameObject frontNetII;
	public GameObject frontNetIII;
	/// <summary>
	/// All four must be assigned before Start, or it throws.
	/// </summary>
	public GameObject frontNetIV;

	void OnEnable () {

	}

	void OnDisable () {

	}

	void Start () {
		
		frontNetI.transform.DOBlendableMoveBy(new Vector3(0, -1, 0), 2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		frontNetII.transform.DOBlendableMoveBy(new Vector3(0, 1, 0), 2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		frontNetIII.transform.DOBlendableMoveBy(new Vector3(0, -1, 0), 2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		frontNetIV.transform.DOBlendableMoveBy(new Vector3(0, 1, 0), 2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
	}
}
