/*
 * Flashes a combo GUITexture. GetCombo resets it to transparent at its base scale. Update then
 * fades it in while growing it, and once alpha reaches 1 it turns it transparent again.
 */
using UnityEngine;

public class Combo_GUI : MonoBehaviour {
	public GUITexture C_GUI;
	bool combo_flug;
	float Gui_alpha;
	public float first_UI_Scale;
	public float Speed_UI_Scale;
	// Use this for initialization
	void Start () {
		// RGB is copied from GUI.color, and only alpha is animated.
		C_GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,0);
	}
	
	// Update is called once per frame
	void Update () {
		if (combo_flug) {
			if( Gui_alpha < 1f ){
				// The step is per frame, not per second, so the fade takes about 20 frames. The
				// scale is first_UI_Scale + Speed_UI_Scale * alpha; for example, 1 + 0.5 * 0.5 =
				// 1.25.
				Gui_alpha += 0.05f;
				C_GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,Gui_alpha);
				float UI_scale = Speed_UI_Scale * Gui_alpha;
				C_GUI.transform.localScale = new Vector3(first_UI_Scale + UI_scale,first_UI_Scale + UI_scale);
			}else{
				// combo_flug stays true, so this reset repeats every frame until the next
				// GetCombo.
				C_GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,0);
			}
		}
	}

	public void GetCombo(){
		combo_flug = true;
		Gui_alpha = 0;
		C_GUI.transform.localScale = new Vector3 (first_UI_Scale, first_UI_Scale);
		C_GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,Gui_alpha);
	}
}
