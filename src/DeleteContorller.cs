/*
 * Keeps a single copy alive across scene loads and destroys it when a scene named in scene_name is
 * loaded.
 */
using UnityEngine;

public class DeleteContorller : MonoBehaviour {
	public string[] scene_name;
	public string[] tag_name = new string[]{};
	// Use this for initialization
	void Start () {
		for (int i = 0; i < tag_name.Length; i++) {
			GameObject[] objects = GameObject.FindGameObjectsWithTag (tag_name [i]);			
			// Two or more objects with the tag means a copy already exists. Destroy is deferred,
			// so DontDestroyOnLoad below is still reached.
			if (objects.Length >= 2) {	
				Destroy (gameObject);
			}
		}
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnLevelWasLoaded() {
		for (int index=0; index<scene_name.Length; index++) {
			if (Application.loadedLevelName == scene_name[index]) {
				Destroy(gameObject);
			}
		}
	}
}
