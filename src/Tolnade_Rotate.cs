using UnityEngine;

public class Tolnade_Rotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rotation is per frame, not per second, so spin speed follows frame rate.
		gameObject.transform.Rotate (0, 10, 0);
	}
}
