using UnityEngine;

public class Tolnade_Script : MonoBehaviour {
	private float Frame_Count;
	// Use this for initialization
	void Start () {
		Frame_Count = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Counts frames, not seconds: 300 frames, moving 0.2 units each, gives a range of about 60
		// units, with lifetime tied to frame rate.
		Frame_Count ++;
		gameObject.transform.Translate (new Vector3 (0, 0, 0.2f));
		if (Frame_Count > 300) {
			Destroy (gameObject);
		}
	}
}
