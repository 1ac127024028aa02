/*
 * Shows two buttons that slide in from opposite screen edges: the left one makes this device the
 * host and the right one joins as a guest. Start sizes the button rects and sets up one slide
 * animation per button, and the update hooks advance those slides. mainGui handles the click. A
 * click stores the connection role through GameData, names the following scene and arms a flicker
 * on animation_left. changedGui then draws that flicker over whichever button was pressed, and
 * when it ends the fade-out starts.
 */
using UnityEngine;

/// <summary>
/// ホストシーン(サーバーかクライアントか)
/// </summary>
public class HostScene:Scene2DBase
{
	/// <summary>
	/// ホストボタンの到着位置X
	/// </summary>
	public float host_button_pos_x;
	/// <summary>
	/// ホストボタンの到着位置Y
	/// </summary>
	public float host_button_pos_y;
	/// <summary>
	/// ゲストボタンの到着位置X
	/// </summary>
	public float guest_button_pos_x;
	/// <summary>
	/// ゲストボタンの到着位置Y
	/// </summary>
	public float guest_button_pos_y;
	/// <summary>
	/// IP設定シーンの名前
	/// </summary>
	public string ip_scene_name;
	/// <summary>
	/// ゲームデータ
	/// </summary>
	private GameData game_data;
	
	/// <summary>
	/// 左ボタンアニメーション
	/// </summary>
	private UiAnimation animation_left;
	/// <summary>
	/// 右ボタンアニメーション
	/// </summary>
	private UiAnimation animation_right;
	
	/// <summary>
	/// 左ボタンの矩形
	/// </summary>
	private Rect left_rect;
	/// <summary>
	/// 右ボタンの矩形
	/// </summary>
	private Rect right_rect;
	
	/// <summary>
	/// Only the background texture is set, so each button is drawn from its image with no label.
	/// </summary>
	private GUIStyle host_button_style = new GUIStyle();
	private GUIStyle guest_button_style = new GUIStyle();
	
	/// <summary>
	/// 左クリックしたか
	/// </summary>
	private  bool host_selected;
	/// <summary>
	/// フリックする画像
	/// </summary>
	private Texture2D  fric_tex;
	
	void Start () 
	{
		base.Start();
		
		host_button_style.normal.background = Resources.Load("Texture/GUI/HostSelect/host_select_make") as Texture2D;
		guest_button_style.normal.background = Resources.Load("Texture/GUI/HostSelect/host_select_join") as Texture2D;
		
		game_data = gameObject.AddComponent<GameData>();
		
		animation_left = gameObject.AddComponent<UiAnimation>();
		animation_right = gameObject.AddComponent<UiAnimation>();
		
		// Both rects start off screen: the left at -50% and the right at 100% of the width, each
		// 45% wide and 70% tall. For example, on 1920x1080 with host_button_pos_y 15 the left rect
		// is (-960, 162, 864, 756).
		left_rect = new Rect(-50f * Screen.width / 100, host_button_pos_y * Screen.height / 100,45f * Screen.width / 100, 70f * Screen.height / 100);
		right_rect = new Rect(100f * Screen.width / 100, guest_button_pos_y * Screen.height / 100, 45f * Screen.width / 100, 70f * Screen.height / 100);
		
		animation_left.setSlideAnimation(-60,host_button_pos_x);
		animation_right.setSlideAnimation(120,guest_button_pos_x);
		
		animation_left.setAnimationSpd(2.6f);
		animation_right.setAnimationSpd(2.6f);
	}
	
	void Update()
	{
		sceneUpdate();
	}
	
	public override void startUpdate()
	{
		// The start and main phases run the same slide step, so the slide carries on the same way
		// in both phases.
		animation_left.calculateSlide(false);
		animation_right.calculateSlide(false);
		
		animation_left.sideSlide(ref left_rect);
		animation_right.sideSlide(ref right_rect);
	}
	
	public override void mainUpdate()
	{
		animation_left.calculateSlide(false);
		animation_right.calculateSlide(false);
		
		animation_left.sideSlide(ref left_rect);
		animation_right.sideSlide(ref right_rect);
	}
	
	public override void changedSceneUpdate()
	{
		// Only animation_left is advanced because both click branches arm the flicker on
		// animation_left, whichever button was pressed.
		animation_left.calculateFlicker();
	}
	
	void OnGUI()
	{
		base.OnGUI();
		guiUpdate();
	}
	
	public override void startGui()
	{	
		// The return values are ignored, so both buttons are drawn but clicks have no effect in
		// this phase.
		GUI.Button(left_rect,string.Empty,host_button_style);
		GUI.Button(right_rect,string.Empty,guest_button_style);
	}
	
	public override void mainGui()
	{	
		// A true result tints the button drawn next; GUI.color is reset to white after each button
		// so the tint does not carry over to the other one.
		if(animation_left.pushButton(left_rect))
		{
			GUI.color = new Color(0f,0.5f,1,1);
		}
		
		if(GUI.Button(left_rect,string.Empty,host_button_style))
		{
			// Host path: role 0 and player number 0 are stored, and the scene continues to
			// next_scene.
			game_data.saveConnected(0);
			game_data.savePlayer_number(0);
			
			seUse();
			changeDelegate(next_scene);
			
			// host_selected and fric_tex tell changedGui which rect to flicker and which texture
			// to flicker with.
			host_selected  = true;
			
			fric_tex = host_button_style.normal.background;
			
			animation_left.setFlicker();
			// Speed goes from the 2.6 used for sliding to 15 for the flicker.
			animation_left.setAnimationSpd(15);
		}
		
		GUI.color = new Color(1,1,1,1);
				
		if(animation_left.pushButton(right_rect))
		{
			GUI.color = new Color(0f,0.5f,1,1);
		}
		
		if(GUI.Button(right_rect,string.Empty,guest_button_style))
		{
			// Guest path: role 1 is stored and no player number is set, and the scene moves to the
			// IP entry scene instead of next_scene.
			game_data.saveConnected(1);
			
			seUse();
			changeDelegate(ip_scene_name);
			Debug.Log("Buytton");
			
			host_selected = false;
			fric_tex = guest_button_style.normal.background;
			
			animation_left.setFlicker();
			animation_left.setAnimationSpd(15);
		}
		
		GUI.color = new Color(1,1,1,1);
	}
	
	public override void changedGui()
	{
		if(host_selected)
		{
			animation_left.drawFlicker(ref fric_tex, ref left_rect);
			GUI.Button(right_rect,string.Empty,guest_button_style);
		}else{
			animation_left.drawFlicker(ref fric_tex,ref right_rect);
			GUI.Button(left_rect,string.Empty,host_button_style);
		}
		
		// Once the flicker animation reports it has stopped, the flicker is ended and the fade-out
		// begins.
		if(!animation_left.getAnimation_flag())
		{
			animation_left.endFlicker();
			useFadeOut();
		}
	}
	
	public override void backGui()
	{
		GUI.Button(left_rect,string.Empty,host_button_style);
		GUI.Button(right_rect,string.Empty,guest_button_style);
		
		// While going back both buttons stay visible, and the fade-out starts only when the base
		// class signals it.
		if(fadeOutStartFlag())
		{
			useFadeOut();
		}
	}
}
