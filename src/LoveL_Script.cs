/*
 * Each frame places this object from an opacity value split at 50. With opacity at 0, the first
 * branch gives scale (0, 0, 1) and x 0.5.
 */
using UnityEngine;

public class LoveL_Script : MonoBehaviour {

	void Start () {
	
	}
	
	
	void Update () {
		GameObject slider = GameObject.Find ("Slider");
		float opacity = 0;
		
		if (opacity <= 50) {
			float rate = -0.05f * ((opacity) / 50);
			transform.localScale = new Vector3(rate , rate , 1);
			float pos = 0.5f + 0.3f * ((opacity ) / 50);
			transform.localPosition = new Vector3(pos , 0.5f , 0);
			
			
		} else {
			
			float pos = 0.8f - 0.6f * ((opacity-50)/50);
			
			transform.localPosition = new Vector3(pos , 0.5f , 0);
			
		}
	}
}
