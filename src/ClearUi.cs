/*
 * Shows a clear banner and then a score view after a stage is cleared, using a small state machine
 * that outside code advances through update, draw and getClear. The first update call moves state
 * 0 to 1 and starts a timer of clear_add_time. When that timer passes, state becomes 2 and a
 * longer timer starts. draw shows the banner in states 0 and 1 and a Score view in state 2.
 * getClear reports true once the state 2 timer has run out.
 */
using UnityEngine;

public class ClearUi : MonoBehaviour
{

	//clearUiのスクリプト
	//クリアしたときの分岐などはここで行う

	private int state;	//ステート
	public int destoryNumber;	//倒した数

	private Texture2D clear_img;	//クリア背景
	private Texture2D[] clear_player = new Texture2D[5];	//プレイヤー
	public float clear_add_time = 2f;	//表示時間
	private float clear_time;	//表示時間算出

	public Score score;
	public GameData game_data;


	// Use this for initialization
	void Start ()
	{
		clear_img = Resources.Load ("Texture/Player/clear_UI_2")as Texture2D;

	
		clear_player [1] = Resources.Load ("Texture/GUI/Clear/clear_UI_p1") as Texture2D;
		clear_player [2] = Resources.Load ("Texture/GUI/Clear/clear_UI_p2") as Texture2D;
		clear_player [3] = Resources.Load ("Texture/GUI/Clear/clear_UI_p3") as Texture2D;
		clear_player [4] = Resources.Load ("Texture/GUI/Clear/clear_UI_p4") as Texture2D;

		score = GameObject.FindWithTag ("Score").GetComponent<Score> ();
		game_data = GameObject.FindWithTag ("GameData").GetComponent<GameData> ();

		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void update ()
	{
		if (state == 0) {
			state++;
			clear_time = Time.time + clear_add_time;
		} else if (state == 1 && Time.time > clear_time) {
			state = 2;
			if(game_data.load_OnePlay() == 1){
				// With the default 2 seconds this branch keeps the score view up for 20 seconds,
				// against 10 on the other branch.
				clear_time = Time.time + clear_add_time*10;
			}else{
				clear_time = Time.time + clear_add_time*5;
			}

		}
	}

	public void draw ()
	{
		if (state == 1 || state == 0)
			GUI.DrawTexture (new Rect (Screen.width * 0.2f, Screen.height * 0.3f, Screen.width * 0.6f, Screen.height * 0.4f), clear_img);
		else {

			if (game_data.load_OnePlay() == 1) {
				score.maltiPlayDraw ();
			} else {
				score.onePlayDraw ();	
			}
		}
	}

	public bool getClear ()
	{
		// This is false during states 0 and 1, so callers keep showing the clear screen until the
		// score view has been up for its full time.
		if (state == 2 && Time.time > clear_time) {
			return true;
		}

		return false;
	}

	public void setDestoryNumber (int argNumber)
	{
		destoryNumber = argNumber;
	}

}
