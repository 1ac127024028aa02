/*
 * Each frame positions this object from an opacity value split at 50 and logs which branch ran.
 * With opacity at 0, it logs "err" and x becomes 0.8.
 */
using UnityEngine;

public class Panda_Script : MonoBehaviour {

	
	void Start () {
		
	}
	
	
	void Update () {
		GameObject slider = GameObject.Find ("Slider");
		float opacity = 0;
		
		
		if (opacity <= 50) {
			Debug.Log("err");
			float pos = 0.8f - 1.2f * (opacity / 100);
			transform.localPosition = new Vector3(pos , 0.5f , 0);
			
		} else {
			Debug.Log ("true");
			float rate = -0.1f + 0.1f * (opacity / 100);
			transform.localScale = new Vector3(rate , rate , 1);
			float pos = 0.2f + 0.3f * ((opacity-50) / 50) ;
			transform.localPosition = new Vector3(pos , 0.5f , 0);
			
		}
	}
}
