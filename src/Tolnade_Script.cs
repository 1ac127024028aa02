using UnityEngine;

public class Tolnade_Script : MonoBehaviour {
	private float Destroy_Time;
	// Use this for initialization
	void Start () {
		Destroy_Time = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Counts frames, not seconds: 300 frames, moving 0.2 units each, gives a range of about 60
		// units, with lifetime tied to frame rate.
		Destroy_Time ++;
		gameObject.transform.Translate (new Vector3 (0, 0, 0.2f));
		if (Destroy_Time > 300) {
			Destroy (gameObject);
		}
	}
}
