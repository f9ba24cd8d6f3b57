/*
 * Turns this object about z continuously, while Update sets the world rotation of four assigned
 * objects back to identity every frame.
 */
using UnityEngine;
using DG.Tweening;

public class Pattern6Script : MonoBehaviour {

	// Use this for initialization
	public GameObject frontNetI;
	public GameObject frontNetII;
	public GameObject frontNetIII;
	public GameObject frontNetIV;

	void OnEnable () {

	}

	void OnDisable () {

	}

	void Start () {
        // Incremental loops add 60 degrees per cycle instead of restarting, so after 3 seconds the
        // total turn is 120 degrees.
        transform.DOBlendableRotateBy(new Vector3(0, 0, 60), 1.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);

    }
	
	// Update is called once per frame
	void Update () {
		frontNetI.transform.rotation = Quaternion.identity;
		frontNetII.transform.rotation = Quaternion.identity;
		frontNetIII.transform.rotation = Quaternion.identity;
		frontNetIV.transform.rotation = Quaternion.identity;
    }
}
