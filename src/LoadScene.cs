/*
 * Shows a rotating loading image, switches to the "disconnected" scene if the client reports a
 * lost connection, and moves to next_scene when other code calls changeScene.
 */
using UnityEngine;

/// <summary>
/// ロードシーン
/// 読み込み画面 ゲームメインロード画面としても使用(わざわざ直接描画するのが面倒なので)
/// </summary>
public class LoadScene:Scene2DBase
{
	/// <summary>
	/// 画像
	/// </summary>
	private Texture2D circle_img;
	/// <summary>
	/// 回転用
	/// </summary>
	private float angleY;
	/// <summary>
	/// 回転スピード
	/// </summary>
	private float angleY_point = 360;
	/// <summary>
	/// クライアント
	/// </summary>
	public Client_EnemySelect client;
	
	
	
	void Start () 
	{
		base.Start();
		
		circle_img = Resources.Load("Texture/GUI/Load/priroader") as Texture2D;
	}
	
	void Update()
	{
		if(client.enableDisconnected())
		{
			changeDelegate("disconnected");
		}

		sceneUpdate();
		
		// 360 degrees per second of frame time, so the image makes one full turn each second at
		// any frame rate.
		angleY += angleY_point * Time.deltaTime;
	}
	
	void OnGUI()
	{
		base.OnGUI();
		
		Vector2 pivot;
		
		// RotateAroundPivot changes GUI.matrix for the draws after it in this OnGUI call, which is
		// why base.OnGUI runs first. Each screen layout uses its own pivot and rect.
		if(Window_Ratio.Full_HD_flag == false)
		{
			pivot = new Vector2(50.25f * Screen.width / 100, 50.1f * Screen.height / 100);
			//微妙にずれている
			GUIUtility.RotateAroundPivot(angleY, pivot);
			GUI.DrawTexture(new Rect((42.75f * Screen.width / 100), 40f * Screen.height / 100, (14.5f * Screen.width / 100), 20f * Screen.height / 100), circle_img); 
		}else
		{
			pivot = new Vector2(50f * Screen.width / 100, 50f * Screen.height / 100);
			//微妙にずれている
			GUIUtility.RotateAroundPivot(angleY, pivot);
			GUI.DrawTexture(new Rect((44.5f * Screen.width / 100), 40f * Screen.height / 100, (11f * Screen.width / 100), 20f * Screen.height / 100), circle_img); 
		}
	}
	
	public void changeScene()
	{
		changeDelegate(next_scene);
	}
	
	public override void backSceneUdate()
	{
		client.disconnectServer();
	}
}
