/*
 * Provides a simpler scene base without the state machine. OnGUI draws a full-screen background
 * and a scrolling text box and checks the return key, and a return press loads backStage at once
 * through changeStage. changeStage plays the select sound, unloads unused assets and loads a
 * scene, either nextStage or a given name.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour 
{
	protected Texture2D background_img ;
	public string nextStage ;
	public string backStage ;
	protected ReturnKey returnkey ;
	protected float text_pos_y = 1 ;
	/// <summary>
	/// Starts at 0, so the first pass of the text box begins at the left edge, not the right.
	/// </summary>
	protected float text_pos_x ;
	public GUIStyle text_style ;

	// Use this for initialization
	protected void Start () 
	{
		background_img = Resources.Load ("Texture/GUI/Common/background_img") as Texture2D;
		returnkey = gameObject.AddComponent<ReturnKey>();
	}

	void Update ()
	{

	}

	protected void changeStage()
	{
		GameObject select_se = GameObject.FindWithTag ("selectAudioSE");
		if (select_se != null) 
		{
			select_se.SendMessage ("sePlay") ;
		}

		Resources.UnloadUnusedAssets ();
		Application.LoadLevel (nextStage);
	}

	protected void changeStage(string argNextScene)
	{
		GameObject select_se = GameObject.FindWithTag ("selectAudioSE");
		if (select_se != null) 
		{
			select_se.SendMessage ("sePlay") ;
		}
		
		Resources.UnloadUnusedAssets ();
		Application.LoadLevel (argNextScene);
	}

	protected void endGame()
	{
		Application.Quit(); 
	}

	/// <summary>
	/// No fade or delay: the load starts in the same OnGUI call as the press.
	/// </summary>
	protected void returnkeyEable()
	{
		if (returnkey.getSelectFlag ()) 
		{
			changeStage (backStage);
		}
	}

	protected void textEnable()
	{
		text_pos_x += -10.0F * Time.deltaTime ;
		if (text_pos_x <= -100) 
		{
			text_pos_x = 100 ;
		}
		GUI.Box (new Rect (text_pos_x * Screen.width / 100, text_pos_y * Screen.height / 100, 80.0F * Screen.width / 100, 8.0F * Screen.height / 100), "", text_style);
	}

	protected void textEnable(float arg_x_Size)
	{
		text_pos_x += -10.0F * Time.deltaTime ;
		// Wraps at -200 whatever arg_x_Size is.
		if (text_pos_x <= -200) 
		{
			text_pos_x = 100 ;
		}
		GUI.Box (new Rect (text_pos_x * Screen.width / 100, text_pos_y * Screen.height / 100, arg_x_Size * Screen.width / 100, 8.0F * Screen.height / 100), "", text_style);
	}

	protected void textEnable(float arg_x_Size, float arg_x_max)
	{
		text_pos_x += -10.0F * Time.deltaTime ;
		// Wraps once x reaches -arg_x_max. Moving from 100 at 10 per second, arg_x_max 150 gives
		// 250 / 10 = 25 s per pass.
		if (text_pos_x <= -arg_x_max) 
		{
			text_pos_x = 100 ;
		}
		GUI.Box (new Rect (text_pos_x * Screen.width / 100, text_pos_y * Screen.height / 100, arg_x_Size * Screen.width / 100, 8.0F * Screen.height / 100), "", text_style);
	}

	protected void OnGUI()
	{
		GUI.DrawTexture (new Rect (0, 0, 100 * Screen.width / 100, 100 * Screen.height / 100), background_img) ;
		textEnable();
		returnkeyEable();
	}
}
