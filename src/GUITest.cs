using UnityEngine;

public class GUITest : MonoBehaviour {

	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public GUIStyle Texture1;

    void OnGUI()
    {

        // Pixel rects do not scale with the screen. Only the first button uses Texture1.
        if (GUI.Button(new Rect(20, 40, 80, 20) , "Level 1" , Texture1))
        {
            // Scene names must be in the build settings for LoadLevel.
            Application.LoadLevel("aaaa");
        }
        if (GUI.Button(new Rect(20, 70, 80, 20), "Level 2"))
        {
            Application.LoadLevel("bbbb");
        }
    }
}
