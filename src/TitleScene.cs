/*
 * Title screen with two phases. First, a single push button flickers after a mouse release, then
 * two mode buttons appear, one for the tutorial and one for normal play. Update and OnGUI pass
 * control to Scene2DBase's sceneUpdate and guiUpdate, and the overridden mainUpdate, mainGui and
 * changedGui hold this screen's steps. Choosing a mode records the choice, starts the flicker on
 * that button and calls changeDelegate. changedGui then keeps drawing both buttons until the
 * flicker ends and fades out. Textures load from Resources in Start, and the background and button
 * widths depend on Window_Ratio.Full_HD_flag.
 */
using UnityEngine;

public class TitleScene: Scene2DBase {
	/// <summary>
	/// Each style's background is swapped between the normal and selected textures as the button is
	/// pressed.
	/// </summary>
	private GUIStyle push_style = new GUIStyle();		//トップスタイル
	private GUIStyle tutorial_style = new GUIStyle();	//チュートリアルシーンスタイル
	private GUIStyle play_style = new GUIStyle();		//プレイスタイル
	private Texture2D push_img;							//プッシュ画像
	private Texture2D push_on_img;						//プッシュ画像が押されているとき。
	private Texture2D one_play_img;						//通常プレイ画像
	private Texture2D one_play_on_img;
	private Texture2D tutorial_play_img;
	private Texture2D tutorial_play_on_img;
	private Rect top_button_rect;
	private Rect chosen_rect = new Rect();
	private Rect tutorial_rec;
	private Rect play_rec;
	
	/// <summary>
	/// The chosen button's texture and rect are copied here, so changedGui can keep flickering that
	/// button after the choice.
	/// </summary>
	private Texture2D chosen_img;	//遷移用
	private bool play_chosen;
	
	/// <summary>
	/// Becomes true when the push button's flicker finishes, which switches mainGui to the two mode
	/// buttons.
	/// </summary>
	private bool first_select;					//フラグ
	private UiAnimation ui_animation;
	/// <summary>
	/// Set on a mode choice, so the mode buttons stop responding once one has been chosen.
	/// </summary>
	private bool change_flag;
	/// <summary>
	/// first_push_flag follows whether the left mouse button is held, to pick the pressed image.
	/// </summary>
	private bool first_push_flag;
	/// <summary>
	/// first_pushed_flag stops input handling after the first release, so later clicks cannot
	/// restart the flicker.
	/// </summary>
	private bool first_pushed_flag;

	public string tutorial_scene_name;			//遷移先の名前
	private GameData game_data;					//ゲームデータ
	
	private void Start(){
		// Full_HD_flag selects the background and a button width of 30% of screen width, or 32.5%
		// otherwise. At 1920x1080 the push button sits at (672, 810) and is 576 by 216.
		if (Window_Ratio.Full_HD_flag) {
			background_img = Resources.Load ("Texture/Title/kashika_title") as Texture2D;
            top_button_rect = new Rect(35f * Screen.width / 100, 75f * Screen.height / 100, 30f * Screen.width / 100, 20f * Screen.height / 100);
			tutorial_rec = new Rect (10f * Screen.width / 100, 75f * Screen.height / 100, 30f * Screen.width / 100, 20f * Screen.height / 100);
			play_rec = new Rect (60f * Screen.width / 100, 75f * Screen.height / 100, 30f * Screen.width / 100, 20f * Screen.height / 100);
		} else {
			background_img = Resources.Load ("Texture/Title/kashika_title_4_3") as Texture2D;
            top_button_rect = new Rect(35f * Screen.width / 100, 75f * Screen.height / 100, 32.5f * Screen.width / 100, 20f * Screen.height / 100);
			tutorial_rec = new Rect (10f * Screen.width / 100, 75f * Screen.height / 100, 32.5f * Screen.width / 100, 20f * Screen.height / 100);
			play_rec = new Rect (60f * Screen.width / 100, 75f * Screen.height / 100, 32.5f * Screen.width / 100, 20f * Screen.height / 100);
		}
		one_play_img = Resources.Load ("Texture/Title/title_game_start") as Texture2D;
		one_play_on_img = Resources.Load ("Texture/Title/title_game_start_selected") as Texture2D;
        push_img = Resources.Load ("Texture/Title/title_gamestert") as Texture2D;
        push_on_img = Resources.Load("Texture/Title/title_gamestert_selected") as Texture2D;
		tutorial_play_img = Resources.Load ("Texture/Title/title_tutorial") as Texture2D;
		tutorial_play_on_img = Resources.Load ("Texture/Title/title_tutorial_selected") as Texture2D;
		
		push_style.normal.background = push_img;
		play_style.normal.background = one_play_img;
		tutorial_style.normal.background = tutorial_play_img;
		
		init ();
		// UiAnimation and GameData are added at runtime rather than expected on the object.
		ui_animation = gameObject.AddComponent<UiAnimation> ();
		game_data = gameObject.AddComponent<GameData> ();
	}
	
	private void Update(){
		sceneUpdate ();
	}
	
	public override void mainUpdate(){
		if (!first_select && !first_pushed_flag) {
			// Any held left button, anywhere on screen, shows the pressed image. The release plays
			// the sound and starts the flicker.
			if (Input.GetMouseButton (0)) {
                first_push_flag = true; 
            }
            else 
            {
                first_push_flag = false;
            }

            if (Input.GetMouseButtonUp(0)) 
            {
                seUse();
                ui_animation.setFlicker();
                first_pushed_flag = true;
            }
		}
	}
	
	public override void changedSceneUpdate(){
		if (ui_animation.calculateFlicker ()) {

		}
	}
	
	private void OnGUI(){
        //UIの設定
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background_img);
		guiUpdate ();
	}
	
	public override void mainGui(){
		if (!first_select) {
			// The mode buttons replace the push button only once the flicker started by the
			// release is running and calculateFlicker returns true.
			if (ui_animation.getAnimation_flag () && ui_animation.calculateFlicker ()) {
                first_select = true;
            }
                                    
            if (first_push_flag)
            {
                ui_animation.drawFlicker(ref push_on_img, ref top_button_rect);
            }
            else
            {
                ui_animation.drawFlicker(ref push_img, ref top_button_rect);
            }
            
		} else if (!change_flag) {
			// pushButton is checked before GUI.Button, so the selected image appears in the same
			// pass as the press.
			if (ui_animation.pushButton (tutorial_rec)) {
				tutorial_style.normal.background = tutorial_play_on_img;
			} else {
				tutorial_style.normal.background = tutorial_play_img;
			}
			if (GUI.Button (tutorial_rec, "", tutorial_style)) {
				next_scene = tutorial_scene_name;
                // Choosing the tutorial stores 0 through saveOnePlay and saveMemberCount before
                // the scene change is requested.
                game_data.saveOnePlay(0);
                game_data.saveMemberCount(0);
				seUse ();
				chosen_img = tutorial_play_img;
				chosen_rect = tutorial_rec;
				ui_animation.setFlicker ();
				changeDelegate (next_scene);
				// play_chosen records which mode was chosen: false for tutorial, true for normal play.
				// changedGui reads it to decide which button stays drawn.
				play_chosen = false;
				change_flag = true;
			}
			if (ui_animation.pushButton (play_rec)) {
				play_style.normal.background = one_play_on_img;
			} else {
				play_style.normal.background = one_play_img;
			}
			if (GUI.Button (play_rec, "", play_style)) {
                seUse();
				chosen_img = one_play_img;
				chosen_rect = play_rec;
				ui_animation.setFlicker ();
				changeDelegate (next_scene);
				play_chosen = true;
				change_flag = true;
			}
		}

	}
        
	public override void changedGui(){
		// The chosen button flickers while the other is drawn unchanged, and its click result is
		// ignored. Once getAnimation_flag turns false, the flicker is ended and useFadeOut runs on
		// each later pass.
		ui_animation.drawFlicker (ref chosen_img, ref chosen_rect);
		if (!play_chosen) {
			GUI.Button(play_rec, "", play_style);
		}else{
			GUI.Button (tutorial_rec, "", tutorial_style);
		}
		if (!ui_animation.getAnimation_flag ()) {
			ui_animation.endFlicker ();
			useFadeOut();
		}
		
		
	}
}
