/*
 * Adds to SceneBase a full-screen background chosen by Window_Ratio.Full_HD_flag, a scrolling text
 * box, and a return-key check that starts the back transition. Start adds a ReturnKey component
 * and calls init. Subclasses that hide Start must therefore call base.Start, or sceneUpdate and
 * guiUpdate stay unset.
 */
using UnityEngine;

public class Scene2DBase : SceneBase
{
//---------- メンバ変数 ------------//
	
	protected Texture2D background_img ;
	protected ReturnKey returnkey ;
	/// <summary>
	/// Percent of screen width; 100 puts the box at the right edge for its first pass.
	/// </summary>
	protected float text_pos_x = 100 ;
	protected float text_pos_y = 1 ;
	public float text_pos_w = 100 ;
	public GUIStyle text_style ;
	/// <summary>
	/// Set on the first accepted return press, so later presses do nothing.
	/// </summary>
	private bool return_flag ;

//===========================================================================
//
//　関数名 ： Start()
//　
//　初期化
//
//===========================================================================

	protected void Start ()
	{

		if (!Window_Ratio.Full_HD_flag) 
		{
			background_img = Resources.Load ("Texture/GUI/Common/background_img_4_3") as Texture2D;
		}
		else
		{
			background_img = Resources.Load ("Texture/GUI/Common/background_img") as Texture2D;
		}
		returnkey = gameObject.AddComponent<ReturnKey>();
		init();
	}

//===========================================================================
//
//　関数名 ： Update()
//　
//　
//
//===========================================================================

	void Update ()
	{

	}

//===========================================================================
//
//　関数名 ： OnGUI()
//　
//　
//
//===========================================================================

	protected void OnGUI()
	{
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), background_img) ;
		textEnable();
		returnkeyEable();
	}

//===========================================================================
//
//　関数名 ： returnkeyEable()
//　
//　
//
//===========================================================================

	protected void returnkeyEable()
	{
		// state != 0 keeps the return key inactive until the start state has ended.
		if (returnkey.Return_button () && state != 0 && !return_flag) 
		{
			seUse();
			backDelegate ();
			return_flag = true;
		}
	}

//===========================================================================
//
//　関数名 ： fadeOutStartFlag()
//　
//　
//
//===========================================================================

	protected bool fadeOutStartFlag()
	{
		// Subclasses use this to decide when the back fade may start.
		return returnkey.endFlic();
	}

	protected bool enableReturn()
	{
		return return_flag;
	}

//===========================================================================
//
//　関数名 ： textEnable()
//　
//　
//
//===========================================================================

	protected void textEnable()
	{
		text_pos_x += -10.0F * Time.deltaTime ;
		// Wraps once the box is fully off the left edge. It moves 10 × Time.deltaTime per call, so
		// with text_pos_w 100 a pass from 100 to -100 takes 200 / 10 = 20 s at one call per frame.
		if (text_pos_x <= -text_pos_w) 
		{
			text_pos_x = 100 ;
		}
		GUI.Box (new Rect ( text_pos_x * Screen.width / 100, text_pos_y * Screen.height / 100, text_pos_w * Screen.width / 100, 8.0F * Screen.height / 100), "", text_style);
	}

}
