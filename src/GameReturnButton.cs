/*
 * Puts a return button on the game screen that opens a yes/no dialog and, on yes, flashes the
 * choice and loads back_scene_name. The state field changes only through button presses during
 * draw: 0 shows the corner button, 2 shows the dialog and 3 flashes yes. update watches for state
 * 3 and switches the scene once the UiAnimation flicker reports it has finished. It reaches its
 * host object through SendMessage with noAttack and stopCamera, so components on the same object
 * receive those calls.
 */
using UnityEngine;

public class GameReturnButton : MonoBehaviour
{

	private GameData game_data;
	private UiAnimation ui_animation;
	private int state;//0が通常、1が完全に表示されてないとき、2が完全に表示されているとき、3が選択されたとき

	public string back_scene_name;
	private GUIStyle button_img = new GUIStyle();//returnボタン
	private Rect button_rect;

	private Rect back_rect;//完全に画像が表示されているとき
	private Texture2D back_img;
	private Rect back_string_rect;//確認文字
	private Texture2D back_string_img;
	private Rect ok_rect;
	private GUIStyle ok_img = new GUIStyle();
	private Rect no_rect;
	private GUIStyle no_img = new GUIStyle();

	public bool flag_flag;

	// Use this for initialization
	void Start ()
	{
		// The UiAnimation added here supplies the press tint and the flicker timing used by draw
		// and update.
		ui_animation = this.gameObject.AddComponent<UiAnimation> ();

		game_data = GameObject.FindWithTag ("GameData").GetComponent<GameData> ();

		// All rects are fractions of the screen, worked out once in Start. The Full HD layout uses
		// a taller corner button and puts yes and no at 0.5 of the height instead of 0.6.
		if(Window_Ratio.Full_HD_flag){
			button_rect  = new Rect (Screen.width * 0.925f, Screen.height * 0.05f, Screen.width * 0.05f, Screen.height * 0.07f);
			back_rect = new Rect (Screen.width * 0.1f, Screen.height * 0.1f, Screen.width * 0.8f, Screen.height * 0.8f);
			back_string_rect = new Rect (Screen.width * 0.2f, Screen.height * 0.2f, Screen.width * 0.65f, Screen.height * 0.2f);
			ok_rect = new Rect (Screen.width * 0.25f, Screen.height * 0.5f, Screen.width * 0.15f, Screen.height * 0.08f);
			no_rect = new Rect (Screen.width * 0.6f, Screen.height * 0.5f, Screen.width * 0.15f, Screen.height * 0.08f);
		}else{
			button_rect  = new Rect (Screen.width * 0.925f, Screen.height * 0.05f, Screen.width * 0.05f, Screen.height * 0.05f);
			back_rect = new Rect (Screen.width * 0.1f, Screen.height * 0.1f, Screen.width * 0.8f, Screen.height * 0.8f);
			back_string_rect = new Rect (Screen.width * 0.2f, Screen.height * 0.2f, Screen.width * 0.65f, Screen.height * 0.2f);
			ok_rect = new Rect (Screen.width * 0.25f, Screen.height * 0.6f, Screen.width * 0.15f, Screen.height * 0.08f);
			no_rect = new Rect (Screen.width * 0.6f, Screen.height * 0.6f, Screen.width * 0.15f, Screen.height * 0.08f);
		}

		button_img.normal.background = Resources.Load ("Texture/Player/ReturnButton/Discontinuation_UI_peke_select") as Texture2D;

		if(!flag_flag){
			back_img = Resources.Load ("Texture/Player/ReturnButton/Discontinuation_UI_back") as Texture2D;
		}else{
			back_img = Resources.Load ("Texture/Player/ReturnButton/Discontinuation_UI_back") as Texture2D;
		}

		back_string_img = Resources.Load ("Texture/Player/ReturnButton/Discontinuation_UI_txt") as Texture2D;
		ok_img.normal.background = Resources.Load ("Texture/Player/ReturnButton/Discontinuation_UI_yes") as Texture2D;
		no_img.normal.background = Resources.Load ("Texture/Player/ReturnButton/Discontinuation_UI_no") as Texture2D;
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void update ()
	{
		// The scene is switched only after calculateFlicker returns true, so the yes flash plays
		// out first. Before loading, the flicker is ended, the camera is stopped and unused assets
		// are unloaded.
		if (state == 3 && ui_animation.calculateFlicker ()) {
			ui_animation.endFlicker ();

			gameObject.SendMessage ("stopCamera");
			Resources.UnloadUnusedAssets ();
			Application.LoadLevel (back_scene_name);
		}
	}

	void OnGUI ()
	{

	}

	public void draw ()
	{
		GUI.depth = 1;

		switch (state) {

		case 0:
			// noAttack true is sent on every draw in this state, which keeps attacks enabled while
			// the dialog is closed.
			gameObject.SendMessage ("noAttack", true);
			firstButton ();
			break;

		case 1:
			break;

		case 2:
			secondButton ();
			break;

		// No buttons are drawn in state 3, so no more choices can be made while the flash plays.
		case 3:
			GUI.DrawTexture (back_rect, back_img);
			GUI.DrawTexture (back_string_rect, back_string_img);
			ui_animation.drawFlicker (ref ok_img, ref ok_rect);
			GUI.DrawTexture (no_rect, no_img.normal.background);
			break;
		}
	}

	private void firstButton ()
	{

		if (GUI.Button (button_rect, "", button_img)) {
			gameObject.SendMessage ("noAttack", false);
			state = 2;
		}
	}

	private void moveButton ()
	{

	}

	private void secondButton ()
	{
				
		GUI.DrawTexture (back_rect, back_img);
		GUI.DrawTexture (back_string_rect, back_string_img);
		
		// The blue tint applies only to the button drawn next, and the colour is reset to white
		// after it so the tint does not spread to other GUI.
		if (ui_animation.pushButton (ok_rect)) {
			GUI.color = new Color (0f, 0.5f, 1f, 1f);
		}
		
		if (GUI.Button (ok_rect, "", ok_img)) {
			ui_animation.setFlicker ();
			state = 3;
		}
		
		GUI.color = new Color (1f, 1f, 1f, 1f);
		
		if (ui_animation.pushButton (no_rect)) {
			GUI.color = new Color (0f, 0.5f, 1f, 1f);
		}
		
		if (GUI.Button (no_rect, "", no_img)) {
			// No returns to state 0, whose next draw sends noAttack true and turns attacks back
			// on.
			state = 0;
		}
		
		GUI.color = new Color (1f, 1f, 1f, 1f);
	}
		

}
