/*
 * Shows an IP string in a box over a full-screen background, with three connection slots for 2P to
 * 4P and a next button. Update refreshes the list of objects tagged testConnectObject before each
 * frame's OnGUI, and that count decides which slot images are connected or disconnected. Pressing
 * next plays the sound effect and calls changeDelegate with next_scene. All positions and sizes
 * are percentages of the screen.
 */
using UnityEngine;

//	ユーザーが入る部屋
//
public class iOS_ip_setting : Scene2DBase {
//	------------------	変数宣言	------------------
	private GameObject[] otherPlayer;

//	どのシーンに何Pが在籍しているか
	private Texture2D	connected_2p_img;
	private Texture2D	connected_3p_img;
	private Texture2D	connected_4p_img;

	private Texture2D	disconnected_2p_img;
	private Texture2D	disconnected_3p_img;
	private Texture2D	disconnected_4p_img;

	public	string	ip = string.Empty;	//	IP

	public	float	defalut_fontsize = 10;
	public	string	devicename;

	public	GUIStyle	font;

	private	Texture2D 		iOS_IP_img;

	public	GUIStyle		next_Style;

	// Use this for initialization
	void Start () {
		init();
		string	hostname = System.Net.Dns.GetHostName();
		devicename = SystemInfo.deviceModel;
		returnkey	= gameObject.AddComponent<ReturnKey>();

		iOS_IP_img = Resources.Load("Texture/GUI/IPex/IP_message_window_iOS") as Texture2D;
		background_img = Resources.Load("Texture/GUI/Common/background_img") as Texture2D;

		connected_2p_img = Resources.Load("Texture/GUI/IPex/connect_check_connect_2P") as Texture2D;
		connected_3p_img = Resources.Load("Texture/GUI/IPex/connect_check_connect_3P") as Texture2D;
		connected_4p_img = Resources.Load("Texture/GUI/IPex/connect_check_connect_4P") as Texture2D;

		disconnected_2p_img = Resources.Load("Texture/GUI/IPex/connect_check_no_connect_2P") as Texture2D;
		disconnected_3p_img = Resources.Load("Texture/GUI/IPex/connect_check_no_connect_3P") as Texture2D;
		disconnected_4p_img = Resources.Load("Texture/GUI/IPex/connect_check_no_connect_4P") as Texture2D;

		next_Style.normal.background = Resources.Load("Texture/GUI/IPex/next") as Texture2D;

		// Font size scales with screen width: the default of 10 on a 640-pixel screen gives 64.
		font.fontSize = (int) (defalut_fontsize * Screen.width / 100);
	}


	// Update is called once per frame
	void Update () {
		sceneUpdate();

		// Searched every frame so the slot images follow objects as they appear or vanish.
		otherPlayer = GameObject.FindGameObjectsWithTag("testConnectObject");
	}

	void OnGUI(){
		GUI.DrawTexture(new Rect(0, 0 , Screen.width, Screen.height), background_img);

		GUI.Box(new Rect(8 * Screen.width / 100f, 23 * Screen.height / 100f, 84 * Screen.width / 100f, 48 * Screen.height / 100f),ip ,font);

		// One object lights only the 2P slot and two light 2P and 3P. None leaves all three dark,
		// and three or more fall into default and light all three.
		switch(otherPlayer.Length){
			case 2:
				// Slots sit at x 4, 28 and 52% with width 20%, leaving 4% between them; on a
				// 1000-pixel-wide screen they start at 40, 280 and 520.
				GUI.DrawTexture(new Rect(4	* (Screen.width / 100f) , 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 * (Screen.height / 100f) ), connected_2p_img);
				GUI.DrawTexture(new Rect(28 * (Screen.width / 100f) , 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 * (Screen.height / 100f) ), connected_3p_img);
				GUI.DrawTexture(new Rect(52 * (Screen.width / 100f) , 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 * (Screen.height / 100f) ), disconnected_4p_img);
				break;

			case 1:
				GUI.DrawTexture(new Rect(4	* (Screen.width / 100f) , 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 * (Screen.height / 100f) ), connected_2p_img);
				GUI.DrawTexture(new Rect(28 * (Screen.width / 100f) , 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 * (Screen.height / 100f) ), disconnected_3p_img);
				GUI.DrawTexture(new Rect(52 * (Screen.width / 100f) , 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 * (Screen.height / 100f) ), disconnected_4p_img);
				break;

			case 0:
				GUI.DrawTexture(new Rect(4	* (Screen.width / 100f) , 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 * (Screen.height / 100f) ), disconnected_2p_img);
				GUI.DrawTexture(new Rect(28 * (Screen.width / 100f) , 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 * (Screen.height / 100f) ), disconnected_3p_img);
				GUI.DrawTexture(new Rect(52 * (Screen.width / 100f) , 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 * (Screen.height / 100f) ), disconnected_4p_img);
				break;

			default:
				GUI.DrawTexture(new Rect(4	* (Screen.width / 100f) , 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 * (Screen.height / 100f) ), connected_2p_img);
				GUI.DrawTexture(new Rect(28 * (Screen.width / 100f) , 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 * (Screen.height / 100f) ), connected_3p_img);
				GUI.DrawTexture(new Rect(52 * (Screen.width / 100f) , 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 * (Screen.height / 100f) ), connected_4p_img);
				break;
		}

	//	コントローラ決定用ボタン
		if( GUI.Button(new Rect( 76 * Screen.width / 100f , 75 * Screen.height / 100f , 20 * Screen.width / 100f , 14 * Screen.height / 100f ), string.Empty, next_Style)){
			seUse();
			changeDelegate(next_scene);
		}



	//	メッセージウィンドウ画像は最後
		GUI.DrawTexture(new Rect(8 * Screen.width / 100f,17 * Screen.height / 100f,84 * Screen.width / 100f,48 * Screen.height / 100f ), iOS_IP_img);

		returnkeyEable();

		textEnable();
	}
}
