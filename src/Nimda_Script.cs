/*
 * Each frame positions and scales this object from an opacity value split at 50. With opacity at
 * 0, x becomes 0.5 + 0.3 × (−1) = 0.2 and the scale is −0.05 on x and y.
 */
using UnityEngine;

public class Nimda_Script : MonoBehaviour {
	
	void Start () {
		
	}
	
	
	void Update () {
		GameObject slider = GameObject.Find ("Slider");
		float opacity = 0;
		
		if (opacity <= 50) {
			
			float pos = 0.5f + 0.3f * ((opacity-50) / 50);
			transform.localPosition = new Vector3(pos , 0.5f , 0);
			
			float rate = -0.05f + 0.1f * (opacity / 100);
			transform.localScale = new Vector3(rate , rate , 1);
			
		} else {
			float rate = -0.05f * ((opacity-50) /50);
			transform.localScale = new Vector3(rate , rate , 1);
			
			float pos = 0.5f + 0.3f * ((opacity - 50 ) / 50) ;
			transform.localPosition = new Vector3(pos , 0.5f , 0);
			
		}
	}
}
