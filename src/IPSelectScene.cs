/*
 * Lets a guest type the host address as four separate fields, connect to it through the client,
 * and continue only once a connection exists. Start restores the last saved address parts from
 * GameData and drops any existing connection. OnGUI rebuilds the full address from the four fields
 * every frame and uses it both for connecting and for saving. Update switches to the
 * "disconnected" scene whenever the client reports a lost connection. end_flag, exposed by
 * enableEndFlag, becomes true only when the scene is left through the next button.
 */
using UnityEngine;

/// <summary>
/// ＩＰを入力するシーン
/// </summary>
public class IPSelectScene : Scene2DBase 
{
	/// <summary>
	/// 入力されたＩＰ
	/// </summary>
	public string ip = "10.0.1.88";
	/// <summary>
	/// １つ目のＩＰ
	/// </summary>
	public string ip1=string.Empty;
	/// <summary>
	/// ２つ目のＩＰ
	/// </summary>
	public string ip2=string.Empty;
	/// <summary>
	/// ３つ目のＩＰ
	/// </summary>
	public string ip3=string.Empty;
	/// <summary>
	///４つめのＩＰ
	/// </summary>
	public string ip4=string.Empty;
	/// <summary>
	/// 次へボタンのスタイル
	/// </summary>
	private GUIStyle button_style = new GUIStyle();
	/// <summary>
	/// 文字の大きさ
	/// </summary>
	public float defalut_font_size = 5;
	/// <summary>
	/// 接続しているときの画像
	/// </summary>
	private Texture2D connected_img;
	/// <summary>
	///接続していないときの画像
	/// </summary>
	private Texture2D disconnected_img;
	/// <summary>
	/// ゲームデータ
	/// </summary>
	private GameData game_data;

	/// <summary>
	/// Shared text style for the four fields and the separator dots; Start sizes it from the screen
	/// width.
	/// </summary>
	public GUIStyle font;
	/// <summary>
	/// 接続ボタン用スタイル
	/// </summary>
	GUIStyle connect_style = new GUIStyle();
	/// <summary>
	/// 接続ボタンが押されているか
	/// </summary>
	bool push_button_flag=false;
	/// <summary>
	/// クライアント
	/// </summary>
	public Client_EnemySelect client;
	/// <summary>
	/// バックキーを押したフラグ
	/// </summary>
	private bool back_flag=true;
	/// <summary>
	/// 終わったフラグ
	/// </summary>
	public bool end_flag=false;
	/// <summary>
	/// 接続ボタンの表示場所
	/// </summary>
	private Rect connect_rect;
	/// <summary>
	/// 次へボタンの表示場所
	/// </summary>
	private Rect next_rect;
	/// <summary>
	/// ボタンのアニメーション
	/// </summary>
	private UiAnimation ui_animation;

	// Use this for initialization
	void Start () 
	{
		base.Start();
		
		game_data = gameObject.AddComponent<GameData>();
				
		ip = game_data.load_ip();
		ip1 = game_data.load_ip1();
		ip2 = game_data.load_ip2();
		ip3 = game_data.load_ip3();
		ip4 = game_data.load_ip4();
		
		button_style.normal.background = Resources.Load("Texture/GUI/Ip/IP_window_next_button") as Texture2D;
		// Font size is a percentage of screen width; for example, 5 on a 1280-pixel-wide screen
		// gives 64.
		font.fontSize = (int)(defalut_font_size * Screen.width/100); 
		
		connected_img = Resources.Load("Texture/GUI/Ip/IP_window_connecting_button") as Texture2D;
		disconnected_img = Resources.Load("Texture/GUI/Ip/IP_window_reconnect_button") as Texture2D;
		
		connect_style.normal.background = Resources.Load("Texture/GUI/Ip/IP_window_connect_button") as Texture2D;
		
		setFadeIn();
		
		ui_animation = gameObject.AddComponent<UiAnimation>();
		
		next_rect = new Rect(67f * Screen.width / 100, 68f * Screen.height / 100, 27f * Screen.width / 100, 25f * Screen.height / 100);
		connect_rect = new Rect(7f * Screen.width / 100, 68f * Screen.height / 100, 57f * Screen.width / 100, 25f * Screen.height / 100);
		
		// Every visit starts without a connection, so the connect button is offered first.
		client.disconnectServer();
	}
	
	void Update()
	{
		// Checked every frame ahead of the normal scene update so a lost connection redirects to
		// the "disconnected" scene.
		if(client.enableDisconnected())
		{
			changeDelegate("disconnected");
		}

		sceneUpdate();
	}
	
	public override void startGui()
	{
		useFadeIn();
	}
	
	void OnGUI () 
	{
	    // base.OnGUI is not called here; the background is drawn directly and the scene's own
	    // phase drawing runs through guiUpdate at the end.
	    GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),background_img,ScaleMode.StretchToFill);
		
		textEnable();
		
		//黒いボックス
		GUI.Box(new Rect(7f * Screen.width / 100,20f * Screen.height / 100,16.25f * Screen.width/100,40f * Screen.height / 100), string.Empty);
		GUI.Box(new Rect(30.25f * Screen.width / 100, 20f * Screen.height / 100,16.25f * Screen.width/100,40f * Screen.height / 100), string.Empty);
		GUI.Box(new Rect(53.5f * Screen.width / 100, 20f * Screen.height / 100,16.25f * Screen.width/100,40f * Screen.height / 100), string.Empty);
		GUI.Box(new Rect(76.75f * Screen.width / 100, 20f * Screen.height / 100,16.25f * Screen.width/100,40f * Screen.height / 100), string.Empty);

		//IP入力
		ip1 = GUI.TextField(new Rect(7f * Screen.width / 100, 20f * Screen.height / 100,16.25f * Screen.width/100,40f * Screen.height / 100), ip1,font);
		ip2 = GUI.TextField(new Rect(30.25f * Screen.width / 100, 20f * Screen.height / 100,16.25f * Screen.width/100,40f * Screen.height / 100), ip2,font);
		ip3 = GUI.TextField(new Rect(53.5f * Screen.width / 100, 20f * Screen.height / 100,16.25f * Screen.width/100,40f * Screen.height / 100), ip3,font);
		ip4 = GUI.TextField(new Rect(76.75f * Screen.width / 100, 20f * Screen.height / 100,16.25f * Screen.width/100,40f * Screen.height / 100), ip4,font);
		
		//ドットボックス
		GUI.Box(new Rect(25f * Screen.width / 100,42.5f * Screen.height / 100,16.25f * Screen.width/100,40f * Screen.height / 100),".",font);
		GUI.Box(new Rect(48.25f * Screen.width / 100, 42.5f * Screen.height /100,16.25f * Screen.width/100,40f * Screen.height / 100),".",font);
		GUI.Box(new Rect(72f * Screen.width / 100, 42.5f * Screen.height / 100,16.25f * Screen.width/100,40f * Screen.height / 100),".",font);
		GUI.Box(new Rect(25f * Screen.width / 100, 42.5f * Screen.height /100,16.25f * Screen.width/100,40f * Screen.height / 100),".",font);
		
		// The four fields are joined with dots every frame; for example, "a", "b", "c", "d" gives
		// "a.b.c.d".
		ip = ip1 + "." + ip2 + "." + ip3 + "." + ip4;
		
		if(ui_animation.pushButton(next_rect))
		{
			GUI.color = new Color(0f,0.5f,1,1);
		}
		
		// GUI.Button is evaluated first, so a click while not connected is consumed but leaves the
		// scene unchanged. When connected, the address and its four parts are saved for the next
		// visit and back_flag marks a forward exit.
		if(GUI.Button(next_rect, string.Empty, button_style) && client.isConneted())
		{
			seUse();
			changeDelegate(next_scene);
			game_data.saveIP(ip);
			
			game_data.saveIP1(ip1);
			game_data.saveIP2(ip2);
			game_data.saveIP3(ip3);
			game_data.saveIP4(ip4);
			
			back_flag = false;
		}
		
		GUI.color = new Color(1,1,1,1);
		
		// Until a connection exists the connect button is offered; once connected, the same area
		// shows connected_img instead.
		if(client.isConneted () == false)
		{
			if(ui_animation.pushButton(connect_rect))
			{
				GUI.color = new Color(0f,0.5f,1,1);
			}
			
			// The first press swaps the button image to disconnected_img and sets
			// push_button_flag; later presses only retry the connection with the current address.
			if(push_button_flag == false)
			{
				if(GUI.Button(new Rect(7f * Screen.width / 100, 68f * Screen.height / 100, 57f * Screen.width / 100, 25f * Screen.height / 100), string.Empty, connect_style)) 
				{
					seUse();
					client.setIP(ip);
					client.connectServer();
					push_button_flag = true;
					connect_style.normal.background = disconnected_img;
				}
			}else if(GUI.Button(new Rect(7f * Screen.width / 100, 68f * Screen.height / 100, 57f * Screen.width / 100, 25f * Screen.height / 100), string.Empty, connect_style))
			{
				seUse();
				client.setIP(ip);
				client.connectServer();
			}
		}else
		{
			GUI.DrawTexture(new Rect(7f * Screen.width / 100, 68f * Screen.height / 100, 57f * Screen.width / 100, 25f * Screen.height / 100),connected_img);
		}
		
		GUI.color = new Color(1,1,1,1);
		
		returnkeyEable();
		
		guiUpdate();
	}
	
	public override void changedSceneUpdate()
	{
		// end_flag is set only on a forward exit, because back_flag stays true when the scene is
		// left any other way.
		if(back_flag == false)
		{
			end_flag = true;
		}
	}
	
	public bool enableEndFlag()
	{
		return end_flag;
	}
	
	public override void backSceneUdate()
	{
		// Going back closes the connection opened from this scene.
		client.disconnectServer();
	}
}
