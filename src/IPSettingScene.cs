/*
 * Shows the host's own address so guests can type it, and shows how many guests have joined using
 * three player slots. Start takes the address from a DNS lookup of the local host name, except on
 * iOS, where a fixed image replaces it. OnGUI reads Network.connections every frame to pick
 * connected or not-connected slot images. A press on the next button starts a flicker; when that
 * flicker finishes, the current connection count is saved through GameData and end_flag, read
 * through enableFlag, becomes true.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Net;

/// <summary>
/// ＩＰを表示するシーン
/// </summary>
public class IPSettingScene:Scene2DBase
{
	/// <summary>
	/// 表示するＩＰ
	/// </summary>
	public string ip = string.Empty;
	/// <summary>
	/// 次へボタンのスタイル
	/// </summary>
	private GUIStyle next_Style = new GUIStyle();
	/// <summary>
	/// 文字の大きさ
	/// </summary>
	public float defalut_fontsize = 10;
	/// <summary>
	/// 接続しているときの画像
	/// </summary>
	private Texture2D connected_2p_img;
	private Texture2D connected_3p_img;
	private Texture2D connected_4p_img;
	/// <summary>
	/// 接続していないときの画像
	/// </summary>
	private Texture2D disconnected_2p_img;
	/// <summary>
	/// Each not-connected image pairs with the connected image for the same player slot, 2P to 4P.
	/// </summary>
	private Texture2D disconnected_3p_img;
	private Texture2D disconnected_4p_img;
	/// <summary>
	/// ゲームデータ
	/// </summary>
	private GameData game_data;
	public GUIStyle font;
	/// <summary>
	/// バックを押したか
	/// </summary>
	private bool back_falg = true;
	/// <summary>
	/// 終わったフラグ
	/// </summary>
	private bool end_flag;
	/// <summary>
	/// Drawn in place of the address text when ios_flag is set.
	/// </summary>
	private Texture2D iOS_IP_img;
	/// <summary>
	/// UIのアニメーション
	/// </summary>
	private UiAnimation ui_animation;
	
	/// <summary>
	/// １回目の選択をしたか
	/// </summary>
	private bool first_select = false;
	/// <summary>
	/// 次へボタンの矩形
	/// </summary>
	private Rect button_rec;
	/// <summary>
	/// 次へ画像
	/// </summary>
	private Texture2D next_img;
	/// <summary>
	/// iosかどうか
	/// </summary>
	private bool ios_flag=false;
	
	
	// Use this for initialization
	void Start () 
	{
		base.Start();
		// On an iPhone player no lookup is done, so ip keeps its initial value.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			ios_flag = true;
		}else
		{
			// Each address overwrites ip, so the last entry returned for the host name is the one
			// shown.
			foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
			{
				ip = address.ToString();
			}
		}
		
		connected_2p_img = Resources.Load("Texture/GUI/IPex/connect_check_connect_2P") as Texture2D;
		connected_3p_img = Resources.Load("Texture/GUI/IPex/connect_check_connect_3P") as Texture2D;
		connected_4p_img = Resources.Load("Texture/GUI/IPex/connect_check_connect_4P") as Texture2D;
		
		disconnected_2p_img = Resources.Load("Texture/GUI/IPex/connect_check_no_connect_2P") as Texture2D;
		disconnected_3p_img = Resources.Load("Texture/GUI/IPex/connect_check_no_connect_3P") as Texture2D;
		disconnected_4p_img = Resources.Load("Texture/GUI/IPex/connect_check_no_connect_4P") as Texture2D;
		
		next_img = Resources.Load("Texture/GUI/IP/IP_window_next_button") as Texture2D;
		
		next_Style.normal.background = Resources.Load("Texture/GUI/IP/IP_window_next_button") as Texture2D;
		
		
		// Font size is a percentage of screen width; for example, 10 on a 1280-pixel-wide screen
		// gives 128.
		font.fontSize = (int)(defalut_fontsize * Screen.width/100);
		
		iOS_IP_img = Resources.Load("Texture/GUI/IPex/IP_message_window_iOS") as Texture2D;
		
		game_data = gameObject.AddComponent<GameData>();
		
		setFadeIn();
		
		ui_animation = gameObject.AddComponent<UiAnimation>();
		
		button_rec = new Rect(76f * Screen.width / 100, 73f * Screen.height / 100, 20f * Screen.width / 100, 18f *  Screen.height / 100);
	}	
	
	void Update()
	{
		sceneUpdate();
	}
	
	void OnGUI () 
	{
		base.OnGUI();
		
		// The connection count maps to slots: 0 shows none connected, 1 lights 2P, 2 lights 2P and
		// 3P, and 3 or more fall to default and light all three.
		switch(Network.connections.Length)
		{
		case 2:
			GUI.DrawTexture(new Rect(4 * (Screen.width / 100f), 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 *  (Screen.height / 100f)),connected_2p_img);
			GUI.DrawTexture(new Rect(28 * (Screen.width / 100f), 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 *  (Screen.height / 100f)), connected_3p_img);
			GUI.DrawTexture(new Rect(52 * (Screen.width / 100f), 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 *  (Screen.height / 100f)),disconnected_4p_img);
			break;
		case 1:
			GUI.DrawTexture(new Rect(4 * (Screen.width / 100f), 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 *  (Screen.height / 100f)), connected_2p_img);
			GUI.DrawTexture(new Rect(28 * (Screen.width / 100f), 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 *  (Screen.height / 100f)),disconnected_3p_img);
			GUI.DrawTexture(new Rect(52 * (Screen.width / 100f), 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 *  (Screen.height / 100f)),disconnected_4p_img);
			break;
		case 0:
			GUI.DrawTexture(new Rect(4 * (Screen.width / 100f), 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 *  (Screen.height / 100f)),disconnected_2p_img);
			GUI.DrawTexture(new Rect(28 * (Screen.width / 100f), 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 *  (Screen.height / 100f)),disconnected_3p_img);
			GUI.DrawTexture(new Rect(52 * (Screen.width / 100f), 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 *  (Screen.height / 100f)),disconnected_4p_img);
			break;
		default:
			GUI.DrawTexture(new Rect(4 * (Screen.width / 100f), 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 *  (Screen.height / 100f)), connected_2p_img);
			GUI.DrawTexture(new Rect(28 * (Screen.width / 100f), 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 *  (Screen.height / 100f)), connected_3p_img);
			GUI.DrawTexture(new Rect(52 * (Screen.width / 100f), 73 * (Screen.height / 100f), 20 * (Screen.width / 100f), 18 *  (Screen.height / 100f)), connected_4p_img);
			break;
        }
		
		// The first press only sets first_select and plays the sound; from then on the button is
		// replaced by the flicker drawing.
		if(first_select == false)
		{
			if(ui_animation.pushButton(new Rect(76f * Screen.width / 100 ,75f * Screen.height / 100, 20f * Screen.width/100,14f * Screen.height / 100)))
			{
				GUI.color = new Color(0f,0.5f,1,1);
			}
			
			if(GUI.Button(button_rec, string.Empty, next_Style))
			{
				first_select = true;
				seUse();
			}  
			
			GUI.color = new Color(1,1,1,1);
		}else
		{
			// The member count is read at the moment calculateFlicker returns true, so a guest
			// joining or leaving before then changes the saved value.
			if(ui_animation.calculateFlicker())
			{
				game_data.saveMemberCount(Network.connections.Length);
				end_flag = true;
				back_falg = false;
			}
			
			ui_animation.drawFlicker(ref next_img,ref button_rec);
		}  
		
		if(ios_flag == false)
		{
			// The second box sits 6% lower and carries the address text over the empty first box.
			GUI.Box(new Rect(8f * Screen.width / 100, 17f * Screen.height / 100, 84f * Screen.width / 100, 48f * Screen.height / 100),string.Empty);
			GUI.Box(new Rect(8f * Screen.width / 100, 23f * Screen.height / 100, 84f * Screen.width / 100, 48f * Screen.height / 100), ip,font);
		}else
		{
			GUI.DrawTexture(new Rect(8f * Screen.width / 100, 17f * Screen.height / 100, 84f * Screen.width / 100, 48f * Screen.height / 100),iOS_IP_img);
		}
		
		guiUpdate();
	}
	
	public override void startGui()
	{
		useFadeIn();
	}
	
	public override void changedSceneUpdate()
	{
		// Sets end_flag for a forward exit during the scene-change phase as well.
		if(back_falg == false)
		{
			end_flag = true;
		}
	}
	
	public override void backSceneUdate()
	{
		if(fadeOutStartFlag())
		{
			
		}
	}
	
	public bool enableFlag()
	{
		return end_flag;
	}
}
