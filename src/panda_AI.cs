/*
 * Drives a boss enemy as a timed state machine on one peer and replays the same motions on the
 * other peers. The peer whose GameData has connected_type 0 runs Search, which picks targets and
 * starts rotate, tear, rush, tail, knife, walk, menace or stomach motions. It advances each motion
 * by comparing Motion_Timer against next_state_time and broadcasts the timers, motion code, target
 * entry number and sub-states by RPC every frame. Every other peer stores those values and runs
 * the matching Connected_ method, which restarts the motion's animation if the animator is not
 * already in it. Hit volumes on the head, hands and tail are switched with SendMessage flags.
 */
using UnityEngine;

public class Panda_AI : AI_Base
{
	//move_type
	public Move_Type state = Move_Type.STANDARD;
	/// <summary>
	/// after_state is the motion that rotaion switches to once the turn ends.
	/// </summary>
	public Move_Type defore_state;
	public Move_Type after_state;

	//taile_point
	public GameObject back_target;

	//move
	public float move_dis = 5f;
	/// <summary>
	/// Absolute time, on the Motion_Timer clock, at which the current motion or sub-step ends. It
	/// is overwritten by SendNextTime on non-driving peers.
	/// </summary>
	private float next_state_time;

	//rush
	private int rush_state;
	/// <summary>
	/// Absolute time of the next check during the running phase of a rush, pushed forward every
	/// rush_add_time seconds.
	/// </summary>
	private float rush_one_time;
	/// <summary>
	/// rotation_time is when the turn ends and rotation_start_time is when the slerp toward the
	/// target may begin.
	/// </summary>
	private float rotation_time;
	private float rotation_start_time;


	//move
	public int walk_state;

	//tail
	public bool tail_hit_flag;

	//animation
	private PandaAniaton animator;

	//head_attack
	public GameObject headObject;

	//left_tear
	public GameObject left_hand_object;

	//right_tear
	public GameObject right_hand_object;

	// other value
	private float angle;
	private float left_angle;
	/// <summary>
	/// 0 when hp is at least 70% of max, 1 from 35% up to 70%, 2 below 35%. It is recomputed at the
	/// end of each Update and steers target selection and idle choices.
	/// </summary>
	private int feel_state;
	/// <summary>
	/// Counts actions started by Search. When it reaches others_max with nobody in range,
	/// othersDoing plays menace or stomach and resets it.
	/// </summary>
	public int others_count;
	private float hp_data;

	//controllers
	public RuntimeAnimatorController base_controller;
	public RuntimeAnimatorController connected_controller;

	//base_animator
	private bool connected_flag;

	/// <summary>
	/// connected_flag, set in Start, is true only on the peer that runs the state machine.
	/// </summary>
	private Animator animators;

	/// <summary>
	/// Motion code shared over the network: 0 search, 1 rotation, 2 tear, 3 standard, 4
	/// wait-attack, 5 rush, 6 tail, 7 small flinch, 8 big flinch, 9 move, 10 menace, 11 knife, 12
	/// stomach.
	/// </summary>
	public int net_type;

	private GameData gamedata;


	/// <summary>
	/// On the driving peer this is Time.time each frame. Elsewhere it is the driving peer's value
	/// received by RPC, so both sides compare the same clock.
	/// </summary>
	protected float Motion_Timer;

	public float tear_dis = 2.5f;
	public float run_spd = 12f;
	/// <summary>
	/// Starts at 1.08 but is replaced by an absolute time in selectTear before Tear runs.
	/// </summary>
	private float tear_one_time = 1.08f;
	private float tear_add_time = 1.08f;
	private float rush_start_add_time = 0.38f;
	private float rush_add_time = 0.45f;
	private float rush_end_add_time = 0.35f;
	public float rush_time = 5f;
	private float knife_add_time = 5.05f;
	public float knife_max_dis = 13f;
	public float knife_min_dis = 9.5f;
	private float rotation_add_time = 1.5f;
	private float rotation_add_right_start_time = 0.417f;
	private float rotation_add_left_time = 1.45f;
	private float rotation_add_left_start_time = 0.06f;
	private float standard_add_time = 1.3f;
	private float stomach_add_time = 6.06f;
	private float walk_start_add_time = 0.38f;
	private float walk_add_time = 1.45f;
	private float walk_end_add_time = 0.2f;
	public float walk_spd = 3f;
	private float tail_add_time = 1.08f;
	public bool tail_enable_flag = true;
	private float flinch_s_add_time = 1f;
	private float flinch_h_add_time = 5.18f;
	private float menace_add_time = 6.41f;
	public int others_max = 3;
	public int type = -100;
	private int N_net_type;

	//gunner
	private int Target_E_Number;
	/// <summary>
	/// Target_E_Number is the chosen player's entry_nubmer, sent to other peers so
	/// ConnectedSelectTarget can find the same player object. tailePoint holds every object tagged
	/// TailePoint and is used for the knife attack flags.
	/// </summary>
	public GameObject[] tailePoint;
	/// <summary>
	/// Random counters that, at feel_state 1 or 2, switch SelectTarget to setShotPlayer once one
	/// exceeds its max (3 at feel 2, 5 at feel 1).
	/// </summary>
	private int gunner_count;
	private int gunner_count_max_b_s = 3;
	private int look_count;
	private int look_count_max_b_s = 3;
	private int gunner_count_max_s = 5;
	private int look_count_max_s = 5;
	/// <summary>
	/// While true, the counters stop growing until Time.time passes special_target_time, then both
	/// reset.
	/// </summary>
	private bool look_change;
	public float special_target_add_time = 1f;
	private float special_target_time;

	public GameObject taile_base;

	public UseAudio menaceAudio;
	public UseAudio deadAudio;
	public UseAudio frinchAudio;
	public UseAudio nockdownAudio;
	public UseAudio terrswingAudio;
	//entry
	private float target_dis;

	/// <summary>
	/// init runs first so hand, head and tail flags are off before the animators are set up.
	/// </summary>
	void Start ()
	{
		init ();

		animator = gameObject.GetComponent <PandaAniaton>();

		gamedata = GameObject.FindWithTag("GameData").GetComponent<GameData>();
		
        // Motion_Timer is still 0 here, so the first standard pose lasts until Time.time reaches
        // 1.3 s.
        next_state_time = Motion_Timer + standard_add_time;

		// Both the Animator on this object and the one held by PandaAniaton get the same
		// controller. The base controller goes with driving the logic and the connected one with
		// replaying it.
		if(gamedata.connected_type == 0) {
			animators = gameObject.GetComponent<Animator>();
			animators.runtimeAnimatorController = base_controller;
			animator.animator.runtimeAnimatorController = base_controller;

			connected_flag = true;
		}else{
			animators = gameObject.GetComponent<Animator>();
			animators.runtimeAnimatorController = connected_controller;
			animator.animator.runtimeAnimatorController = connected_controller;
			connected_flag = false;
		}

		// All TailePoint objects in the scene start with their attack flag off and are switched
		// together by Knife and desableTail.
		tailePoint = GameObject.FindGameObjectsWithTag("TailePoint");
		for (int i = 0; i < tailePoint.Length; i++) {
			tailePoint[i].SendMessage("AttackFlag",false);
		}
		taile_base.SendMessage ("setFlag",false);

		net_type = 3;
	}

	void Update ()
	{

		// At zero hp neither side runs motions; only the dead animation is requested each frame.
		if (enemy_status.hp > 0f) {
			playerSet ();

			if(connected_flag){
				Motion_Timer = Time.time;

				// These four RPCs run before the switch, so peers receive the state as it stood at
				// the end of the previous frame.
				networkView.RPC ("SendMotionTime",RPCMode.Others,Motion_Timer);
				networkView.RPC ("SendNextTime",RPCMode.Others,next_state_time);
				networkView.RPC("SendMotionControlID",RPCMode.Others,net_type);
                networkView.RPC("SendTargetNumber", RPCMode.Others,Target_E_Number);
				// WAIT and ENTRY have no case, so in those states nothing runs except
				// CheckPosition.
				switch(state){
				case Move_Type.SEARCH:
					Search ();
					break;
				case Move_Type.ROTATAION:
					rotaion();
					break;
				case Move_Type.TEAR:
					Tear ();
					break;
				case Move_Type.STANDARD:
					standard ();
					break;
				case Move_Type.WAIT_ATTACK:
					waitAttack ();
					break;
				case Move_Type.RUSH:
					Rush ();
					break;
				case Move_Type.TAIL:
					Tall ();
					break;
				case Move_Type.FLINCH:
					flinch_s ();
					break;
				case Move_Type.BIG_FLINCH:
					flinch_b ();
					break;
				case Move_Type.MOVE:
					Move ();
					break;
				case Move_Type.MENACE:
					menace();
					break;
				case Move_Type.KNIFE:
					Knife ();
					break;
				case Move_Type.STOMACH:
					stomach ();
					break;
				}
				CheckPosition();

			}else{
				// Non-driving peers switch on the received net_type, not on state. Code 0 does
				// nothing and codes 3 and 4 both replay the standard pose.
				ConnectdUpdate();
			}
		} else {
			//wait animation
			animator.dead ();
		}

		// Example: hp 50 of max 100 gives 0.5, which falls in the middle band, so feel_state is 1.
		hp_data = (enemy_status.hp / enemy_status.max_hp);

		if (hp_data >= 0.7f) {
			feel_state = 0;
		} else if (hp_data >= 0.35f && hp_data < 0.7f) {
			feel_state = 1;
		} else {
			feel_state = 2;
		}
	}
	/// <summary>
	/// Replays one motion per frame from net_type. The Connected_ methods set net_type to 0 or 3
	/// when a motion ends, and the next SendMotionControlID from the driving peer overwrites that
	/// value.
	/// </summary>
	void  ConnectdUpdate (){
		
		switch(net_type){
		case 0:
			break;
		case 1:
			Connected_rotaion ();
			break;
		case 2:
			Connected_Tear ();
			break;
		case 3:
			Connected_standard ();
			break;
		case 4:
			Connected_standard ();
			break;
		case 5:
			Connected_Rush ();
			break;
		case 6:
			Connected_Tall ();
			break;
		case 7:
			Connected_flinch_s ();
			break;
		case 8:
			Connected_flinch_b ();
			break;
		case 9:
			Connected_Move ();
			break;
		case 10:
			Connected_menace ();
			break;
		case 11:
			Connected_Knife ();
			break;
		case 12:
			Connected_stomach();
			break;

		}
	}

	/// <summary>
	/// When the pose time is up: at feel 0 it waits 2.6 s in WAIT_ATTACK, at feel 1 it waits 1.3 s,
	/// and at feel 2 it goes straight to SEARCH without resetting the timer.
	/// </summary>
	void standard ()
	{
		net_type = 3;
		if (Motion_Timer >= next_state_time) {
			state = Move_Type.WAIT_ATTACK;
			if (feel_state == 0) {
				next_state_time = Motion_Timer + standard_add_time * 2;
			} else if (feel_state == 1) {
				next_state_time = Motion_Timer + standard_add_time;
			} else {
				state = Move_Type.SEARCH;
			}
		}
	}

	void waitAttack ()
	{
		net_type = 4;
		if (Motion_Timer > next_state_time) {
			state = Move_Type.SEARCH;
		}
	}

	/// <summary>
	/// Walk sub-states are sent so peers replay the same phase. Phase 0 waits for the turn plus
	/// walk_start_add_time that Search set.
	/// </summary>
	void Move ()
	{
		//walk_state 0=walk start 1=walk-now 2=walk end
		net_type = 9;
		networkView.RPC("SendWalkType",RPCMode.Others,walk_state);

		if (walk_state == 0) {
			if (Motion_Timer > next_state_time) {
				next_state_time = Motion_Timer + walk_add_time;
				walk_state = 1;
				animator.walk ();
			}
		} else if (walk_state == 1) {

			// The walk moves forward at walk_spd units per second along the facing set by the
			// preceding turn.
			gameObject.transform.Translate (Vector3.forward * walk_spd * Time.deltaTime);
			SelectTarget ();
			// SelectTarget overwrites the walk goal from SelectMovePoint. The walk ends only when
			// a player lies in front within move_dis; otherwise it is extended by walk_add_time
			// each time the timer expires.
			if (targets != null) {

				if (Motion_Timer > next_state_time) {
					walk_state = 2;
					next_state_time = Motion_Timer + walk_end_add_time;
					animator.walkEnd ();

				}
			} else {
				if (Motion_Timer > next_state_time) {
					next_state_time = Motion_Timer + walk_add_time;
				}
			}
		} else if (walk_state == 2) {
			if (Motion_Timer > next_state_time) {
				state = Move_Type.STANDARD;
				animator.stand ();
				next_state_time = Motion_Timer + standard_add_time;
			}
		}
	}

	void Tear ()
	{
		net_type = 2;
		// Ends the tear after the 4.74 or 5.82 s window set by selectTear, which includes the
		// turn, and turns both hand hit volumes off.
		if (Motion_Timer > next_state_time) {
			state = Move_Type.STANDARD;
			next_state_time = Motion_Timer + standard_add_time;
			animator.stand ();
			lessTear ();

		}
		// Every tear_add_time seconds the body snaps to face the target. Only yaw is kept so it
		// stays upright.
		if (Motion_Timer > tear_one_time) {
			gameObject.transform.LookAt (targets.transform.position);
			transform.eulerAngles = new Vector3 (0f, transform.eulerAngles.y, 0f);
			tear_one_time = Motion_Timer + tear_add_time;
		}
	}

	/// <summary>
	/// An argFlag of 1 enables the hand collider and attack flag; any other value disables both.
	/// rightTear works the same way for the other hand.
	/// </summary>
	void leftTear (int argFlag)
	{
		if (argFlag == 1) {
			left_hand_object.collider.enabled = true;
			left_hand_object.SendMessage ("AttackFlag", true);
		} else {
			left_hand_object.collider.enabled = false;
			left_hand_object.SendMessage ("AttackFlag", false);
		}
	}

	void rightTear (int argFlag)
	{
		if (argFlag == 1) {
			right_hand_object.collider.enabled = true;
			right_hand_object.SendMessage ("AttackFlag", true);
		} else {
			right_hand_object.collider.enabled = false;
			right_hand_object.SendMessage ("AttackFlag", false);
		}
	}

	/// <summary>
	/// Turns off both hand colliders and attack flags together, used when a tear ends.
	/// </summary>
	void lessTear ()
	{
		right_hand_object.collider.enabled = false;
		right_hand_object.SendMessage ("AttackFlag", false);
		left_hand_object.collider.enabled = false;
		left_hand_object.SendMessage ("AttackFlag", false);
	}

	/// <summary>
	/// Sub-states: 0 wind-up with the head hit flag on, 1 charging, 2 recovery, 3 requested by
	/// getHeadDamge to cut the charge short.
	/// </summary>
	void Rush ()
	{
		//rush_state 0=rush-prepare 1=rush 2=rush-end

		net_type = 5;
		networkView.RPC("SendRushType",RPCMode.Others,rush_state);
		if (rush_state == 0) {
			headObject.SendMessage ("setFlag", true);
			if (Motion_Timer > next_state_time) {
				next_state_time = Motion_Timer + rush_time;
				rush_one_time = Motion_Timer + rush_add_time;
				rush_state = 1;
				animator.rush ();
			}
		} else if (rush_state == 1) {
			// The charge moves forward at run_spd (12 units per second).
			gameObject.transform.Translate (Vector3.forward * run_spd * Time.deltaTime);
			// The end of the charge is checked only every 0.45 s. Example: starting at t=10 with
			// rush_time 5, the first check past 15 is at about 15.4, which then enters recovery.
			if (Motion_Timer > rush_one_time) {
				if (Motion_Timer > next_state_time) {
					rush_state = 2;
					next_state_time = Motion_Timer + rush_end_add_time;
					animator.rushEnd ();
				} else {
					rush_one_time = Motion_Timer + rush_add_time;
				}
			}
		} else if (rush_state == 2) {
			if (Motion_Timer > next_state_time) {
				headObject.SendMessage ("setFlag", false);
				state = Move_Type.STANDARD;
				animator.stand ();
				next_state_time = Motion_Timer + standard_add_time;
			}
		} else if (rush_state == 3) {
			// A head hit skips the rest of the charge and starts the 0.35 s recovery, clearing the
			// head flag.
			headObject.SendMessage ("setFlag", false);

			rush_state = 2;
			next_state_time = Motion_Timer + rush_end_add_time;
			animator.rushEnd ();
		}
	}

	void Tall ()
	{
		net_type = 6;
		Debug.Log ("Talie");
		// If the tail swing did not land (getTailDamage never set tail_hit_flag), it chains
		// straight into a tear at the same target. Otherwise it returns to standard. Either way
		// the tail hit volume goes off.
		if (Motion_Timer > next_state_time) {
			if (!tail_hit_flag) {
				selectTear ();
			} else {
				state = Move_Type.STANDARD;
				next_state_time = Motion_Timer + standard_add_time;
			}
			taile_base.collider.enabled = false;
			taile_base.SendMessage ("setFlag", false);
		} else {
			// The rotation is built from self minus target, so the body turns away from the target
			// with the tail toward it, 10% closer per frame.
			Quaternion rot = Quaternion.LookRotation (gameObject.transform.position - targets.transform.position);
			transform.rotation = Quaternion.Slerp (gameObject.transform.rotation, rot, 0.1f);
			transform.eulerAngles = new Vector3 (0f, transform.eulerAngles.y, 0f);
		
		}
	}

	/// <summary>
	/// The knife motion lasts 5.05 s, then desableTail clears the attack flags that Search set on
	/// every TailePoint.
	/// </summary>
	void Knife ()
	{
		net_type = 11;
		if (Motion_Timer > next_state_time) {
			state = Move_Type.STANDARD;
			next_state_time = Motion_Timer + standard_add_time;
			animator.stand ();
			desableTail ();
		}
	}

	/// <summary>
	/// After 6.06 s it returns to standard, calls oneInstantiate and spawns teleporte_object at its
	/// own pose. menace below is the same except that it spawns no teleporte_object.
	/// </summary>
	void stomach ()
	{
		net_type = 12;
		if (Motion_Timer > next_state_time) {
			state = Move_Type.STANDARD;
			next_state_time = Motion_Timer + standard_add_time;
			animator.stand ();
			oneInstantiate ();
			Instantiate (teleporte_object, gameObject.transform.position,gameObject.transform.rotation);
		}
	}

	void menace ()
	{
		net_type = 10;
		if (Motion_Timer > next_state_time) {
			state = Move_Type.STANDARD;
			next_state_time = Motion_Timer + standard_add_time;
			animator.stand ();
			oneInstantiate ();
		}
	}

	/// <summary>
	/// If the animator already shows flinch_s while the timer runs, it asks PandaAniaton to stand.
	/// After the timer it sends pileInit to its own object. flinch_b follows the same pattern.
	/// </summary>
	void flinch_s ()
	{
		net_type = 7;
		if (Motion_Timer > next_state_time) {
			state = Move_Type.STANDARD;
			next_state_time = Motion_Timer + standard_add_time;
			animator.stand ();
			gameObject.SendMessage ("pileInit");
		} else if (animator.animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.flinch_s")) {
			animator.Connected_stand ();
		}
	}

	void flinch_b ()
	{
		net_type = 8;
		if (Motion_Timer > next_state_time) {
			state = Move_Type.STANDARD;
			next_state_time = Motion_Timer + standard_add_time;
			animator.stand ();
			gameObject.SendMessage ("pileInit");
		} else if (animator.animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.flinch_b")) {
			animator.stand ();
		}
	}

	/// <summary>
	/// Enables the tail collider and its flag. desableTail below clears the TailePoint flags used
	/// by the knife, not this collider.
	/// </summary>
	void enableTail ()
	{
		taile_base.collider.enabled = true;
		taile_base.SendMessage ("setFlag", true);
	}

	void desableTail ()
	{
		foreach (GameObject go in tailePoint) { 
			go.SendMessage ("AttackFlag", false);               
		}
	}

	/// <summary>
	/// When the turn time passes, it enters after_state and starts that motion's animation and hit
	/// flags. Before that, it slerps toward the target once rotation_start_time is reached.
	/// </summary>
	void rotaion ()
	{
		//type=1

		net_type = 1;
		if (Motion_Timer > rotation_time) {
			state = after_state;
			// For TEAR only the attack flags are set here. The hand colliders are enabled through
			// leftTear and rightTear.
			if (after_state == Move_Type.TEAR) {
				animator.tear ();
				left_hand_object.SendMessage ("AttackFlag", true);
				right_hand_object.SendMessage ("AttackFlag", true);

			} else if (after_state == Move_Type.RUSH) {
				animator.rushStart ();
			} else if (after_state == Move_Type.MOVE) {
				animator.walkStart ();
			} else if (after_state == Move_Type.TAIL) {
				taile_base.collider.enabled = true;
				taile_base.SendMessage ("setFlag", true);
				animator.tail ();
			}
		} else if (rotation_start_time < Motion_Timer) {
			target_Rotaion ();
		}
	}

	/// <summary>
	/// Faces the target, unlike the tail swing, turning 10% of the remaining angle per frame and
	/// keeping yaw only.
	/// </summary>
	void target_Rotaion ()
	{
		Quaternion rot = Quaternion.LookRotation (targets.transform.position - gameObject.transform.position);
		transform.rotation = Quaternion.Slerp (gameObject.transform.rotation, rot, 0.1f);
		transform.eulerAngles = new Vector3 (0f, transform.eulerAngles.y, 0f);
	}

	/// <summary>
	/// Hides the base init but calls it first. It then clears the head, tail and hand hit state and
	/// sets tail_enable_flag false until standardSelect finds a player behind.
	/// </summary>
	void init ()
	{
		base.init ();
		headObject.SendMessage ("setFlag", false);
		taile_base.collider.enabled = false;
		taile_base.SendMessage ("setFlag", false);
		rightTear (0);
		leftTear (0);
		disableTail ();
	}

	/// <summary>
	/// Idle behaviour when no one is in reach. A healthy boss (feel 0) plays stomach and others
	/// play menace.
	/// </summary>
	void othersDoing ()
	{
		if (feel_state == 0) {
			state = Move_Type.STOMACH;
			animator.stomach ();
			next_state_time = Motion_Timer + stomach_add_time;
		} else {
			state = Move_Type.MENACE;
			animator.menace ();
			next_state_time = Motion_Timer + menace_add_time;
		}
		others_count = 0;
		// Random.Range with integers excludes the upper bound, so the next limit is 3, 4, 5 or 6
		// actions.
		others_max = Random.Range (3, 7);
	}

	/// <summary>
	/// Runs for one frame when called by Update. It chooses the next motion from SelectTarget's
	/// results, front target (targets) and rear target (back_target), and sets the timers for it.
	/// </summary>
	void Search ()
	{

		net_type = 0;

		SelectTarget ();
		// Nobody is in front within move_dis and nobody is behind within 50, so it either walks
		// toward a random player or plays an idle.
		if (targets == null && back_target == null) {
			if (others_count < others_max) {
				walk_state = 0;
				after_state = Move_Type.MOVE;
				state = Move_Type.ROTATAION;
				// With no players at all SelectMovePoint leaves targets null, so the else branch
				// plays an idle.
				SelectMovePoint ();
				if (targets != null) {
					// The angle between the target-to-self vector and the right axis decides the
					// turn side: above 90 degrees means the target is on the right. The right turn
					// takes 1.5 s and starts moving after 0.417 s; the left turn takes 1.45 s and
					// starts after 0.06 s.
					angle = Vector3.Angle (gameObject.transform.position - targets.transform.position, gameObject.transform.right);
					if (angle > 90f) {
						animator.rotation (1f);
						rotation_time = Motion_Timer + rotation_add_time;
						rotation_start_time = Motion_Timer + rotation_add_right_start_time;
						next_state_time = walk_start_add_time + rotation_time;
					} else {
						animator.rotation (-1f);
						rotation_time = Motion_Timer + rotation_add_left_time;
						rotation_start_time = Motion_Timer + rotation_add_left_start_time;
						next_state_time = walk_start_add_time + rotation_time;
					}

					others_count++;
				}else{
					othersDoing();
				}
			} else {
				othersDoing();

			}
		} else if (targets == null && back_target != null) { //entry
            // Only a rear player is in range. It swings the tail if tail_enable_flag is set.
            // Otherwise state stays SEARCH and the choice is repeated next frame.
            Player entryback = back_target.GetComponent<Player>();
            Target_E_Number = entryback.entry_nubmer;
            target_dis = Vector3.Distance(gameObject.transform.position, back_target.transform.position);
            Debug.Log("target_dis" + target_dis);
            if (tail_enable_flag && back_target != null)
            {
                after_state = Move_Type.TAIL;
                state = Move_Type.TAIL;

                // The rear player becomes targets so Tall can aim the tail and a follow-up tear
                // has a target.
                targets = back_target;
                tail_hit_flag = false;
                next_state_time = Motion_Timer + tail_add_time;
                others_count++;


                taile_base.collider.enabled = true;
                taile_base.SendMessage("setFlag", true);
                animator.tail();
            }
		} else {
            // A player is in front. Closer than 2.5 means tear. Between 9.5 and 13 with
            // tail_enable_flag set means knife. Otherwise it swings the tail at a rear player if
            // there is one, and else turns and charges.
            Player entrytarget = targets.GetComponent<Player>();
            Target_E_Number = entrytarget.entry_nubmer;
            target_dis = Vector3.Distance(gameObject.transform.position, targets.transform.position);
            Debug.Log("target_dis" + target_dis);
            if (target_dis < tear_dis)
            {
                selectTear();
                others_count++;
                return;
            }
            else if ((tail_enable_flag && knife_min_dis < target_dis && target_dis < knife_max_dis))
            {
                // The knife sets attack flags on every TailePoint object and holds the motion for
                // 5.05 s.
                state = Move_Type.KNIFE;
                foreach (GameObject go in tailePoint)
                {
                    go.SendMessage("AttackFlag", true);
                }
                animator.knife();
                others_count++;
                next_state_time = Motion_Timer + knife_add_time;

            }
            else
            {
                if (tail_enable_flag && back_target != null)
                {
                    after_state = Move_Type.TAIL;
                    state = Move_Type.TAIL;

                    targets = back_target;
                    tail_hit_flag = false;
                    next_state_time = Motion_Timer + tail_add_time;
                    others_count++;


                    taile_base.collider.enabled = true;
                    taile_base.SendMessage("setFlag", true);
                    animator.tail();
                    return;
                }
                after_state = Move_Type.RUSH;
                state = Move_Type.ROTATAION;

                // Same turn-side rule as the walk branch. The wind-up ends rush_start_add_time
                // (0.38 s) after the turn, when Rush starts the charge.
                angle = Vector3.Angle(gameObject.transform.position - targets.transform.position, gameObject.transform.right);

                if (angle > 90f)
                {
                    animator.rotation(1f);
                    rotation_time = Motion_Timer + rotation_add_time;
                    rotation_start_time = Motion_Timer + rotation_add_right_start_time;
                    next_state_time = rush_start_add_time + rotation_time;

                }
                else
                {
                    animator.rotation(-1f);
                    rotation_time = Motion_Timer + rotation_add_left_time;
                    rotation_start_time = Motion_Timer + rotation_add_left_start_time;
                    next_state_time = rush_start_add_time + rotation_time;

                }
                // rush_state is reset so Rush begins at the wind-up. It is also sent to peers each
                // frame during the rush.
                rush_state = 0;
                others_count++;
                return;
            }
		}
	}

	/// <summary>
	/// Clears both targets, then gives setHeat the first chance to choose one. Only if targets is
	/// still null are players split by facing into front and rear candidates.
	/// </summary>
	void standardSelect ()
	{
		float front_dis = move_dis;
		float back_dis = 50f;

		targets = null;
		back_target = null;
		setHeat ();
		if (targets == null) {
			for(int i = 0;i<player.Length;i++){
				// A player makes an angle of at least 90 degrees between the player-to-self vector
				// and forward only when it is in front. Example: with move_dis 5, players 4 and 2
				// units ahead leave the 2-unit one as targets; a player 3 units ahead but 6 units
				// away would be ignored.
				angle = Vector3.Angle (gameObject.transform.position - player [i].transform.position, gameObject.transform.forward);
				if (angle >= 90f) {
					if (front_dis > Vector3.Distance (gameObject.transform.position, player [i].transform.position)) {
						front_dis = Vector3.Distance (gameObject.transform.position, player [i].transform.position);			
						targets = player [i];
					}
				} else {
					if (back_dis > Vector3.Distance (gameObject.transform.position, player [i].transform.position)) {
						back_dis = Vector3.Distance (gameObject.transform.position, player [i].transform.position);
						back_target = player [i];
						// Finding any rear player within 50 units sets tail_enable_flag. It stays
						// set until disableTail or init clears it, and it gates both the tail
						// swing and the knife.
						tail_enable_flag = true;
					}
				}
			
			}	
		}

    }

	/// <summary>
	/// At feel 0 it always uses the plain selection. At feel 1 and 2, each call adds to one of two
	/// random counters, and once one passes its limit setShotPlayer is consulted instead.
	/// </summary>
	void SelectTarget ()
	{
		back_target = null;
		if (feel_state == 0) {
			standardSelect ();
		} else if (feel_state == 1) {
			// Each counted call also pushes special_target_time 1 s ahead. This uses Time.time,
			// not Motion_Timer.
			if (!look_change) {
				int counter_pick = Random.Range (0, 2);
				if (counter_pick == 0) {
					gunner_count++;
				} else {
					look_count++;
				}
				special_target_time = Time.time + special_target_add_time;
			} else {
				if (Time.time > special_target_time) {
					gunner_count = 0;
					look_count = 0;
					look_change = false;
				}
			}
			// standardSelect runs here only when setShotPlayer returns true; otherwise targets is
			// not reset by this method. look_change then pauses counting until the 1 s window
			// lapses.
			if (gunner_count_max_s < gunner_count) {
				if (setShotPlayer ()) {
					standardSelect ();
				}
				look_change = true;
			} else if (look_count_max_s < look_count) {

				if (setShotPlayer ()) {
					standardSelect ();
				}
				look_change = true;
			} else {
				standardSelect ();
			}
		} else {
			if (!look_change) {
				int counter_pick = Random.Range (0, 2);
				if (counter_pick == 0) {
					gunner_count++;
				} else {
					look_count++;
				}
				special_target_time = Time.time + special_target_add_time;
			} else {
				if (Time.time > special_target_time) {
					gunner_count = 0;
					look_count = 0;
					look_change = false;
				}
			}
			// The same logic as feel 1 with lower limits of 3, so the boss switches to
			// setShotPlayer sooner when badly hurt.
			if (gunner_count_max_b_s < gunner_count) {
				if (setShotPlayer ()) {
					standardSelect ();
				}
				look_change = true;
			} else if (look_count_max_b_s < look_count) {
				if (setShotPlayer ()) {
					standardSelect ();
				}
				look_change = true;
			} else {
				standardSelect ();
			}
		}
	}

	/// <summary>
	/// Picks a random player as the walk goal. With more than three players only the first four
	/// indexes can be chosen, and with none targets is left as it was.
	/// </summary>
	void SelectMovePoint ()
	{		
		
		if(player.Length == 1){
			targets = player [0];
		}else if(player.Length == 2){
			int move = Random.Range (0, 2);
			targets = player [move];
		}else if(player.Length == 3){
			int move = Random.Range (0, 3);
			targets = player [move];
		}else if(player.Length != 0){
			int move = Random.Range (0, 4);
			targets = player [move];
		}
	}

	/// <summary>
	/// Starts a turn that ends in a tear at the current targets, which must be set. Example: above
	/// 40% hp the whole window is 1.08*3 + 1.5 = 4.74 s; below it is 1.08*4 + 1.5 = 5.82 s.
	/// </summary>
	void selectTear ()
	{
		after_state = Move_Type.TEAR;
		state = Move_Type.ROTATAION;

		if (enemy_status.hp / enemy_status.max_hp < 0.4f) {
			next_state_time = Motion_Timer + tear_add_time * 4f + rotation_add_time;
		} else {
			next_state_time = Motion_Timer + tear_add_time * 3f + rotation_add_time;
		}
		// The first re-facing during the tear happens one tear_add_time after the 1.5 s turn.
		tear_one_time = Motion_Timer + tear_add_time + rotation_add_time;
		angle = Vector3.Angle (gameObject.transform.position - targets.transform.position, gameObject.transform.right);

		if (angle > 90f) {
			animator.rotation (1f);
			Debug.Log ("migi" + angle);
			rotation_time = Motion_Timer + rotation_add_time;
			rotation_start_time = Motion_Timer + rotation_add_right_start_time;
		} else {
			animator.rotation (-1f);
			Debug.Log ("hidari" + angle);
			rotation_time = Motion_Timer + rotation_add_left_time;
			rotation_start_time = Motion_Timer + rotation_add_left_start_time;
		}
	}

	/// <summary>
	/// Starts a 1 s small flinch and its animation, overriding whatever motion was running.
	/// setBigFlinch does the same for 5.18 s.
	/// </summary>
	void setFlinch ()
	{
		state = Move_Type.FLINCH;
		
		next_state_time = Motion_Timer + flinch_s_add_time;

		animator.Flinch ();
	}

	void setBigFlinch ()
	{
		state = Move_Type.BIG_FLINCH;
		next_state_time = Motion_Timer + flinch_h_add_time;

		animator.Flinch_Big ();
	}

	/// <summary>
	/// Interrupts a charge. Rush acts on it only while in the rush state, where sub-state 3 is
	/// handled.
	/// </summary>
	void getHeadDamge ()
	{
		rush_state = 3;
	}

	/// <summary>
	/// Marks a landed tail swing so Tall returns to standard instead of following up with a tear.
	/// </summary>
	void getTailDamage ()
	{
		tail_hit_flag = true;	
	}

	void disableTail ()
	{
		tail_enable_flag = false;
	} 

	/// <summary>
	/// Runs after each driving frame. When a target exists and is more than 92 or less than 21
	/// units away, it calls oneInstantiate and zeroes target_dis. With no target the distance is 0
	/// and nothing happens.
	/// </summary>
	protected void CheckPosition ()
	{
		Debug.Log ("target_dis" + target_dis);

        if (targets != null) {
            target_dis = Vector3.Distance(gameObject.transform.position, targets.transform.position);
        } else {
            target_dis = 0f;
        }

        if (target_dis > 0f)
        {
            if (target_dis > 92f || target_dis < 21)
            {
                oneInstantiate();
                target_dis = 0f;
            }
        }
	}

	/// <summary>
	/// On replaying peers, next_state_time comes from the driving peer every frame, so local
	/// assignments here only hold until the next SendNextTime.
	/// </summary>
	void Connected_standard ()
	{
		// The animator state is checked by name on layer 0 so the trigger fires only when the pose
		// is not already playing; otherwise Connected_init is called.
		if (Motion_Timer >= next_state_time) {
			net_type = 3;
			next_state_time = Motion_Timer + standard_add_time;

		} else if (!animator.animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.STANDARDNEW")) {
				animator.Connected_stand ();
		} else {
			animator.Connected_init();
		}
	}

	/// <summary>
	/// Follows the walk phase received through SendWalkType and moves the body locally at walk_spd,
	/// so the position is simulated on each peer rather than sent.
	/// </summary>
	void Connected_Move ()
	{
		//walk_state 0=walk_start 1=walk 2=walk_end
		if (walk_state == 0) {
			if (Motion_Timer > next_state_time) {
				next_state_time = Motion_Timer + walk_add_time;
				walk_state = 1;
				animator.Connected_walk ();
			} else {
				AnimatorStateInfo states = animator.animator.GetCurrentAnimatorStateInfo (0);
				if (!states.IsName ("Base Layer.WALK_START")) {
					animator.Connected_walkStart ();
				} else {
					animator.Connected_init();
				}
			}
		} else if (walk_state == 1) {
			gameObject.transform.Translate (Vector3.forward * walk_spd * Time.deltaTime);

			// Resolves targets from the received entry number instead of choosing one, which keeps
			// the walk ending in step with the driving peer.
			ConnectedSelectTarget ();
			if (targets != null) {
				if (Motion_Timer > next_state_time) {
					walk_state = 2;
					next_state_time = Motion_Timer + walk_end_add_time;
					animator.walkEnd ();
				} else {
					AnimatorStateInfo states = animator.animator.GetCurrentAnimatorStateInfo (0);
					if (!states.IsName ("Base Layer.WALKNEW")) {
						animator.Connected_walk ();
						Debug.Log("walk_connect");
					}else{
						animator.Connected_init();
						Debug.Log("walk_init");
					}
				}
			} else {
				if (Motion_Timer > next_state_time) {
					next_state_time = Motion_Timer + walk_add_time;
					animator.Connected_walk ();
				} else {
					AnimatorStateInfo states = animator.animator.GetCurrentAnimatorStateInfo (0);
					if (!states.IsName ("Base Layer.WALKNEW")) {
						animator.Connected_walk ();
						Debug.Log("walk_connect");
					}else{
						animator.Connected_init();
						Debug.Log("walk_init");
					}
				}
			}
		} else if (walk_state == 2) {
			if (Motion_Timer > next_state_time) {
				net_type = 0;
				next_state_time = Motion_Timer + standard_add_time;
			} else if (!animator.animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.WALK_END")) {
				animator.Connected_walkEnd ();
			} else {
				animator.Connected_init();
			}
		}
	}

	/// <summary>
	/// Mirrors Tear with a null guard on targets, since ConnectedSelectTarget leaves it unchanged
	/// when no player matches the entry number.
	/// </summary>
	void Connected_Tear ()
	{
		ConnectedSelectTarget ();
		if (Motion_Timer > next_state_time) {
			next_state_time = Motion_Timer + standard_add_time;
			lessTear ();
		} else if (!animator.animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Tearold")) {
			animator.Connected_tear ();
		} else {
			animator.Connected_init();
		}
		if (Motion_Timer > tear_one_time) {
			if (targets != null) {
				gameObject.transform.LookAt (targets.transform.position);
			}
			transform.eulerAngles = new Vector3 (0f, transform.eulerAngles.y, 0f);
			tear_one_time = Motion_Timer + tear_add_time;
		} 
	}

	/// <summary>
	/// Uses the rush sub-state received through SendRushType. The charge movement at run_spd is
	/// computed locally.
	/// </summary>
	void Connected_Rush ()
	{
		//rush_state 0=rush-prepare 1=rush 2=rush-end
		if (rush_state == 0) {
			headObject.SendMessage ("setFlag", true);
			if (Motion_Timer > next_state_time) {
				next_state_time = Motion_Timer + rush_time;
				rush_one_time = Motion_Timer + rush_add_time;
				rush_state = 1;
			}else{
				AnimatorStateInfo states = animator.animator.GetCurrentAnimatorStateInfo (0);
				if (!states.IsName ("Base Layer.RUSH_START")) {
					animator.Connected_rushStart ();
				}else{
					animator.Connected_init();
				}
			}

		} else if (rush_state == 1) {
			// While waiting for the next 0.45 s check, it keeps the RUSHNEW animation playing.
			gameObject.transform.Translate (Vector3.forward * run_spd * Time.deltaTime);
			if (Motion_Timer > rush_one_time) {
				if (Motion_Timer > next_state_time) {
					rush_state = 2;
					next_state_time = Motion_Timer + rush_end_add_time;
					animator.Connected_rushEnd ();
				} else {
					rush_one_time = Motion_Timer + rush_add_time;
				}
			}else{
				AnimatorStateInfo states = animator.animator.GetCurrentAnimatorStateInfo (0);
				if (!states.IsName ("Base Layer.RUSHNEW")) {
					animator.Connected_rush ();
				}else{
					animator.Connected_init();
				}
			}  
		} else if (rush_state == 2) {
			if (Motion_Timer > next_state_time) {
				headObject.SendMessage ("setFlag", false);
				next_state_time = Motion_Timer + standard_add_time;
			} else {
				AnimatorStateInfo states = animator.animator.GetCurrentAnimatorStateInfo (0);
				if (!states.IsName ("Base Layer.RUSH_END")) {
					animator.Connected_rushEnd ();
				}else{
					animator.Connected_init();
				}
			} 

		} else if (rush_state == 3) {
			// A local head hit jumps to recovery, as on the driving peer.
			headObject.SendMessage ("setFlag", false);
			rush_state = 2;
			next_state_time = Motion_Timer + rush_end_add_time;
		}
	}

	/// <summary>
	/// Mirrors Tall. When the swing ends, a miss calls the local selectTear, which only sets timers
	/// and the turn animation here because state is not used on this side. disableTail also clears
	/// tail_enable_flag.
	/// </summary>
	void Connected_Tall ()
	{
		ConnectedSelectTarget ();
		if (next_state_time < Motion_Timer) {
			if (!tail_hit_flag) {
				selectTear ();
			} else {
				net_type = 0;
				next_state_time = Motion_Timer + standard_add_time;
			}
			disableTail ();
			taile_base.collider.enabled = false;
			taile_base.SendMessage ("setFlag", false);
		} else {
			if (!animator.animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.TAIL")) {
				animator.Connected_tail ();
				// The tail hit volume is re-enabled whenever the TAIL animation has to be
				// restarted.
				enableTail ();
			}else{
				animator.Connected_init();
			} 

			if (targets != null) {
				Quaternion rot = Quaternion.LookRotation (gameObject.transform.position - targets.transform.position);
				transform.rotation = Quaternion.Slerp (gameObject.transform.rotation, rot, 0.1f);
				transform.eulerAngles = new Vector3 (0f, transform.eulerAngles.y, 0f);
			}
		}
	}

	/// <summary>
	/// Keeps the knife animation playing until the received end time, then drops to code 0.
	/// </summary>
	void Connected_Knife ()
	{
		if (Motion_Timer > next_state_time) {
			net_type = 0;
			next_state_time = Motion_Timer + standard_add_time;
		} else if (!animator.animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.knife")) {
				animator.Connected_knife ();
		} else {
			animator.Connected_init();
		}
	}

	/// <summary>
	/// Spawns teleporte_object when the received stomach time ends. Connected_menace below does the
	/// same at the end of the menace pose.
	/// </summary>
	void Connected_stomach ()
	{
		if (Motion_Timer > next_state_time) {
			net_type = 0;
			next_state_time = Motion_Timer + standard_add_time;
			Instantiate (teleporte_object, gameObject.transform.position,gameObject.transform.rotation);
		} else {
			if(!animator.animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.STOMACH")){
				animator.Connected_stomach();
			}else{
				animator.Connected_init();
			}
		}
	}

	void Connected_menace ()
	{
		if (Motion_Timer > next_state_time) {
			net_type = 0;
			next_state_time = Motion_Timer + standard_add_time;
			Instantiate (teleporte_object, gameObject.transform.position,gameObject.transform.rotation);
		} else {
			if (!animator.animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.menace")) {
				animator.Connected_menace ();
			} else { 
				animator.Connected_init ();
			}
		}
	}

	/// <summary>
	/// Keeps the small flinch animation running and sends pileInit to itself when it ends.
	/// Connected_flinch_b is identical for the big flinch.
	/// </summary>
	void Connected_flinch_s ()
	{
		if (Motion_Timer > next_state_time) {
			net_type = 0;
			next_state_time = Motion_Timer + standard_add_time;
			gameObject.SendMessage ("pileInit");
		} else {
			if(!animator.animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.flinch_s")){
				animator.Connected_Flinch_s ();
			}else{
				animator.Connected_init();
			}
		}
	}

	void Connected_flinch_b ()
	{
		if (Motion_Timer > next_state_time) {
			net_type = 0;
			next_state_time = Motion_Timer + standard_add_time;
			gameObject.SendMessage ("pileInit");
		} else {
			if(!animator.animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.flinch_b")){
				animator.Connected_Flinch_Big ();
			}else{
				animator.Connected_init();
			}
		}
	}

	/// <summary>
	/// rotation_time, rotation_start_time and angle are not received by RPC. Here they hold
	/// whatever the local selectTear last wrote, and angle defaults to 0, which picks the left
	/// turn.
	/// </summary>
	void Connected_rotaion ()
	{
		ConnectedSelectTarget ();
		//type=1
		if (Motion_Timer > rotation_time) {

		} else {
			if (rotation_start_time < Motion_Timer) {
				target_Rotaion ();
			}


			if (!animator.animator.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.RIGHT_ROTATION")) {
				// Only the RIGHT_ROTATION state name is checked, for both turn directions.
				animator.Connected_rotation (angle > 90f ? 1f : -1f);
			}else{
				animator.Connected_init();
			}
		}
	}

	/// <summary>
	/// Linear search for the player whose entry_nubmer equals the received Target_E_Number. It
	/// stops at the first match, and if there is none targets keeps its previous value.
	/// </summary>
	void ConnectedSelectTarget ()
	{
		for (int i = 0; i < player.Length; i++) {
			Player pla = player [i].GetComponent<Player> ();
			if (Target_E_Number == pla.entry_nubmer) {
				targets = player [i];
				break;
			}
		}
	}

	/// <summary>
	/// Each Use…Audio method plays one UseAudio clip through sePlay.
	/// </summary>
	void UseMenaceAudio ()
	{
		menaceAudio.sePlay ();
	}

	void UseDeadAudio ()
	{
		deadAudio.sePlay ();
	}

	void UseFrinchAudio ()
	{
		frinchAudio.sePlay ();
	}

	void UseNockDownAudio ()
	{
		nockdownAudio.sePlay ();
	}

	void UseTearSwing ()
	{
		terrswingAudio.sePlay ();
	}

	//netRPC
	[RPC]
	void SendMotionControlID(int argID){
		// These handlers run on receiving peers and store the driving peer's motion code,
		// sub-states, clock, next end time and target entry number for ConnectdUpdate.
		net_type = argID;
	}
	[RPC]
	void SendRushType (int argState)
	{
		rush_state = argState;
	}
	[RPC]
	void SendWalkType (int argState)
	{
		walk_state = argState;
	}
	[RPC]
	void SendMotionTime(float argTime){
		Motion_Timer = argTime;
	}

	[RPC]
	void SendNextTime(float argTime){
		next_state_time = argTime;
	}
    [RPC]
    void SendTargetNumber(int argNumber) {
        Target_E_Number = argNumber;
    }

	/// <summary>
	/// States of the driving peer's switch. Peers receive the separate net_type codes, not these
	/// enum values.
	/// </summary>
	public enum Move_Type
	{
		//tear_type
		TEAR,
		RUSH,
		TAIL,
		MOVE,
		KNIFE,
		SEARCH,
		WAIT,
		ROTATAION,
		STANDARD,
		WAIT_ATTACK,
		FLINCH,
		BIG_FLINCH,
		MENACE,
		STOMACH,
		ENTRY
	}
}
