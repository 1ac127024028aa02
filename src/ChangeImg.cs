/*
 * Provides imgDraw, a repeat button whose background shows after_img while it is held and
 * before_img otherwise, and also logs the mouse position while the left button is held and clicks
 * on a 20-pixel corner button.
 */
using UnityEngine;

public class ChangeImg : MonoBehaviour {

    float count = 0.0f;

    /// <summary>
    /// One style is shared by every call: after_img while the button is held, else before_img.
    /// </summary>
    GUIStyle style = new GUIStyle();

    bool push_flag;

    public bool enable_change = false;

    float nopush_time;
    float nopush_add_time = 0.5f;

    void Start () {
	
	}
    void Update()
    {
        if(Input.GetMouseButton(0)){
            Debug.Log("positon"+Input.mousePosition);
        }
    }
	void OnGUI () {
        if (GUI.Button(new Rect(0, 0, 20, 20), string.Empty))
        {
            Debug.Log("Button");
        }
    
    
    }

    public bool imgDraw(ref Rect arg_rect,ref Texture2D before_img,ref Texture2D after_img){

        if (GUI.RepeatButton(arg_rect, string.Empty , style))
        {
            style.normal.background = after_img;
            // Nothing in this class resets enable_change, so after the first hold imgDraw keeps
            // returning true even once the button is released.
            enable_change = true;
        }
        else
        {
            style.normal.background = before_img;
        }

        return enable_change;
    }
}
