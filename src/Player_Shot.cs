/*
 * Handles the gun attack. While mouse button 0 is held, it spawns bullets no more than once every
 * 0.25 seconds, and spawns three in a spread when power_up is set. A two-finger pinch changes the
 * camera's field of view. attackUpdate is the per-frame entry point and runs mouseCheck and then
 * zoomUpdate. These share shot_Flag and double_touch_flag, so a pinch blocks firing.
 */
using UnityEngine;

public class Player_Shot : Player_Attack
{
	//銃の攻撃を管理するスクリプト



	private float next_shot_add_time = 0.25f; //弾を生成する時間
	public float max_zoom = 20f;	//カメラの最大ズーム値
	private float min_zoom = 60f;	//カメラの最小ズーム値
	public float up_zoom_size = 10f;	//どれたけ早くズーム処理が行われるか
	public float dis_size = 20f;	//指の距離の誤差範囲
	private float next_shot_time; // 次に弾が生成できる時間
	public float up_power = 1f;
	private float before_dis;	//もともとの指の位置
	private float countcheckaddtime = 0.25f;	//指の状態を調べるアドタイム
	private bool double_touch_flag;	//2本指タッチのフラグ
	private bool befor_button_status;	//前の状態をチェックして処理分岐させるための変数
	private float countchecktime; //指の状態を調べる時間
	bool shot_Flag;	//弾が複数でないように弾が出せる条件のフラグ
	private UseAudio shot_audio;	//射撃音管理
	private float zoom_time;	//ズーム処理をできる時間
	private float zoom_add_time = 1f;	//ズーム処理をできる時間添え
	public bool power_up;	//射撃攻撃も弾いたす管理

	private GameObject bullet_pre;	//弾
	private Player_Shot_Ui player_shot_ui;	//弾のui
	// Use this for initialization
	void Start ()
	{

		// The widest view allowed is the field of view the camera starts with, and max_zoom, 20 by
		// default, is the narrowest.
		min_zoom = gameObject.camera.fieldOfView;
		
		bullet_pre = Resources.Load ("PreFab/playerAttackBullet") as GameObject;

		player_shot_ui = gameObject.GetComponent<Player_Shot_Ui>();

		shot_audio = gameObject.AddComponent<UseAudio>();
		shot_audio.setInitPlay("SE/G_shot_02");
	}
	
	// Update is called once per frame
	void Update ()
	{
				
	}

	//初期化
	public override void init ()
	{
		base.init ();
	}

	//攻撃関数
	public override void attackUpdate ()
	{
		mouseCheck ();
		zoomUpdate();
	}

	//============================================================
	//		プライベート関数
	//============================================================

	//マウスの状態を調べる
	private void mouseCheck ()
	{
		// A shot sets shot_Flag, and only releasing the button clears it, so each press fires
		// once.
		if (Input.GetMouseButton (0) && !double_touch_flag) {
			makePre ();
		} else if (Input.GetMouseButtonUp (0)) {
			shot_Flag = false;
		}
	}

	//弾を生成する
	private void makePre ()
	{
		// For example, a shot at time 1.0 blocks the next one until after 1.25, even if the button
		// is released and pressed again.
		if (Time.time > next_shot_time && !shot_Flag) {
			next_shot_time = Time.time + next_shot_add_time;
			if (!power_up) {
				GameObject _bullet = (GameObject)Instantiate (bullet_pre, gameObject.transform.position, gameObject.transform.rotation);
				// The player's entry number goes to each bullet, which later reports it to the
				// EnemyBase object on a hit.
				_bullet.SendMessage ("setNumber", gameObject.GetComponent<Player>().entry_nubmer);
			} else {
				GameObject _bullet = (GameObject)Instantiate (bullet_pre, gameObject.transform.position, gameObject.transform.rotation);
				_bullet.SendMessage ("setNumber",  gameObject.GetComponent<Player>().entry_nubmer);
				// upPoint makes the bullet send its attack_point times up_power.
				_bullet.SendMessage ("upPoint", up_power);
				//もし連携した攻撃だったら
				Vector3 powerAngle = gameObject.transform.eulerAngles;
				// The yaw goes up by 15 here and then down by 30, so the three bullets fly at -15,
				// 0 and +15 degrees around the y axis.
				powerAngle = new Vector3 (powerAngle.x, powerAngle.y + 15, powerAngle.z);
		
				GameObject _power_bullet = (GameObject)Instantiate (bullet_pre, gameObject.transform.position, Quaternion.Euler (powerAngle));
				_power_bullet.SendMessage ("setNumber",  gameObject.GetComponent<Player>().entry_nubmer);
				_power_bullet.SendMessage ("upPoint", up_power);

				powerAngle = new Vector3 (powerAngle.x, powerAngle.y - 30, powerAngle.z);
				GameObject _power_bullets = (GameObject)Instantiate (bullet_pre, gameObject.transform.position, Quaternion.Euler (powerAngle));
				_power_bullets.SendMessage ("setNumber",  gameObject.GetComponent<Player>().entry_nubmer);
				_power_bullets.SendMessage ("upPoint", up_power);
			}

			shot_Flag = true;

			shot_audio.sePlay();

			// A tap on the right half of the screen enables the left side of the shot UI, and any
			// other tap enables the right side.
			if(Input.mousePosition.x > (Screen.width/2f)){
				player_shot_ui.enableLeft();
			}else{
				player_shot_ui.enableRight();
			}

		}
	}
	//========================================================
	/*
			スマートフォン関数
	*/
	//========================================================

	//ズーム処理
	private void zoomUpdate ()
	{
		// zoom_time is pushed forward on every frame with fewer than two touches, so a pinch acts
		// only after two fingers have been down longer than zoom_add_time, 1 second.
		if (Input.touchCount >= 2) {
			if (Time.time > zoom_time) {
				if (double_touch_flag) {
					// Spreading the fingers more than dis_size, 20 pixels, beyond the reference
					// lowers the field of view, and pinching that much closer raises it; within
					// that band nothing changes.
					if (Vector2.Distance (Input.touches [0].position, Input.touches [1].position) > before_dis + dis_size) {
						zoomDown ();
					} else if (Vector2.Distance (Input.touches [0].position, Input.touches [1].position) < before_dis - dis_size) {
						zoomUp ();
					}
				} else {
					 // The first two-finger frame records the starting spacing and sets shot_Flag,
					 // so no shot fires until the button is released.
					 double_touch_flag = true;
					shot_Flag =true;
					before_dis = Vector2.Distance (Input.touches [0].position, Input.touches [1].position);
				}
		
		
				// The reference spacing resets every 30th frame, about twice a second at 60 fps,
				// so zooming follows the recent finger spacing.
				if (Time.frameCount % 30 == 0) {
					before_dis = Vector2.Distance (Input.touches [0].position, Input.touches [1].position);
				}
			}
		} else {
			zoom_time = Time.time + zoom_add_time;
			double_touch_flag = false;
	
		}
	}

	//ズームあっぷ
	private void zoomUp ()
	{
		// The field of view changes by up_zoom_size degrees per second, scaled by deltaTime.
		gameObject.camera.fieldOfView += up_zoom_size * Time.deltaTime;

		//決められたズーム値以上になったら値を固定化
		if (min_zoom < gameObject.camera.fieldOfView) {
			gameObject.camera.fieldOfView = min_zoom;
		}

	}

	//ズームダウン
	private void zoomDown ()
	{
		gameObject.camera.fieldOfView -= up_zoom_size * Time.deltaTime;

		//決められたズーム値以下になったら値を固定化
		if (max_zoom > gameObject.camera.fieldOfView) {
			gameObject.camera.fieldOfView = max_zoom;
		}
	}

	private void powerUp(bool arg_powerUp){
		power_up = arg_powerUp;
	}

	private void setPower(float arg_powerUp){
		// Values below 1 are raised to 1 so a power-up never makes bullets weaker.
		if (arg_powerUp < 1) {
			arg_powerUp = 1;
		}

		up_power = arg_powerUp;
	}
}
