/*
 * Holds an effect reference and destroys its own GameObject when Clear is called.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Reward : MonoBehaviour {

    public GameObject m_Effect;
	// Use this for initialization
	void Start () {
	
	}
    public void Clear()
    {
       GameObject.Destroy(gameObject);
    }
}
