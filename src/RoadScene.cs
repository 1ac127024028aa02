/*
 * Runs a timed loading screen that counts down next_scene_add_time seconds while spinning a circle
 * image, then picks the stage scene from GameData's load_stage value. When load_OnePlay() returns
 * 1 it also draws a player panel whose badge comes from load_Player_number. Update drives the
 * Scene2DBase state machine and advances the spin angle. OnGUI draws the countdown, rotates the
 * GUI matrix around a pivot to draw the circle, then undoes the rotation before drawing the
 * state's GUI and the panel.
 */
using UnityEngine;

public class RoadScene : Scene2DBase 
{

//---------- メンバ変数 ------------//

	public int count ;
	/// <summary>
	/// Degrees per second, so the circle makes one full turn each second.
	/// </summary>
	float angleY_point = 360.0F ;
	float angleY ;
	float next_scene_time ;
	float next_scene_add_time = 5.0F ;
	Texture2D circle_img ;
	GameData game_data ;
	/// <summary>
	/// Font size as a percent of screen width; 5 gives 96 px on a 1920-wide screen.
	/// </summary>
	public float fefault_font_size = 5.0F;
	public GUIStyle font_style ;
	Texture2D backPlayer_img ;
	public bool playType ;
	public int playerNum ;
	Rect player_name_rect;
	Rect player_exp_rect;

	/// <summary>
	/// Indexed by playerNum, so load_Player_number must return 0 to 3.
	/// </summary>
	Texture2D [] playerNumber = new Texture2D[4] ;

//===========================================================================
//
//　関数名 ： Start()
//　
//　初期化を担当する
//
//===========================================================================

	void Start () 
	{
		base.Start();
		circle_img = Resources.Load ("Texture/GUI/Load/priroader") as Texture2D;
		// The timer starts in Start, so the countdown includes the time spent in the start state.
		next_scene_time = Time.time + next_scene_add_time ;
		game_data = gameObject.AddComponent<GameData>();
		font_style.fontSize = (int)(fefault_font_size * Screen.width / 100 );
		playerNumber[0] = Resources.Load ("Texture/Player/HP_gauge_P1") as Texture2D;
		playerNumber[1] = Resources.Load ("Texture/Player/HP_gauge_P2") as Texture2D;
		playerNumber[2] = Resources.Load ("Texture/Player/HP_gauge_P3") as Texture2D;
		playerNumber[3] = Resources.Load ("Texture/Player/HP_gauge_P4") as Texture2D;

		backPlayer_img = Resources.Load ("Texture/GUI/Load/Player_Name_background") as Texture2D;

		// Only the value 1 turns on the player panel; any other value leaves playType and
		// playerNum as they were.
		if (game_data.load_OnePlay () == 1) 
		{
			playType = true ;
			playerNum = game_data.load_Player_number ();
		}


		if (Window_Ratio.Full_HD_flag)
		{
			player_exp_rect = new Rect(22.5F * Screen.width / 100, 62.5F * Screen.height / 100, 55.0F * Screen.width / 100, 38.0F * Screen.height / 100);
			player_name_rect = new Rect(45.0F * Screen.width / 100, 80.0F * Screen.height / 100, 20.0F * Screen.width / 100, 11.0F * Screen.height / 100);
		} 
		else 
		{
			player_exp_rect = new Rect(15.0F * Screen.width / 100, 60.0F * Screen.height / 100, 70.0F * Screen.width / 100, 38.0F * Screen.height / 100);
			player_name_rect = new Rect(45.0F * Screen.width / 100, 79.0F * Screen.height / 100, 20.0F * Screen.width / 100, 9.0F * Screen.height / 100);
		}

	}

//===========================================================================
//
//　関数名 ： Update()
//　
//　処理の更新を担当する
//
//===========================================================================

	void Update ()
	{
		sceneUpdate() ;
		angleY += angleY_point * Time.deltaTime;
	}

//===========================================================================
//
//　関数名 ： mainUpdate()
//　
//　メイン時に呼び出される
//
//===========================================================================

	// Update is called once per frame
	public override void mainUpdate()
	{
		// The cast truncates toward zero, so 3.7 s left shows 3 and the last second shows 0. Lower
		// values are clamped to 0.
		count = (int)(next_scene_time - Time.time) ;
		if (count < 0) 
		{
			count = 0 ;
		}
		if (Time.time > next_scene_time) 
		{
			// 0 and 1 map to two named stages; every other value goes to LoveLetterStage.
			// changeDelegate then removes mainUpdate, so this choice is made once.
			if ( game_data.load_stage() == 0 )
			{
				seUse();
				changeDelegate ("NimdaStage") ;
			}
			else if (game_data.load_stage() == 1 )
			{
				seUse();
				changeDelegate ("PandaStage") ;
			}
			else
			{
				seUse();
				changeDelegate ("LoveLetterStage") ;
			}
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
		useFadeOut ();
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
		// On a back transition the fade waits for fadeOutStartFlag, whereas changedGui fades at
		// once on a forward change.
		if (fadeOutStartFlag ()) 
		{
			useFadeOut();
		}
		
	}

//===========================================================================
//
//　関数名 ： OnGUI()
//　
//　ゲームシーンにおけるの全てのGUIの更新を担当する
//
//===========================================================================

	void OnGUI()
	{
		base.OnGUI();
		// string.Empty + count turns the int into its text.
		GUI.Label (new Rect (70.0f * Screen.width / 100, 52.0f * Screen.height / 100, 5.0f * Screen.width / 100, 5.0f * Screen.height / 100), string.Empty + count, font_style);
		Vector2 _pivot ;
		if (!Window_Ratio.Full_HD_flag) 
		{
			_pivot = new Vector2 (32.3f * Screen.width / 100, 50.1f * Screen.height / 100);
			// The rotation goes into the GUI matrix, so it affects every draw until it is undone.
			GUIUtility.RotateAroundPivot (angleY, _pivot);
			GUI.DrawTexture (new Rect (25.0f * Screen.width / 100, 40.0f * Screen.height / 100, 14.5f * Screen.width / 100, 20.0f * Screen.height / 100), circle_img);
		} 
		else 
		{
			_pivot = new Vector2 (30.5f * Screen.width / 100, 50.0f * Screen.height / 100);
			GUIUtility.RotateAroundPivot (angleY, _pivot);
			GUI.DrawTexture (new Rect (25.0f * Screen.width / 100, 40.0f * Screen.height / 100, 11.0f * Screen.width / 100, 20.0f * Screen.height / 100), circle_img);
		}
		// Rotating back by -angleY around the same pivot undoes the spin, so guiUpdate and the
		// player panel are drawn upright.
		GUIUtility.RotateAroundPivot (-angleY, _pivot);
		guiUpdate();
		// Drawn after guiUpdate, so the panel lies above any fade overlay drawn there.
		if ( playType )
		{
			GUI.DrawTexture(player_exp_rect, backPlayer_img);
			GUI.DrawTexture(player_name_rect, playerNumber[playerNum]);
		}
	}
}
