/*
 * Shows a play-mode choice screen with two image buttons that slide in from opposite screen edges,
 * built on the Scene2DBase state machine. Start sets up the panels, a UiAnimation component for
 * each and a GameData component, and calls setFadeIn so startGui can fade the black overlay away.
 * The update overrides move both panels every frame in the start, main and change states. The GUI
 * overrides draw the panels but only mainGui acts on clicks. The left panel writes zeros to
 * GameData, goes to one_play_scene_name and requests a fade-out; the right panel writes OnePlay 1
 * and goes to next_scene.
 */
using UnityEngine;

public class PlayModeScene : Scene2DBase
{

//---------- メンバ変数 ------------//

	public string one_play_scene_name ;
	private UiAnimation animation_left ;
	private UiAnimation animation_right ;
	public Rect left_rect ;
	public Rect right_rect ;
	GameData game_data ;
	GUIStyle player_img = new GUIStyle ();
	GUIStyle players_img = new GUIStyle();
	/// <summary>
	/// Set only by the left panel, so changedGui fades out only after that choice.
	/// </summary>
	private bool fade_out_flag ;

//===========================================================================
//
//　関数名 ： Start()
//　
//　初期化を担当する
//
//===========================================================================

	// Use this for initialization
	void Start () 
	{
	
		base.Start();

		// Alpha starts at 1, so the screen begins fully black and useFadeIn in startGui lowers it
		// step by step.
		setFadeIn();

		// Each panel gets its own UiAnimation instance, so the two slides keep separate state.
		animation_left = gameObject.AddComponent<UiAnimation>() ;
		animation_right = gameObject.AddComponent<UiAnimation>() ;

		player_img.normal.background = Resources.Load ("Texture/play_number_UI/solo_UI") as Texture2D;
		players_img.normal.background = Resources.Load ("Texture/play_number_UI/multh_UI") as Texture2D;

		// Rects are in percent of screen size. The left panel starts fully off the left edge (x
		// -50%, width 45%) and the right one just past the right edge (x 100%). On a 1920x1080
		// screen left_rect starts at (-960, 216, 864, 756).
		left_rect = new Rect (-50.0F * Screen.width / 100, 20.0F * Screen.height / 100, 45.0F * Screen.width / 100, 70.0F * Screen.height / 100);
		right_rect = new Rect (100.0F * Screen.width / 100, 20.0F * Screen.height / 100, 45.0F * Screen.width / 100, 70.0F * Screen.height / 100);

		animation_left.setSlideAnimation (-80.0F, 2.5F);
		animation_right.setSlideAnimation (100.0F + 50.0F, 100.0F - 47.5F);
		animation_left.setAnimationSpd (2.9F);
		animation_right.setAnimationSpd (2.9F);
		game_data = gameObject.AddComponent<GameData>();
		game_data.saveMemberCount(0);
	}

//===========================================================================
//
//　関数名 ： Update()
//　
//　処理の更新を担当する
//
//===========================================================================

	// Update is called once per frame
	void Update () 
	{
		sceneUpdate() ;
	}

//===========================================================================
//
//　関数名 ： startUpdate()
//　
//　開始時に呼び出される
//
//===========================================================================

	public override void startUpdate()
	{

		// Unlike the base version this does not call nextDelegate. The copy that init appends to
		// sceneUpdate still moves the scene to state 1 once start_time has passed.
		animation_left.calculateSlide(false) ;
		animation_right.calculateSlide(false) ;
		// sideSlide writes the new position back through ref, so the same rects drawn by the GUI
		// methods move.
		animation_left.sideSlide(ref left_rect) ;
		animation_right.sideSlide(ref right_rect) ;
	}

//===========================================================================
//
//　関数名 ： mainUpdate()
//　
//　メイン時に呼び出される
//
//===========================================================================

	public override void mainUpdate()
	{
		animation_left.calculateSlide(false) ;
		animation_right.calculateSlide(false) ;
		animation_left.sideSlide(ref left_rect) ;
		animation_right.sideSlide(ref right_rect) ;
	}

//===========================================================================
//
//　関数名 ： changedSceneUpdate()
//　
//　次のシーン遷移時に呼び出される
//
//===========================================================================

	public override void changedSceneUpdate()
	{
		// calculateSlide gets true only here, while changing to another scene.
		animation_left.calculateSlide(true) ;
		animation_right.calculateSlide(true) ;
		animation_left.sideSlide(ref left_rect) ;
		animation_right.sideSlide(ref right_rect) ;
	}

//===========================================================================
//
//　関数名 ： OnGUI()
//　
//　GUIの更新を担当する
//
//===========================================================================

	void OnGUI()
	{
		// base.OnGUI draws the background and scrolling text and checks the return key before the
		// state's GUI method runs, so the panels and the fade overlay are drawn on top.
		base.OnGUI();
		guiUpdate();
	}

//===========================================================================
//
//　関数名 ： startGui()
//　
//　開始時に呼び出される
//
//===========================================================================

	public override void startGui()
	{
		// The button results are ignored, so clicks before state 1 do nothing.
		GUI.Button (left_rect, "", player_img) ;
		GUI.Button (right_rect, "", players_img) ;
		// Drawn after the buttons, so the black overlay covers them while alpha falls to 0.
		useFadeIn();
	}

//===========================================================================
//
//　関数名 ： mainGui()
//　
//　メイン時に呼び出される
//
//===========================================================================

	public override void mainGui()
	{
		// The panel is tinted blue while pushButton reports it pressed. The left UiAnimation
		// instance is queried for both rects.
		if (animation_left.pushButton (left_rect)) 
		{
			GUI.color = new Color (0.0F, 0.5F, 1.0F, 1.0F) ;
		}
		if (GUI.Button (left_rect, "", player_img))
		{
			seUse();
			// changeDelegate acts only in state 1 and then removes mainGui, so the first click
			// wins and later clicks are ignored.
			changeDelegate(one_play_scene_name);
			game_data.savePlayer_number(0);
			game_data.saveConnected(0);
			// This panel writes OnePlay 0 and the right one writes 1. RoadScene, SelectWeaponScene
			// and SelectWeaponContorller branch on load_OnePlay() for these two values.
			game_data.saveOnePlay(0);
			fade_out_flag = true ;
		}
		// Resets the tint so it does not carry over to the right panel.
		GUI.color = new Color (1.0F, 1.0F, 1.0F, 1.0F) ;
		if (animation_left.pushButton (right_rect))
		{
			GUI.color = new Color (0.0F, 0.5F, 1.0F, 1.0F) ;
		}
		if (GUI.Button (right_rect, "", players_img)) 
		{
			seUse();
			// next_scene is passed back to itself, so the target is whatever value the component
			// already holds.
			changeDelegate(next_scene);
			game_data.saveOnePlay(1);
		}
	}

//===========================================================================
//
//　関数名 ： changedGui()
//　
//　終了時に呼び出される
//
//===========================================================================

	public override void changedGui()
	{
		// The panels stay visible but inert during the change. The fade runs only when the left
		// choice set fade_out_flag.
		GUI.Button (left_rect, "", player_img) ;
		GUI.Button (right_rect, "", players_img) ;
		if (fade_out_flag) 
		{
			useFadeOut ();
		}
	}


//===========================================================================
//
//　関数名 ： backGui()
//　
//　終了時に呼び出される
//
//===========================================================================

	public override void backGui()
	{
		GUI.Button (left_rect, "", player_img) ;
		GUI.Button (right_rect, "", players_img) ;
		// The back transition fades only once fadeOutStartFlag, which returns the ReturnKey's
		// endFlic, reports true.
		if (fadeOutStartFlag()) 
		{
			useFadeOut();
		}

	}
}
