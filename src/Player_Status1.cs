/*
 * Keeps a player's hp the same way Player_Status does, but draws its own HUD in OnGUI, and only on
 * the instance whose networkView is owned locally. hp changes update the colour state and gauge
 * targets that Update eases toward. At zero hp, Update retags the object dead and, after
 * retry_add_time, spawns a crystal bound to the player's entry number. While hp is zero, the HUD
 * shows the game-over screen if AllPlayerStatus.get_dead_flag() is true or gameoverflag is set,
 * and the retry notice otherwise. Clicking the game-over screen loads TitleScene.
 */
using UnityEngine;

public class Player_Status1 : MonoBehaviour {
	//ここのステータスは　NetPlayerに作るを制御するプレイヤー側のhp表示をしているタグ
	//ここから下はゲージの設定をしている


	//ゲージを囲っている フレーム
	private Texture2D flame_img;
	private float hp_x = 0;
	private float hp_y = 0;
	public float flame_xpos;
	public float flame_ypos;

	//hp表示の もとになるゲージ
	private Texture2D gage_red_img;
	private Texture2D gage_yellow_img;
	private Texture2D gage_blue_img;

	//フレームに当たるX軸 Y軸の大きさ
	private float hp_w = 50;
	private float hp_h = 20;

	//hpの最大値の変数
	public float max_hp = 100;
	public float default_font_size = 1f;

	//hp 表示の幅の高さ
	public float gage_width;
	public float gage_height;
	public float gage_xpos;
	public float gage_ypos;

	//hp現在の値を認識する変数
	public float hp;

	//hpのステータスを保持(hpが満タンだったら0、hpがyellow(hp_img参照)なら1、hpがred(hp_img参照)なら2)
	private int state;
	
	//ゲームオーバー時に使用するゲームオーバーテクスチャ
	private Texture2D gameover_base_img;
	private Texture2D gameover_img;
	private GUIStyle gameover_style = new GUIStyle();

	//リトライ出来ない時のテクスチャ
	private Texture2D retry_img;

	//リトライ時に使用するクリスタル
	private GameObject crystal;

	//クリスタルを出す時間を保存しておく変数
	private float retry_time;
	//リトライーを管理するフラグ
	public bool retry_crystal_flag;
	public float retry_add_time = 5f;
	public float retry_dis = 10f;
	public bool crystal_create_falg = false;

	//プレイヤーが攻撃を受けた時に使用するテクスチャ
	private Texture2D damage_img;
	public float damage_img_add_time = 1f;
	private float damage_img_Time;
	private bool damage_flag;

	public float name_posX;
	public float name_posY;

	private AllPlayerStatus all_player_status;

	private bool sendHp_enable = false;

	//ゲームオーバーじゃないのにフラグ立てて終了するためのフラグ
	public bool gameoverflag = false;
	private bool gameoverflag_b = false;
	//バリアを使用している時にダメージ受けない様にコントロールする変数
	public bool damage_cut = false;

	private float defalut_font_size = 3f;
	public float hp_up_point = 0.3f;
	private bool clear = false;

	private Texture2D entryName;

	private float now_draw_point;
	private float end_draw_point;

	private float now_draw_size;
	private float end_draw_size;

	private bool status_up_flag = false;

	void Start () {
		hp = max_hp;

		gage_red_img = Resources.Load("Texture/Player/HP_gauge_red") as Texture2D;
		gage_yellow_img = Resources.Load("Texture/Player/HP_gauge_yellow") as Texture2D;
		gage_blue_img = Resources.Load("Texture/Player/HP_gauge_blue") as Texture2D;
		flame_img = Resources.Load("Texture/Player/HP_gauge_base") as Texture2D;
		gameover_base_img = Resources.Load("Texture/Player/gameover_background-01") as Texture2D;
		gameover_img = Resources.Load("Texture/Player/gameover_txt") as Texture2D;
		damage_img = Resources.Load("Texture/Player/Player_damage") as Texture2D;
		retry_img = Resources.Load("Texture/Player/impossible_UI") as Texture2D;
		crystal = Resources.Load("PreFab/Other/crystal") as GameObject;
		gameover_style.normal.background = gameover_base_img;

		// An object tagged AllPlayerStatus must exist when Start runs, since the found object is
		// used without a null check.
		all_player_status = GameObject.FindWithTag("AllPlayerStatus").GetComponent<AllPlayerStatus>();


		// Width in pixels is hp_w percent of screen width times the hp ratio; for example, half hp
		// on a 1920-wide screen gives 0.5 * 50 * 1920 / 100 = 480.
		now_draw_point = hp / max_hp * hp_w * (Screen.width) * 1 / 100;
		end_draw_point = hp / max_hp * hp_w * (Screen.width) * 1 / 100;

		now_draw_size = hp / max_hp;
		end_draw_size = hp / max_hp;
	}
	
	void Update () {

		// Each frame closes 3*deltaTime of the gap, so at 30 fps the bar covers 10% of what
		// remains per frame.
		now_draw_point = Mathf.Lerp(now_draw_point , end_draw_point , 3 * Time.deltaTime);
		now_draw_size = Mathf.Lerp(now_draw_size , end_draw_size , 3 * Time.deltaTime);
		
		//プレイヤー更新の最後に当たり判定を行わないようにするために行う処理
		if (name == "Player(Clone)") gameObject.transform.collider.enabled = false;



		//ダメージを受けた時だけダメージイメージをだすための処理
		if (damage_flag) {
			if(Time.time > damage_img_Time) {
				damage_flag = false;
			}
			else{
				Handheld.Vibrate();
			}

			// hp is pushed to other clients once for each time sendHp_enable is set, but only on a
			// frame where the damage flash is on.
			if(sendHp_enable){
				networkView.RPC("sendHp" , RPCMode.Others,hp);
				sendHp_enable = false;
			}
		}
		//ゲームオーバー時
		if (hp <= 0) {
			gameObject.tag = "dead";
			//時間更新
			if(!retry_crystal_flag)
				retry_time = Time.time + retry_add_time;

			//tagを変更して復活できない関数にする。
			retry_crystal_flag = true;

			//クリスタルを出すと同時にフラグの操作
			if(Time.time > retry_time && !crystal_create_falg && !gameoverflag_b){
				//クリスタルを召喚
				GameObject new_crystal = Instantiate(crystal , gameObject.transform.position, gameObject.transform.rotation) as GameObject;
				new_crystal.SendMessage("setPlayer" , gameObject.GetComponent<Player>().entry_nubmer);
				crystal_create_falg = true;
			}
		}
		else{
			// When hp is above zero again, the retry flags are cleared and the object is retagged,
			// so a later death restarts the wait.
			retry_crystal_flag = false;
			crystal_create_falg = false;
			gameObject.tag = "MainCamera";
		}
	}

	/// <summary>
	/// Numbers outside 1 to 4 leave entryName unchanged; OnGUI draws it as the player label.
	/// </summary>
	public void setName(int argNubmer){
		if(argNubmer == 1) entryName = Resources.Load("Texture/Player/HP_gauge_P1") as Texture2D;
		else if(argNubmer == 2) entryName = Resources.Load("Texture/Player/HP_gauge_P2") as Texture2D;
		else if(argNubmer == 3) entryName = Resources.Load("Texture/Player/HP_gauge_P3") as Texture2D;
		else if(argNubmer == 4) entryName = Resources.Load("Texture/Player/HP_gauge_P4") as Texture2D;
	}

	/// <summary>
	/// Invoked by SendMessage. With damage_cut or status_up_flag on, hp stays unchanged and the hit
	/// goes to getShiledDamage instead.
	/// </summary>
	private void getDamage(float argDamage){
		sendHp_enable = true;

		//ダメージを受けた時のダメージ表現をするための文が　true が制御を受けられない状態　falseが許可されている状態
		//中でだめ-ジを受けないようにするためにfalseの動作は行わない
		if (!damage_cut && !status_up_flag) {


			hp -= argDamage;

			if(hp <= 0)
				hp = 0;

			setHpImage();
			setDrawHp();

			damage_flag = true;
			damage_img_Time = Time.time + damage_img_add_time;

		} 
		else {
			gameObject.SendMessage("getShiledDamage");
		}
	}

	private void cutDamgeFlag(bool argFlag){
		damage_cut = argFlag;
	}

	private void setStatusUp(bool argFlag){
		status_up_flag = argFlag;
	}

	//hpとhpのゲージの表示をしている
	private void OnGUI () {

		// Only the instance owned by this client draws anything.
		if (networkView.isMine) {
			//ダメージを受けた時のテクスチャを表示しているだけ
			if (damage_flag) {
				GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), damage_img);
			}

			//ゲームクリアをするとhp表示しなくする為のフラグ
			if (clear == false) {
				//hpが0以上なら ゲージを表示　0以下 表示などを選択
				if (hp > 0) {
					//hpに合わせてゲージを減らして表示している
					if (state == 0) {
						// Cropping the texture by now_draw_size while the rect width follows
						// now_draw_point keeps the gauge image unstretched as it shrinks.
						GUI.DrawTextureWithTexCoords (new Rect (hp_x * Screen.width * 1 / 100, Screen.height * 1 / 100 * hp_y, 
				                                now_draw_point, hp_h * (Screen.height) * 1 / 100), gage_blue_img , new Rect(0,0,now_draw_size,1) , true);
					} else if (state == 1) {
						GUI.DrawTextureWithTexCoords (new Rect (hp_x * Screen.width * 1 / 100, Screen.height * 1 / 100 * hp_y, 
				                                now_draw_point, hp_h * (Screen.height) * 1 / 100), gage_yellow_img , new Rect(0,0,now_draw_size,1) , true);
					} else {
						GUI.DrawTextureWithTexCoords (new Rect (hp_x * Screen.width * 1 / 100, Screen.height * 1 / 100 * hp_y, 
				                                now_draw_point, hp_h * (Screen.height) * 1 / 100), gage_red_img , new Rect(0,0,now_draw_size,1) , true);
					}
					//ゲージを囲うフレーム作っているだけ
					GUI.DrawTexture (new Rect (Screen.width * 1 / 100 * hp_x, Screen.height * 1 / 100 * hp_y, 
			                                hp_w * Screen.width * 1 / 100, hp_h * (Screen.height) * 1 / 100), flame_img);

					// The font is sized at 3% of screen width, giving 57 on a 1920-wide screen;
					// the label itself is a texture placed at 5%, 11% of the screen.
					GUIStyle st = new GUIStyle ();
	        		st.fontSize = (int)(defalut_font_size * (Screen.width/100f));
	        		GUI.DrawTexture (new Rect(5f * Screen.width/100f, 11f * Screen.height/100f, 
				                               14f * Screen.width/100f, 6f * Screen.height/100f), entryName);
				} else {

					// Either the get_dead_flag() report or gameoverflag shows the game-over screen
					// and sets gameoverflag_b, which stops crystal spawning in Update.
					if (all_player_status.get_dead_flag() == true) {
						GameOverDraw ();
						gameoverflag_b = true;
					} else if (gameoverflag) {
						gameoverflag_b = true;
						GameOverDraw ();
					} else {
						// Otherwise retry_img covers the middle of the screen, at 50% by 40% of
						// its size.
						GUI.DrawTexture (new Rect (25f * Screen.width / 100f, 40 * Screen.height / 100f, 
				                           50f * Screen.width / 100f, 40f * Screen.height / 100f), retry_img);
					}
				}
			}
		}
	}

	public void setClear(bool argFlag){
		clear = argFlag;
	}

	//ゲームオーバー表示関数
	private void GameOverDraw(){
		// A click anywhere on the full-screen button calls stopCamera on this object and loads
		// TitleScene.
		if (GUI.Button(new Rect(0 , 0, 
		                        Screen.width, Screen.height) , "" , gameover_style) == true) {
			Debug.Log("test");
			gameObject.SendMessage("stopCamera");
			Application.LoadLevel("TitleScene");
		}
		
		GUI.DrawTexture(new Rect(0 , 0, 
		                         Screen.width, Screen.height), gameover_base_img);
		GUI.DrawTexture(new Rect(25f * Screen.width / 100f, 40 * Screen.height / 100f, 
		                         50f * Screen.width / 100f, 20f * Screen.height / 100f), gameover_img);
	}

	//hpの値をhp_up_point分上昇させてhpが最大値を超えたら最大値に制限する
	private void upHp(){
		// Each call adds hp_up_point, so with the defaults it takes 334 calls to go from 0 hp to
		// max_hp 100.
		hp += hp_up_point;
		
		// hp is clamped before the gauge target is set, so the target never overshoots full.
		if(hp > max_hp)
			hp = max_hp;

		setHpImage();
		setDrawHp();
	}

	private void setDrawHp(){
		// These are targets only, which Update eases now_* toward, except that a negative hp zeros
		// the current values immediately.
		end_draw_point = hp / max_hp * hp_w * (Screen.width) * 1 / 100;
		end_draw_size = hp / max_hp;
		if(hp < 0){
			now_draw_size = 0;
			now_draw_point = 0;
		}
	}

	/// <summary>
	/// As Player_Status.setRetry, this also sets the gauge targets, so the bar refills with hp.
	/// </summary>
	private void setRetry(){
		// Restores full hp and the MainCamera tag that RetryPlayer looks for; the following Update
		// clears the retry flags.
		hp = max_hp;
		state = 0;
		gameObject.tag = "MainCamera";
		setHpImage();
		setDrawHp();
	}

	private void setHpImage(){
		// Because the comparison is strict, 71% of max_hp is blue, 70% and 31% are yellow, and 30%
		// is red.
		if (hp / max_hp > 0.7f) {
			state = 0;
		} else if (hp / max_hp > 0.3f) {
			state = 1;
		} else {
			state = 2;
		}
	}

	/// <summary>
	/// This receives the RPC sent in Update; the gauge targets are not touched.
	/// </summary>
	[RPC]
	private void sendHp(float arghp){
		// state is derived from the received hp, after it is written.
		hp = arghp;
		setHpImage();
	}
}
