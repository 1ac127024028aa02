/*
 * Shows four full-width menu buttons stacked down the screen and, when one is pressed, flickers
 * that button and then fades out toward the scene name stored at the same index. Start loads the
 * textures and layout. mainGui records the pressed index, rectangle and texture and starts the
 * flicker. changedSceneUpdate advances the flicker each frame and changedGui draws it, so the
 * image, rectangle and scene-name arrays must stay index-aligned.
 */
using UnityEngine;

public class TutorialScene : Scene2DBase {

	// ---------------------------------
	// 変数宣言
	private Texture2D				chosen_tex;
	private UiAnimation				ui_animation;
	private int						chosen_index;

	public 	GUIStyle[]		start_icon_img = new GUIStyle[4];	//	メニュー画像
	/// <summary>
	/// Each rectangle is in screen percentages: x 5%, width 90%, height 18%, with tops at 15, 35,
	/// 55 and 75%. The 20% step leaves a 2% gap; on 1000×800, entry 1 is (50, 280, 900, 144).
	/// </summary>
	public	Rect[]			start_icon_rect = new Rect[4];

	public string[]		next_scene_name = new string[4];

	private Rect chosen_rect = new Rect();

	// ---------------------------------
	// 初期化
	void Start () {
		base.Start();

	//	ボタンの割り当て
		start_icon_img[0].normal.background = Resources.Load("Texture/TutorialScene/tutorial_menu_basic") as Texture2D;
		start_icon_img[1].normal.background = Resources.Load("Texture/TutorialScene/tutorial_menu_blader") as Texture2D;
		start_icon_img[2].normal.background = Resources.Load("Texture/TutorialScene/tutorial_menu_gunner") as Texture2D;
		start_icon_img[3].normal.background = Resources.Load("Texture/TutorialScene/tutorial_menu_inzible") as Texture2D;


	//	位置とサイズの割り当て
		start_icon_rect[0] = new Rect(5 * ( Screen.width / 100.0f ), 15 * ( Screen.height / 100.0f ),
												( Screen.width * 90 / 100.0f  ),( Screen.height * 18 / 100.0f ));
		start_icon_rect[1] = new Rect(5 * ( Screen.width / 100.0f ), 35 * ( Screen.height / 100.0f ),
												( Screen.width * 90 / 100.0f  ),( Screen.height * 18 / 100.0f ));
		start_icon_rect[2] = new Rect(5 * ( Screen.width / 100.0f ), 55 * ( Screen.height / 100.0f ),
												( Screen.width * 90 / 100.0f  ),( Screen.height * 18 / 100.0f ));
		start_icon_rect[3] = new Rect(5 * ( Screen.width / 100.0f ), 75 * ( Screen.height / 100.0f ),
												( Screen.width * 90 / 100.0f  ),( Screen.height * 18 / 100.0f ));

		setFadeIn();	//	フェードイン効果

		ui_animation	= gameObject.AddComponent<UiAnimation>();
	}

	void Update () {
		sceneUpdate();
	}

//	GUIの描画
	void OnGUI () {
		base.OnGUI();
		guiUpdate();
	}

	public override void changedSceneUpdate(){
		ui_animation.calculateFlicker();
	}

	public override void startGui(){
		for(int i = 0; i < start_icon_img.Length; i++){
//		ボタンの描画
			GUI.DrawTexture(start_icon_rect[i], start_icon_img[i].normal.background);
		}

		
//		ここにフェードインを入れると使ったタイミングでフェードインします。
		useFadeIn();
	}


	public override void mainGui(){
		for(int i = 0; i < start_icon_img.Length; i++){
	//	ボタンを押したときに色を少し変える
			if( ui_animation.pushButton(start_icon_rect[i])){
				// The tint affects only the GUI.Button drawn just below.
				GUI.color = new Color( 0.00f, 0.50f, 1.00f, 1.00f );
			}

			if( GUI.Button(start_icon_rect[i], string.Empty, start_icon_img[i]) ) {
				seUse();
				chosen_index = i;
				chosen_rect = start_icon_rect[i];
				chosen_tex = start_icon_img[i].normal.background;
				ui_animation.setFlicker();
				changeDelegate(next_scene_name[i]);
			}

			// Reset to white after every button so the tint cannot carry over to the next index.
			GUI.color = new Color( 1.00f, 1.00f, 1.00f, 1.00f );
		}
	}

	public override void changedGui(){
		for(int i = 0; i < start_icon_img.Length; i++){
			// The chosen button is skipped because its texture and rectangle go to drawFlicker
			// instead; chosen_index is 0 if nothing was picked.
			if( i != chosen_index ){
//		ボタンの描画
				GUI.DrawTexture(start_icon_rect[i], start_icon_img[i].normal.background);
			}
		}

		ui_animation.drawFlicker(ref chosen_tex, ref chosen_rect);

		// The fade-out starts only once the animation flag drops, so the scene change follows the
		// flicker rather than the click itself.
		if( ! ui_animation.getAnimation_flag() ){
			ui_animation.endFlicker();
			useFadeOut();
		}
	}

	public override void backGui(){
		for(int i = 0; i < start_icon_img.Length; i++){
		//	ボタンの描画
			GUI.DrawTexture(start_icon_rect[i], start_icon_img[i].normal.background);
		}
		
		if( fadeOutStartFlag()){
			useFadeOut();
		}
	}
}
