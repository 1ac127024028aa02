/*
 * Runs a networked player. Only the instance whose networkView is locally owned sets the camera,
 * reads input and draws UI. The local instance sends its entry number to the other copies each
 * frame and plays while hp is above zero. It runs a death countdown at zero hp and switches to the
 * clear screen once the EnemyBase object found in Start is gone. Game over and clear are reported
 * to the Network object only when load_connected_type returns 0.
 */
using UnityEngine;

public class ServerPlayer : Player
{
	private GameReturnButton return_button;	//戻るボタン
	private ShotTouch shot_touch;	//攻撃タッチ生成
	private bool gameover_audio_flag;	//オーディオフラグ
	public UseAudio gameover_audio;	//オーディオ
	// Use this for initialization
	void Start ()
	{
		if (networkView.isMine) {
			
			get_camera.setCamera ();
			shot_touch = gameObject.GetComponent<ShotTouch> ();

			if (shot_touch != null) {
				shot_touch.init ();
			}

			attack.init();
		}
		bossObject = GameObject.FindWithTag("EnemyBase");

		game_data = gameObject.AddComponent<GameData>();
		return_button = gameObject.GetComponent<GameReturnButton>();

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (networkView.isMine) {

			// This goes out every frame and is received by sendEntryNumber on the remote copies.
			networkView.RPC ("sendEntryNumber", RPCMode.Others, entry_nubmer);

			if (!clear_eable) {

				status.setClear (clear_eable);
				status.setName (entry_nubmer);

				return_button.update ();

				player_ui.update();
				if (status.hp > 0) {
					if(attack_flag){
						attack.attackUpdate ();
						attack_gui.mainUpdate ();
					}

					pMove.rotationMove(); //自身の回転
					pMove.AccleMove(); //移動

					if (shot_touch != null) {
						shot_touch.update ();
					}

				} else {
					// dead_move_size counts seconds only while dont_move is true; past
					// dead_move_max_size, 10 seconds by default, the game over flag is set.
					if (pMove.dont_move ()) {
						dead_move_size += 1 * Time.deltaTime;
					}

					if (dead_move_size > dead_move_max_size) {
						status.gameoverflag = true;
					}

					if (status.getGameOver ()) {
						if (game_data.load_connected_type () == 0) {
							GameObject.FindWithTag ("Network").SendMessage ("titleSend");
						}
					}

					// gameover_audio_flag makes the game over sound play only once.
					if (status.UseAudioGameOver() && !gameover_audio_flag) {
						gameover_audio.sePlay ();
						gameover_audio_flag = true;
					}
					
				}
			} else {
				player_ui.clearUpdate();
				if (player_ui.clearFlag ()) {
					if(game_data.load_connected_type() == 0){
						GameObject.FindWithTag ("Network").SendMessage ("clearSend");
					}
				}
			}

			// Unity's equality treats a destroyed object as null, so destroying the boss found in
			// Start sets clear_eable. Nothing in this class resets it.
			if(bossObject == null){
				clear_eable = true;
			}
			
			Camera_Controller ();
		}
	}

	void OnGUI ()
	{
		if (networkView.isMine) {

			if (!clear_eable) {

				return_button.draw ();

				if (status.hp > 0) {
					status.enableDraw ();
					attack_gui.guiUpdate ();
					player_ui.draw ();
				} else {
					status.disableDraw ();
				}
			} else {
				player_ui.clearDraw ();
			}
		}
	}

	private void Camera_Controller ()
	{

		// This disables every other MainCamera-tagged camera and its AudioListener, so only this
		// player's view renders and only one listener stays active.
		GameObject[] cameras = GameObject.FindGameObjectsWithTag ("MainCamera");

		foreach (GameObject _camera in cameras) {
			if (_camera != gameObject) {
				_camera.camera.enabled = false;
				_camera.GetComponent<AudioListener> ().enabled = false;
			}
		}
	}

	private void setEntryNumber (int argNubmer)
	{
		entry_nubmer = argNubmer;
	}

	private void setDestoryNumber (int argNumer)
	{
		destoryNumber = argNumer;
	}

	void OnSerializeNetworkView (BitStream stream, NetworkMessageInfo info)
	{
		// name_change is set on the first serialize callback, so the entry number is exchanged
		// only once. The writer sends its own number, and the reader takes the received one.
		if (!name_change) {

			int name_id = 3;

			name_change = true;
			if (stream.isWriting) {
				name_id = entry_nubmer;
				stream.Serialize (ref name_id);
			} else {
				stream.Serialize (ref name_id);
				entry_nubmer = name_id;
			}
		}
	}

	private void noAttack (bool arg_falg)
	{
		attack_flag = arg_falg;
	}

	[RPC]
	void sendEntryNumber (int argNumber)
	{
		entry_nubmer = argNumber;
	}
}
