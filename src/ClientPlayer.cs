/*
 * Drives the locally controlled player each frame while hp is above zero and clear_eable is false.
 * Three flags, set from outside by message, gate attacking, moving and rotating. Start sets the
 * camera, sends setName 1 to this object and initialises the attack and the optional touch
 * shooter. Update then runs the return button, whichever actions are enabled and the player UI.
 * OnGUI draws the status, attack UI, player UI and return button.
 */
using UnityEngine;

public class ClientPlayer : Player
{
	public bool enable_attack = false;	//攻撃をしていいか（しゃがんでるとき）
	public bool enable_move = false;	//移動をしていいか(立っているとき)
	public bool enable_rotation = false;	//回転してもいいか

	private GameReturnButton return_button;
	private ShotTouch shot_touch;

	// Use this for initialization
	void Start ()
	{
		get_camera.setCamera ();

		gameObject.SendMessage ("setName", 1);
		return_button = gameObject.GetComponent<GameReturnButton> ();
		shot_touch = gameObject.GetComponent<ShotTouch> ();

		attack.init ();

		if (shot_touch != null) {
			shot_touch.init ();
		}
	}

	// Update is called once per frame
	void Update ()
	{

		if (!clear_eable && status.hp > 0) {
			return_button.update ();

			// Attacking needs both enable_attack and attack_flag, and attack_flag is cleared by
			// noAttack while the return dialog is open.
			if (enable_attack && attack_flag) {
				attack.attackUpdate ();
				attack_gui.mainUpdate ();
			}

			if (enable_move) {
				pMove.AccleMove ();
			}

			if (enable_rotation) {
				pMove.rotationMove ();
			}

			if (enable_attack || enable_move || enable_rotation) {
				if (shot_touch != null) {
					shot_touch.update ();
				}
			}

			player_ui.update ();
		}
	}

	void OnGUI ()
	{
		if (status.hp > 0) {
			status.enableDraw ();
			attack_gui.guiUpdate ();
			player_ui.draw ();

			return_button.draw ();
		}
	}

	private void setAttackFlag (bool arg_flag)
	{
		enable_attack = arg_flag;
	}

	private void setMoveFlag (bool arg_flag)
	{
		enable_move = arg_flag;
	}

	private void setRotationFlag (bool arg_flag)
	{
		enable_rotation = arg_flag;
	}

	/// <summary>
	/// GameReturnButton sends this message with true on each draw while its corner button shows,
	/// and with false when the dialog opens, so attacks pause under the dialog.
	/// </summary>
	private void noAttack (bool arg_falg)
	{
		attack_flag = arg_falg;
	}
}
