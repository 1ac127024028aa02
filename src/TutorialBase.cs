/*
 * Base for the tutorial scenes. Start loads the message window background and the GUISkin's first
 * custom style, finds the UIText on the object tagged ExUi, and sets font size to 3% of screen
 * width. OnGUI draws one window whose contents come from the subclass's drawWindow. changeStage
 * unloads unused assets and loads the Tutorial_Scene level.
 */
using UnityEngine;

public class TutorialBase: MonoBehaviour {
    private Rect window_rect;						//ウィンドウの矩形
    private GUISkin gui_skin;						//GUIスキン
    private float font_size = 3f;					//フォントの大きさ
    protected GUIStyle font_style;					//フォントのスタイル
    private GUIStyle window_img = new GUIStyle();	//メッセージボックス画像
    private Texture2D back_tex;						//バック画像
    private float alpha;							//透明度
	private bool fade_set_flag;						//フェードセットのフラグ
	
	protected UIText textUI;						//UI

    public void Start()
    {
        window_img.normal.background = Resources.Load("Texture/TutorialScene/MessageWindow") as Texture2D;
		textUI = GameObject.FindWithTag ("ExUi").GetComponent<UIText> ();
		window_rect = new Rect(5f * Screen.width / 100, 70f * Screen.height / 100, 90f * Screen.width / 100, 25f * Screen.height / 100);

		gui_skin = Resources.Load ("GUISkin/GUI") as GUISkin;
		font_style = gui_skin.customStyles [0];
		// Example: a screen 1280 pixels wide gives (int)38.4, which is 38.
		font_style.fontSize = (int)(font_size * Screen.width / 100);
    }

    private void Update()
    {
    }

    public void OnGUI()
    { 
        window_rect = GUI.Window(0, window_rect, drawWindow, "", window_img);
    }

    public virtual void drawWindow(int windowID)
    {
    }

	//ステージを変える
    protected void changeStage()
    {
		Resources.UnloadUnusedAssets ();
		Application.LoadLevel ("Tutorial_Scene");
    }

    public void useFadeOut()
    {
		if (!fade_set_flag) {
			fade_set_flag = true;
			setFadeTex ();
		}

		// alpha grows by each call's deltaTime, clamped to at most 1 per step, so the fade speed
		// follows how often this is called.
		alpha += Mathf.Clamp01 (Time.deltaTime);

		GUI.color = new Color (0,0,0,alpha);

		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), back_tex);

    }

	private void setFadeTex(){
		// Fills a 32x32 texture from the bottom-left of the current render target, then sets one
		// pixel white, and GUI.color tints the texture black when it is drawn.
		back_tex = new Texture2D (32,32,TextureFormat.RGB24,false);
		back_tex.ReadPixels (new Rect (0,0,32,32),0,0,false);
		back_tex.SetPixel (0, 0, Color.white);
		back_tex.Apply ();
	}

}
