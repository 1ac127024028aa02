using UnityEngine;

public class DeleteObject : MonoBehaviour {
	float delete_time;
	public float delete_add_time = 2;
	// Use this for initialization
	void Start () {
		// Fixed at spawn: with the default 2, the object is removed about 2 seconds later.
		delete_time = Time.time + delete_add_time;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time > delete_time) {
			Destroy(gameObject);
		}
	}
}
