/*
 * Runs a three-state scene cycle through two multicast delegates: sceneUpdate for per-frame logic
 * and guiUpdate for OnGUI, both invoked by subclasses. init sets state 0 (startUpdate plus
 * nextDelegate, startGui), and nextDelegate switches to state 1 (mainUpdate, mainGui) once
 * start_time has passed. changeDelegate, netChangeDelegate or backDelegate switch state 1 to state
 * 2, where changeStage or netChangeStage loads next_scene once its timer passes. Each switch swaps
 * handlers in the delegates, and the state checks turn repeated requests into no-ops. The class
 * also holds the black fade overlay shared by useFadeIn and useFadeOut, and plays the select
 * sound.
 */
using UnityEngine;

public class SceneBase : MonoBehaviour 
{
	public delegate void delegateUpdate();

	public string next_scene;
	public string back_scene;
	/// <summary>
	/// Delay before a back transition loads its scene, fixed at 1.5 s, while change_time is set per
	/// scene.
	/// </summary>
	private float back_time = 1.5F ;
	/// <summary>
	/// Absolute Time.time deadline, used first for the start delay and later for the delay before
	/// loading.
	/// </summary>
	private float change_timer ;
	public float start_time ;
	public float change_time ;
	/// <summary>
	/// Both stay null until init runs, so subclasses must call init before invoking them.
	/// </summary>
	public delegateUpdate sceneUpdate ;
	public delegateUpdate guiUpdate ;
	public Texture2D back_tex ;
	/// <summary>
	/// Overlay opacity shared by both fade methods; it starts at 0 unless setFadeIn sets it to 1.
	/// </summary>
	private float alpha ;

	/// <summary>
	/// 0 = start, 1 = main, 2 = leaving. Only nextDelegate and the three request methods change it.
	/// </summary>
	protected int state ;
	private bool fade_set_flag ;

//===========================================================================
//
//　関数名 ： Start()
//　
//　継承先で呼ばれない時がある
//
//===========================================================================

	void Start () 
	{	

	}

//===========================================================================
//
//　関数名 ： Update()
//　
//　継承先で呼ばれない時がある
//
//===========================================================================
	
	void Update () 
	{
	
	}

//===========================================================================
//
//　関数名 ： startUpdate()
//　
//　初期で呼び出す処理
//
//===========================================================================

	public virtual void startUpdate()
	{
		// The base version advances the state itself. Overrides that skip this rely on the
		// nextDelegate copy that init adds to sceneUpdate.
		nextDelegate();
	}

//===========================================================================
//
//　関数名 ： mainUpdate()
//　
//　main時で呼び出す処理
//
//===========================================================================
	
	public virtual void mainUpdate()
	{
		
	}

//===========================================================================
//
//　関数名 ： changedSceneUpdate()
//　
//　次のシーン遷移時に呼び出す処理
//
//===========================================================================
	
	public virtual void changedSceneUpdate()
	{
		
	}


//===========================================================================
//
//　関数名 ： backSceneUdate()
//　
//　戻り先のシーン遷移時に呼び出す処理
//
//===========================================================================
	
	public virtual void backSceneUdate()
	{
		
	}

//===========================================================================
//
//　関数名 ： startGui()
//　
//　最初に呼ばれるGUIの更新
//
//===========================================================================

	public virtual void startGui()
	{

	}

//===========================================================================
//
//　関数名 ： mainGui()
//　
//　最初のGUIが終了した後のGUIの更新
//
//===========================================================================
	
	public virtual void mainGui()
	{
		
	}

//===========================================================================
//
//　関数名 ： changedGui()
//　
//　次のシーンのGUIの更新
//
//===========================================================================
	
	public virtual void changedGui()
	{
		
	}

//===========================================================================
//
//　関数名 ： backGui()
//　
//　前のシーンに戻る為のGUIの更新
//
//===========================================================================
	
	public virtual void backGui()
	{
		
	}

//===========================================================================
//
//　関数名 ： init()
//　
//　開始処理。startUpdateの奴を行う
//
//===========================================================================

	public void init()
	{
		// Binding the virtual methods to delegates picks the subclass overrides, and the later -=
		// with the same method group removes them again.
		sceneUpdate = startUpdate;
		sceneUpdate += nextDelegate ;
		guiUpdate = startGui;
		// With start_time 0, the switch to state 1 happens on the first update whose Time.time is
		// later than this.
		change_timer = Time.time + start_time;
		back_tex = Resources.Load ("Texture/Fade/BlackFade") as Texture2D;
	}

//===========================================================================
//
//　関数名 ： changeDelegate()
//　
//　次のシーンへ遷移する開始処理
//
//　arg_scene_name : 次のシーンの名前
//
//===========================================================================

	public void changeDelegate(string arg_scene_name)
	{
		// Ignored outside state 1, so a second request while already leaving does not reset the
		// timer or the target.
		if (state == 1) 
		{
			next_scene = arg_scene_name;
			change_timer = Time.time + change_time ;
			sceneUpdate -= mainUpdate ;
			sceneUpdate += changedSceneUpdate ;
			// changedSceneUpdate runs before changeStage each frame because it was added first.
			sceneUpdate += changeStage ;
			guiUpdate -= mainGui ;
			guiUpdate += changedGui ;
			state = 2 ;
		}
	}

	public void netChangeDelegate(string arg_scene_name)
	{
		if (state == 1) 
		{
			next_scene = arg_scene_name;
			change_timer = Time.time + change_time ;
			sceneUpdate -= mainUpdate ;
			sceneUpdate += changedSceneUpdate ;
			// Same as changeDelegate, except that netChangeStage loads the scene without calling
			// Network.Disconnect.
			sceneUpdate += netChangeStage ;
			guiUpdate -= mainGui ;
			guiUpdate += changedGui ;
			state = 2 ;
		}
	}

//===========================================================================
//
//　関数名 ： backDelegate()
//　
//　前のシーンへ戻るの開始処理
//
//===========================================================================

	public void backDelegate()
	{

		if (state == 1) 
		{
			// The target is back_scene, but an override of backSceneUdate can replace next_scene
			// because it runs before changeStage.
			next_scene = back_scene;
			change_timer = Time.time + back_time ;
			sceneUpdate -= mainUpdate ;
			sceneUpdate += backSceneUdate ;
			sceneUpdate += changeStage ;
			guiUpdate -= mainGui ;
			guiUpdate += backGui ;
			state = 2 ;
		}
	}

//===========================================================================
//
//　関数名 ： changeStage()
//　
//　実際にシーンが変わるのはここ
//
//===========================================================================

	void changeStage()
	{
		if (Time.time > change_timer) 
		{
			// Unloads assets that are no longer referenced, starts the load, then disconnects from
			// the network.
			Resources.UnloadUnusedAssets ();
			Application.LoadLevel (next_scene);
			Network.Disconnect ();
		}
	}

	void netChangeStage()
	{
		if (Time.time > change_timer) 
		{
			Resources.UnloadUnusedAssets ();
			Application.LoadLevel (next_scene);
		}
	}

//===========================================================================
//
//　関数名 ： nextDelegate()
//　
//　最初の処理が終わったので更新に移行準備
//
//===========================================================================
	
	void nextDelegate()
	{
		// Stays in sceneUpdate while state is 0, and the removals below end that. They do not
		// alter the invocation already running, so a second call in the same frame sees state 1
		// and does nothing.
		if (state == 0 &&
		    Time.time > change_timer) 
		{
			sceneUpdate -= startUpdate ;
			sceneUpdate -= nextDelegate ;
			sceneUpdate += mainUpdate ;
			guiUpdate -= startGui ;
			guiUpdate += mainGui ;
			state = 1 ;
		}
	}

//===========================================================================
//
//　関数名 ： endGame()
//　
//　ゲーム終了時の処理
//
//===========================================================================
	
	public void endGame()
	{
		Application.Quit();
	}

//===========================================================================
//
//　関数名 ： seUse()
//　
//　seをならす処理
//
//===========================================================================
	
	public void seUse()
	{
		
		// The sound is played by sending sePlay to the object tagged selectAudioSE; if no such
		// object exists, nothing happens.
		GameObject se_obj = GameObject.FindWithTag ("selectAudioSE") ;
		if (se_obj != null) 
		{
			se_obj.SendMessage ("sePlay") ;
		}
	}

//===========================================================================
//
//　関数名 ： setFadeTex()
//　
//　フェード用のテクスチャを作成する
//
//===========================================================================

	void setFadeTex()
	{
		back_tex = new Texture2D (32 , 32 , TextureFormat.RGB24 , false);
		back_tex.ReadPixels (new Rect (0, 0, 32, 32), 0, 0, false);
		back_tex.SetPixel(0, 0 , Color.white); 
		back_tex.Apply (); 
	}

	public void useFadeOut()
	{
		// Clamp01 limits each step to at most 1, so one long frame can at most make the overlay
		// fully opaque.
		float fadeSpeed = Mathf.Clamp01 (Time.deltaTime);
		alpha +=  fadeSpeed;
		// GUI.color stays black with this alpha after the call, so later GUI in the same pass is
		// tinted until it is reset, for example by initFade.
		GUI.color = new Color (0, 0, 0, alpha) ;
		GUI.DrawTexture (new Rect (0, 0, Screen.width , Screen.height), back_tex);
	}
	
	public void useFadeIn()
	{
		float fadeSpeed = Mathf.Clamp01 (Time.deltaTime);
		// Lowers alpha and stops at 0. Starting from 1 at 60 fps with one call per frame, it
		// reaches 0 after 60 calls, about 1 s.
		alpha -=  fadeSpeed;
		if (alpha < 0) 
		{
			alpha = 0 ;
		}
		GUI.color = new Color (0, 0, 0, alpha) ;
		GUI.DrawTexture (new Rect (0, 0, Screen.width , Screen.height), back_tex);
	}

	public void setFadeIn()
	{
		alpha = 1.0F ;
	}

	public void initFade()
	{
		// Resets the GUI tint to opaque white.
		GUI.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
	}
}
