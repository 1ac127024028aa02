/*
 * Shows a result screen in two steps: a first image, then a second. Each step ends on a mouse
 * click or after next_stage_add_time seconds, and the end of the second step starts the change to
 * next_scene. Start picks the textures and image rect by Window_Ratio.Full_HD_flag, and OnGUI
 * draws whichever image pict_shown selects. The timer restarts each time the step changes.
 */
using UnityEngine;

public class ResultScene : Scene2DBase
{
	/// <summary>
	/// Seconds each image stays up when not clicked. With 5, the second image appears within 5 s
	/// and the scene change starts up to 5 s after that.
	/// </summary>
	public float next_stage_add_time = 5.0F ;

	private Texture2D back_img ;
	private Texture2D pict_img ;
	private Rect img_rect ;
	private bool pict_shown;
	private float next_stage_time ;
	private bool end_falg ;

	// Use this for initialization
	void Start () 
	{
		base.Start();

		
		if (Window_Ratio.Full_HD_flag) 
		{
			Debug.Log ("test");
			back_img = Resources.Load ("Texture/GUI/Result/clear_UI_staff") as Texture2D;
			pict_img = Resources.Load ("Texture/GUI/Result/clear_UI_pict") as Texture2D;
			// The y offset is a percent of Screen.width, not height. The other branch uses 11.5
			// instead of 8.5.
			img_rect = new Rect(4.0F * (Screen.width / 100.0F), 8.5F * (Screen.width / 100.0F), 92.0F * (Screen.width / 100.0F), 80.0F * (Screen.height / 100.0F));

		}
		else
		{
			back_img = Resources.Load ("Texture/GUI/Result/clear_UI_staff") as Texture2D;
			pict_img = Resources.Load ("Texture/GUI/Result/clear_UI_pict_4_3") as Texture2D;
			img_rect = new Rect(4.0F * (Screen.width / 100.0F), 11.5F * (Screen.width / 100.0F), 92.0F * (Screen.width / 100.0F), 80.0F * (Screen.height / 100.0F));
		}


		// The timer counts from Start, so time spent in the start state uses up part of the first
		// image's time.
		next_stage_time = Time.time + next_stage_add_time;


	}
	
	// Update is called once per frame
	void Update () 
	{
		sceneUpdate();
	}

	public override void mainUpdate()
	{
		// The if/else keeps one click from passing both steps in the same frame.
		if (!pict_shown) 
		{
			if (Input.GetMouseButtonDown (0)) 
			{
				pict_shown = true;
				next_stage_time = Time.time + next_stage_add_time;
			}
			else if (Time.time > next_stage_time) 
			{
				pict_shown = true;
				next_stage_time = Time.time + next_stage_add_time;
			}

		}
		else 
		{
			if (Input.GetMouseButtonDown (0)) 
			{
				seUse();
				// changeDelegate removes mainUpdate from sceneUpdate, so this step fires only
				// once.
				changeDelegate(next_scene);
			}
			else if (Time.time > next_stage_time) 
			{
				seUse();
				changeDelegate(next_scene);
			}
		}
	}

	void OnGUI()
	{

		// Draws the background itself instead of calling base.OnGUI, so returnkeyEable never runs
		// and the return key has no effect here.
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), background_img);
		if (!pict_shown) 
		{
			GUI.DrawTexture (img_rect, back_img);
		}
		else
		{
			GUI.DrawTexture (img_rect, pict_img);
		}
		textEnable();
		guiUpdate();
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
		// setFadeIn is never called in this scene, so the fade rises from alpha's default of 0.
		useFadeOut ();
	}
}
