/*
 * Holds one player's hp and draws its HP gauge, damage flash, player label, retry notice and
 * game-over screen. Damage arrives by SendMessage to getDamage, which is ignored while the barrier
 * or status-up flag is on. Every hp change recomputes the colour state and the gauge targets that
 * Update eases toward. At zero hp, Update retags the object dead, reports it to the score object
 * once, and after retry_add_time spawns a crystal that can later call setRetry. OnGUI is empty, so
 * drawing happens only when enableDraw or disableDraw is called from a GUI pass.
 */
using UnityEngine;

public class Player_Status : MonoBehaviour {

	private Texture2D flame_img;

	private float hp_x = 0;
	private float hp_y = 0;
	public float flame_xpos;
	public float flame_ypos;

	private Texture2D gage_red_img;
	private Texture2D gage_yellow_img;
	private Texture2D gage_blue_img;

	private float hp_w = 50;
	private float hp_h = 20;
	public float max_hp = 100;
	public float gage_width;
	public float gage_height;
	public float gage_xpos;
	public float gage_ypos;
	public float hp;
	//hpのステータスを保持(hpが満タンだったら0、hpがyellow(hp_img参照)なら1、hpがred(hp_img参照)なら2)
	private int state;


	//プレイヤーネーム
	public float name_posX;
	public float name_posY;

	//バリア
	public bool damage_cut = false;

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


	private bool all_player_dead_flag = false;

	private bool sendHp_enable = false;

	public bool gameoverflag = false;
	private bool gameoverflag_b = false;

	private float defalut_font_size = 3f;
	public float default_font_size = 1f;
	public float hp_up_point = 0.3f;
	private bool clear = false;
	
	private Texture2D entryName;

	private float now_draw_point;
	private float end_draw_point;

	private float now_draw_size;
	private float end_draw_size;

	private bool status_up_flag = false;

	private bool gameover = false;
	private float game_overTime = 0;
	private float game_overAddTime = 3;
	private bool game_overFlag;


	public GameObject score;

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
		
		// Gauge width in pixels is hp_w percent of screen width scaled by the hp ratio: full hp on
		// a 1280-wide screen gives 50 * 1280 / 100 = 640. Starting now equal to end means the bar
		// does not animate in.
		now_draw_point = hp / max_hp * hp_w * (Screen.width) * 1 / 100;
		end_draw_point = hp / max_hp * hp_w * (Screen.width) * 1 / 100;
		
		now_draw_size = hp / max_hp;
		end_draw_size = hp / max_hp;

		score = GameObject.FindWithTag("Score");
	}

	void Update () {

		// Exponential easing: each frame closes 3*deltaTime of the remaining gap, so at 60 fps a
		// 320-pixel gap shrinks by 16 to 304.
		now_draw_point = Mathf.Lerp(now_draw_point , end_draw_point , 3 * Time.deltaTime);
		now_draw_size = Mathf.Lerp(now_draw_size , end_draw_size , 3 * Time.deltaTime);
		
		//プレイヤー更新の最後に当たり判定を行わないようにするために行う処理
		if (gameObject.name == "gunner_player(Clone)") gameObject.transform.collider.enabled = false;
		else if (gameObject.name == "blader_player(Clone)") gameObject.transform.collider.enabled = false;

		//ダメージを受けた時だけダメージイメージをだすための処理
		if (damage_flag) {
			// The flash lasts damage_img_add_time seconds after the last hit, and the device
			// vibrates every frame until then.
			if(Time.time > damage_img_Time) {
				damage_flag = false;
			}
			else{
				Handheld.Vibrate();
			}
			// getDamage sets this even when damage is blocked, but the RPC goes out only while a
			// flash is active, so blocked hits alone never send hp to other clients.
			if(sendHp_enable){
				networkView.RPC("sendHp" , RPCMode.Others,hp);
				sendHp_enable = false;
			}
		}
		//ゲームオーバー時
		if (hp <= 0) {
			gameObject.tag = "dead";
			//時間更新
			if(!retry_crystal_flag){
				retry_time = Time.time + retry_add_time;
				Player dead_player = gameObject.GetComponent<Player>();
				if(score != null)
					score.SendMessage("Dead" , dead_player.entry_nubmer);
			}

			//tagを変更して復活できない関数にする。
			retry_crystal_flag = true;

			//クリスタルを出すと同時にフラグの操作
			if(Time.time > retry_time && !crystal_create_falg && !gameoverflag_b){
				//クリスタルを召喚
				GameObject new_crystal = Instantiate(crystal , gameObject.transform.position, crystal.transform.rotation) as GameObject;
				new_crystal.SendMessage("setPlayer" , gameObject.GetComponent<Player>().entry_nubmer);
				crystal_create_falg = true;
			}
		}
		else{
			retry_crystal_flag = false;
			crystal_create_falg = false;
			// Living players carry the MainCamera tag, which is how RetryPlayer finds them;
			// resetting both flags lets the next death restart the timer.
			gameObject.tag = "MainCamera";
		}

		if (all_player_dead_flag) {

			// The first frame after setDead_flag(true) sets a deadline game_overAddTime (3)
			// seconds out; getGameOver turns true on a later frame past it.
			if(!game_overFlag){
				game_overTime = Time.time + game_overAddTime;
				game_overFlag = true;
			}
			else if(game_overTime < Time.time){
				gameover = true;
			}
		}
	}

	public void setName(int argNubmer){
		// Only 1 to 4 load a label; any other number leaves entryName as it was, which is null
		// before the first valid call.
		if(argNubmer == 1) entryName = Resources.Load("Texture/Player/HP_gauge_P1") as Texture2D;
		else if(argNubmer == 2) entryName = Resources.Load("Texture/Player/HP_gauge_P2") as Texture2D;
		else if(argNubmer == 3) entryName = Resources.Load("Texture/Player/HP_gauge_P3") as Texture2D;
		else if(argNubmer == 4) entryName = Resources.Load("Texture/Player/HP_gauge_P4") as Texture2D;
	}


	/// <summary>
	/// Unlike getDamage, this ignores the barrier and status-up flags, does not clamp hp at zero,
	/// and triggers no flash, score report or hp sync.
	/// </summary>
	private void iventDamage(float argDamage){
		hp -= argDamage;
		setHpImage();
		setDrawHp();
	}

	void getDamage(float argDamage){
		sendHp_enable = true;
		
		//ダメージを受けた時のダメージ表現をするための文が　true が制御を受けられない状態　falseが許可されている状態
		//中でだめ-ジを受けないようにするためにfalseの動作は行わない
		if (!damage_cut && !status_up_flag) {
			if(score != null)
				score.SendMessage("getDamage" , argDamage);

			hp -= argDamage;
			
			if(hp <= 0)
				hp = 0;
			
			setHpImage();
			setDrawHp();
			
			damage_flag = true;
			damage_img_Time = Time.time + damage_img_add_time;

		} 
		else {
			// Blocked hits are handed to getShiledDamage on the same object instead of changing
			// hp.
			gameObject.SendMessage("getShiledDamage");
		}
	}

	private void cutDamgeFlag(bool argFlag){
		damage_cut = argFlag;
	}

	private void setStatusUp(bool argFlag){
		status_up_flag = argFlag;
	}

	void OnGUI () {
	}

	public void enableDraw(){
		if (damage_flag) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), damage_img);
		}
		
		//hpに合わせてゲージを減らして表示している
		if (state == 0) {
			// The rect width follows now_draw_point while the texture-coordinate width follows
			// now_draw_size, so the gauge image is cropped from the right rather than squashed;
			// hp_x and hp_y are 0, which places it top-left.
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
		
		GUIStyle st = new GUIStyle ();
		st.fontSize = (int)(defalut_font_size * (Screen.width/100f));
		GUI.DrawTexture (new Rect(5f * Screen.width/100f, 11f * Screen.height/100f, 
		                          14f * Screen.width/100f, 6f * Screen.height/100f), entryName);
	}

	public void disableDraw(){
		// Setting gameoverflag_b here stops Update from spawning a crystal once the game-over
		// screen has been shown.
		if (all_player_dead_flag) {
			GameOverDraw ();
			gameoverflag_b = true;
		} else {
			
			GUI.DrawTexture (new Rect (25f * Screen.width / 100f, 40 * Screen.height / 100f, 
			                           50f * Screen.width / 100f, 40f * Screen.height / 100f), retry_img);
		}
	}

	private void setDead_flag(bool argFlag){
		all_player_dead_flag = argFlag;
	}

	public void setClear(bool argFlag){
		clear = argFlag;
	}

	//ゲームオーバー表示関数
	private void GameOverDraw(){
		if (GUI.Button(new Rect(0 , 0, 
		                        Screen.width, Screen.height) , "" , gameover_style) == true) {
		}
		
		GUI.DrawTexture(new Rect(0 , 0, 
		                         Screen.width, Screen.height), gameover_base_img);
		GUI.DrawTexture(new Rect(25f * Screen.width / 100f, 40 * Screen.height / 100f, 
		                         50f * Screen.width / 100f, 20f * Screen.height / 100f), gameover_img);
	}

	public bool getGameOver(){
		return gameover;
	}

	private void upHp(){
		hp += hp_up_point;

		// The clamp comes before the gauge update, so the gauge target never exceeds full.
		if(hp > max_hp)
			hp = max_hp;

		setHpImage();
		setDrawHp();
	}

	private void setDrawHp(){
		// The end_* values are the targets Update eases toward; a negative hp also snaps the
		// current values to zero so the bar empties at once.
		end_draw_point = hp / max_hp * hp_w * (Screen.width) * 1 / 100;
		end_draw_size = hp / max_hp;
		if(hp < 0){
			now_draw_size = 0;
			now_draw_point = 0;
		}
	}

	private void setRetry(){
		// This is reached by SendMessage from a crystal. Retagging to MainCamera makes the player
		// findable again, and the next Update sees hp above zero and clears the retry flags.
		hp = max_hp;
		state = 0;
		gameObject.tag = "MainCamera";
		setHpImage();
		setDrawHp();
	}

	private void setHpImage(){
		// The thresholds use a strict >, so at max_hp 100 an hp of 70 is yellow (1) and 30 is red
		// (2).
		if (hp / max_hp > 0.7f) {
			state = 0;
		} else if (hp / max_hp > 0.3f) {
			state = 1;
		} else {
			state = 2;
		}
	}

	[RPC]
	private void sendHp(float arghp){
		// The colour is computed from the received hp.
		hp = arghp;
		setHpImage();
	}

	public bool UseAudioGameOver(){
		return game_overFlag;
	}
}
