/*
 * Floats this object upward while fading its sprite's alpha, then deactivates it. OnEnable resets
 * the height and alpha, so the effect replays each time the object is re-enabled.
 */
using UnityEngine;

public class ScoreFadeScript : MonoBehaviour {

	Vector3 pos;
	float yValue;
	float alphaValue = 1.0f;
	public SpriteRenderer sprite;
	void OnEnable()
	{
		yValue = transform.position.y;
		alphaValue = 1.0f;
	}

	void Start () {
		yValue = transform.position.y;
		alphaValue = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
		yValue += Time.deltaTime * 0.9f;
		// Both change by 0.9 per second, so alpha hits 0 after about 1.11 seconds, by which time
		// the object has risen about one unit.
		alphaValue = alphaValue - Time.deltaTime * 0.9f;
		// RGB is forced to white on every frame, so any tint set elsewhere is lost.
		sprite.color = new Color(1.0f, 1.0f, 1.0f, alphaValue);

		transform.position = new Vector3(transform.position.x, yValue,  transform.position.z);
		if (alphaValue <= 0.0f) 
		{
			gameObject.SetActive (false);
		}
	}
}
