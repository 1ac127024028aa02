/*
 * Menu screen where the player enters a name and picks a player count from 1 to 4. The name is
 * restored from PlayerPrefs in Start. The right bottom button writes the name back, copies it into
 * the Static_Data component on the object tagged "GameData" and loads "Tuning_Scene". The left
 * bottom button stores only the count. A banner image scrolls across the top every frame, and the
 * return key leads back to backStage.
 */
using UnityEngine;

// メニューGUI
public class MenuUI:SceneManager 
{
	// 名前
	public string name;
	// 人数設定
	public int number = 1;
	
	private GUISkin guiskin;
	private Texture2D name_img;
	private Texture2D cout_img;
	
	private Texture2D select_left_img;
	private Texture2D select_right_img;
	
	private GUIStyle select_left_style = new GUIStyle();
	private GUIStyle select_right_style = new GUIStyle();
	
	// 選択の文字
	public GUIStyle select_font = new GUIStyle();
	
	// 画像
	private Texture2D back_ground_img;
	
	private ReturnKey returnkey;
	// 流れる画像
	public Texture2D text_img;
	// 流れる画像のX座標
	private float text_pos_x;
	
	private float font_defalut_size = 3;

	void Start () 
	{
		guiskin = Resources.Load("GUISkin/menu") as GUISkin;
		
		name_img = Resources.Load("Texture/Test/attackTest") as Texture2D;
		cout_img = Resources.Load("Texture/Test/attackTest") as Texture2D;
		
		select_left_img = Resources.Load("Texture/GUI/TuningInsible/arrow_left") as Texture2D;
		select_right_img = Resources.Load("Texture/GUI/TuningInsible/arrow_right") as Texture2D;
		
		back_ground_img = Resources.Load("Texture/GUI/background_img") as Texture2D;
		
		returnkey = gameObject.GetComponent<ReturnKey>();
		
		select_left_style.normal.background = select_left_img;
		select_right_style.normal.background = select_right_img;
		
		select_font.fontSize = (int)(font_defalut_size * Screen.width/100);
		
		binaryRead();
	}
	
	void Update()
	{
		Text_Trancelate();
	}
	
	private void binaryRead()
	{
		// The current name is the fallback, so it is kept when the key has never been saved.
		name = PlayerPrefs.GetString("saveString",name);
	}
	
	private void binaryWrite()
	{
		PlayerPrefs.SetString("saveString",name);
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),back_ground_img);
		
		name  = GUI.TextField(new Rect(60f * Screen.width/100, 20f * Screen.height/100, 30f * Screen.width/100, 20f * Screen.height / 100), name, guiskin.textField);
		GUI.DrawTexture(new Rect(10f * Screen.width/100, 20f * Screen.height/100, 30f * Screen.width/100, 20f * Screen.height / 100),name_img);
		GUI.DrawTexture(new Rect(10f * Screen.width/100, 60f * Screen.height / 100, 30f * Screen.width/100, 20f * Screen.height / 100),cout_img);
		
		// Because of the else-if, at most one arrow press is handled per GUI event. number is
		// clamped to 1..4; for example, pressing left at 1 leaves it at 1.
		if(GUI.Button(new Rect(60f * Screen.width/100, 60f * Screen.height/100, 10f * Screen.width/100, 20f * Screen.height / 100),string.Empty,select_left_style))
		{
			number--;
			
			if(number < 1)
			{
				number = 1;
			}
		}else if(GUI.Button(new Rect(80f * Screen.width/100, 60f * Screen.height/100, 10f * Screen.width/100, 20f * Screen.height / 100),string.Empty,select_right_style))
		{
			number++;
			
			if(number > 4)
			{
				number = 4;
			}
		}
		
		// Concatenating with string.Empty turns the count into the label text.
		GUI.Box(new Rect(70f * Screen.width / 100, 62f * Screen.height / 100, 10f * Screen.width / 100, 20f * Screen.height / 100),string.Empty + number,select_font);
		
		if(GUI.Button(new Rect(10f * Screen.width/100, 85f * Screen.height/100, 30f * Screen.width/100, 10f * Screen.height / 100), name_img))
		{
			// An object tagged "GameData" with a Static_Data component must exist here, since
			// FindWithTag returns null when none is found.
			Static_Data static_data = GameObject.FindWithTag("GameData").GetComponent<Static_Data>();
			static_data.Player_Count = number;
		}
		
		if(GUI.Button(new Rect(60f * Screen.width/100, 85f * Screen.height/100, 30f * Screen.width/100, 10f * Screen.height / 100), cout_img))
		{
			binaryWrite();
			
			Static_Data static_data = GameObject.FindWithTag("GameData").GetComponent<Static_Data>();
			static_data.Player_Name = name;
			
			Application.LoadLevel("Tuning_Scene");
		}
		 
		//テキストパレット
		GUI.DrawTexture(new Rect(text_pos_x, 0, Screen.width, 10f * Screen.height / 100),text_img);
		
		if(returnkey.getSelectFlag())
		{
			changeStage(backStage);
		}
	}
	
	private void Text_Trancelate()
	{
		// Moves 3 pixels per Update call, so the speed depends on frame rate. The image is
		// screen-wide, so once it is fully past the left edge it wraps to start at the right edge;
		// for example, on a 1280-pixel-wide screen starting from 0 it wraps after 427 frames.
		text_pos_x+= -3f;
		
		if(text_pos_x <= -Screen.width)
		{
			text_pos_x = Screen.width;
		}
	}
}
