/*
 * Drives a weapon-select screen on the Scene2DBase state machine, with layout rects for a blader
 * and a gunner panel plus their message, cancel and launch areas. It reads load_OnePlay() once in
 * Start. On a back transition, backSceneUdate uses that value to send the value-0 case to
 * one_play_back_scene_name instead of back_scene. OnGUI draws the background and scroller itself
 * and checks the return key only while both panel draw flags are true. Both leaving transitions
 * fade out once Time.time passes first_time.
 */
using UnityEngine;

public class SelectWeaponScene : Scene2DBase 
{
	private Rect blader_ui_rect ;
	private Rect gunner_ui_rect ;
	private Rect blader_msg_rect ;
	private Rect gunner_msg_rect ;
	private Rect blader_cancel_rect ;
	private Rect gunner_cancel_rect ;
	private Rect blader_launch_rect ;
	private Rect gunner_launch_rect ;
	public bool blader_UI_click_frag ;
	public bool gunner_UI_click_frag ;
	public bool blader_UI_draw_flag = true ;
	public bool gunner_UI_draw_flag = true ;
	GUIStyle blader_weapon_Skin = new GUIStyle();
	GUIStyle blader_msg_Skin = new GUIStyle();
	GUIStyle gunner_weapon_Skin = new GUIStyle();
	GUIStyle gunner_msg_Skin = new GUIStyle();
	GUIStyle cancel_button_Skin = new GUIStyle();
	GUIStyle Launch_button_Skin = new GUIStyle();

	GameData game_data;
	int one_play ;
	public string one_play_back_scene_name ;
	UiAnimation ui_animation ;
	private float first_time ;
	private float first_add_time = 0.1F ;
	public SelectWeaponContorller select_weapon ;
	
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
		// The blader panel spans x 49–99% and the gunner panel 2–52%, so the two overlap by 3% in
		// the middle.
		blader_ui_rect = new Rect (49.0F * Screen.width / 100, 20.0F * Screen.height / 100, 50.0F * Screen.width / 100, 70.0F * Screen.height / 100);
		gunner_ui_rect = new Rect (2.0F * Screen.width / 100, 20.0F * Screen.height / 100, 50.0F * Screen.width / 100, 70.0F * Screen.height / 100);
		blader_msg_rect = new Rect (2.5F * Screen.width / 100, 20.0F * Screen.height / 100, 95.0F * Screen.width / 100, 70.0F * Screen.height / 100);
		gunner_msg_rect = new Rect (3.0F * Screen.width / 100, 20.0F * Screen.height / 100, 95.0F * Screen.width / 100, 70.0F * Screen.height / 100);
		// The four buttons sit in one row at 75% height, each 20% wide: blader cancel 10–30,
		// blader launch 30–50, gunner cancel 50–70, gunner launch 70–90.
		blader_cancel_rect = new Rect (10.0F * Screen.width / 100, 75.0F * Screen.height / 100, 20.0F * Screen.width / 100, 10.0F * Screen.height / 100);
		gunner_cancel_rect = new Rect (50.0F * Screen.width / 100, 75.0F * Screen.height / 100, 20.0F * Screen.width / 100, 10.0F * Screen.height / 100);
		blader_launch_rect = new Rect (30.0F * Screen.width / 100, 75.0F * Screen.height / 100, 20.0F * Screen.width / 100, 10.0F * Screen.height / 100);
		gunner_launch_rect = new Rect (70.0F * Screen.width / 100, 75.0F * Screen.height / 100, 20.0F * Screen.width / 100, 10.0F * Screen.height / 100);

		game_data = gameObject.AddComponent<GameData> ();
		ui_animation = gameObject.AddComponent<UiAnimation>() ;
		one_play = game_data.load_OnePlay ();

		// Frees assets the previous scene left unreferenced.
		Resources.UnloadUnusedAssets ();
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
		sceneUpdate();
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
		GUI.DrawTexture (new Rect (0, 0, 100 * Screen.width / 100, 100 * Screen.height / 100), background_img) ;
		textEnable();
		// When either draw flag is false the return key is not checked, so it cannot start the
		// back transition.
		if (!blader_UI_draw_flag || !gunner_UI_draw_flag) 
		{
		} 
		else 
		{
			returnkeyEable ();
		}
		guiUpdate();
	}

//===========================================================================
//
//　関数名 ： backSceneUdate()
//　
//　一人プレイの場合はシーン遷移先を変更する
//
//===========================================================================

	public override void backSceneUdate()
	{
		// Runs each frame in state 2, before changeStage, and overwrites the back_scene target
		// that backDelegate set. Only backDelegate adds this method, so forward changes are
		// unaffected.
		if (one_play == 0) 
		{
			next_scene = one_play_back_scene_name ;
		}
	}
	
	//===========================================================================
	//
	//　関数名 ： backGui()
	//　
	//　前のシーンに戻る為のGUI。
	//===========================================================================
	
	public override void backGui()
	{

		// Waits until first_time has passed before fading.
		if (Time.time > first_time) 
		{
			useFadeOut();
		}
	}

	public override void changedGui()
	{
		if (Time.time > first_time) 
		{
			useFadeOut();
		}
	}
}
