/*
 * Logs a message on each frame that mouse button 0, 1 or 2 is held.
 */
using UnityEngine;

public class TouchS : MonoBehaviour {
	
	
	void Start () {
	}
	
	void Update () {
		
		if(Input.GetMouseButton(0)){
			Debug.Log("migi");
		}
		if(Input.GetMouseButton(1)){
			Debug.Log ("hidari");
		}
		if(Input.GetMouseButton(2)){
			Debug.Log ("naka");
		}
		
	}
}
