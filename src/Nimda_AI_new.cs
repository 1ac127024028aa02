/*
 * Drives a networked boss enemy through a Unity Animator whose integer parameter Motion_ID and
 * bools Move_Flug and ToShock_Flug pick its states. On the host (connected_type 0), Update runs
 * HostUpdate. HostUpdate reads the current animator state, chooses the next attack or move from
 * target distance and health, and mirrors each choice to the other peers through networkView RPCs.
 * On a connected peer (connected_type 1), Update only resolves the target from the entry number
 * the host sent, and the RPC receivers at the end set the same animator parameters. Animation
 * events call the Happen and End methods to spawn effects and toggle hit objects. CheckMotion runs
 * on every peer each frame and resets Motion_ID once the animator has left STANDARD.
 */
using UnityEngine;

public class Nimda_AI_new : AI_Base {

	public enum Motion_Type{
		NON_TYPE	= -1,
		STANDARD 	= 0,
		MOVE		= 1,
		TAIL_ATTACK	= 2,
		TOLNADE		= 3,
		REFLECT		= 4,
		RUSH_ATTACK	= 5,
		SHOCK_WAVE	= 6,
		RAZER_BEAM	= 7,
		THREAT		= 8,
		NORMAL		= 9,
		FALTER		= 10,
		COLLAPSE	= 11,
		NIMDA_DEAD	= 12,
		NIMDA_ENTRY	= 13,
		WARP		= 14,
	}

	private delegate void deleUpdate();

	private Animator NimdaAnimator;
	private const float SPEED = 60.0f;

	/// <summary>
	/// Chosen once in Start from CONECT_TYPE. Update invokes it every frame before target_dis is
	/// refreshed, so the host logic works with the distance from the previous frame.
	/// </summary>
	private deleUpdate D_Update;
	private deleUpdate HP_dele;

	/// <summary>
	/// Distance to targets, recomputed in Update. The host uses these bands: above 92 or below 21
	/// warps, above 60 walks in, below 35 tail attacks, and above 35 lets the tornado countdown
	/// run.
	/// </summary>
	private float target_dis;

	public GameObject 	Tolnade_Object;
	public GameObject 	Effect_SW;
	public GameObject	Particle_Charge;
	public GameObject	Particle_Ring;
	public GameObject	Sphere_Bariar;
	public GameObject[] tail_Objects;
	public GameObject	Razer_Object;
	public GameObject	headObject;

	/// <summary>
	/// False means Standard should pick a new target on this pass; switchTarget clears it every 500
	/// Standard calls.
	/// </summary>
	private bool SerchFlug;
	/// <summary>
	/// Search strategy 0 to 3 for the next pass of setTargetPlayer, rerolled with Random.Range(0,
	/// 4) after each pick.
	/// </summary>
	private int Serch_Mode;

	public float Serch_Time = 5.0f;	//ターゲット切替時間
	private int Target_E_Number;	//ターゲットのエントリー番号
	/// <summary>
	/// Entry number last resolved into targets on a connected peer, so the player scan runs only
	/// when the host sends a different number.
	/// </summary>
	private int Last_Target_Number; 

	private int CONECT_TYPE = -1;

	/// <summary>
	/// Picks the MOVE behaviour in HostUpdate: true walks toward the target, false walks away after
	/// TurnAngle.
	/// </summary>
	private bool move_to_target = true;
	/// <summary>
	/// Set by the RushMoveTrriger event and cleared in RushEnd. While it is set, the RUSH state
	/// moves forward at Rush_Speed*SPEED, 0.6*60 = 36 units per second.
	/// </summary>
	private bool RushMove_Flug;
	/// <summary>
	/// Stops ChargeEffectHappen from spawning a second pair of charge particles until
	/// RazerBeamHappen or CheckMotion destroys them.
	/// </summary>
	private bool Reflect_Effect_Flug;

	public float Rush_Speed = 0.6f;
	public float Rush_Time_Interval = 3.5f;
	/// <summary>
	/// Counts down by 0.01 per Standard call rather than by frame time, so 3.5 means 350 Standard
	/// calls before THREAT is requested.
	/// </summary>
	private float Rush_Time = 3.5f;

	public float Reflect_Time_Interval = 1.2f;
	private float Reflect_Time = 1.2f;

	public float Tolnade_Time_Interval = 0.5f;
	/// <summary>
	/// Falls by 0.01 only on Standard calls where the target is farther than 35, so 0.5 lasts 50
	/// such calls.
	/// </summary>
	public float Tolnade_Time = 0.5f;		//竜巻発生の時間を調整するために使用

	private int Control_MotionID = -1;

	public UseAudio[] Nimda_Shout;	//0:攻撃発声音声 1:吸い込み音声 2:威嚇 3:怯み 4:崩れ落ちる

	/// <summary>
	/// Set by setFlinch and setBigFlinch so that CheckMotion leaves the FALTER or COLLAPSE id in
	/// place for one pass; CheckMotion clears it on that pass.
	/// </summary>
	private bool Frinch_Flug;
	private GameObject ringEffect;
	private GameObject chargeEffect;

	// Use this for initialization
	void Start () {
		init ();
		NimdaAnimator   = gameObject.GetComponent<Animator>();
		GameData gamedata = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ();
		// Must be read before SetUpdateDelegate, which branches on it.
		CONECT_TYPE = gamedata.connected_type;
		SetUpdateDelegate();
	}
	
	// Update is called once per frame
	void Update () {
		playerSet ();	//プレイヤーセット関数
		D_Update.Invoke ();

		if (targets != null) {
			target_dis = Vector3.Distance (gameObject.transform.position, targets.transform.position);
		}

		CheckMotion ();
	}

	void SetUpdateDelegate()
	{
		// Only 0 (host) and 1 (connected peer) assign a handler.
		switch (CONECT_TYPE) {
		case 0:
			D_Update = HostUpdate;
			break;
		case 1:
			D_Update = ConectUpdate;
			break;
		}
	}

	//ホストクライアントは行動
	void ConectUpdate()
	{
		Conect_SelectTarget ();
	}

	void HostUpdate()
	{

		// At zero hp the host requests NIMDA_DEAD every frame and skips all other behaviour,
		// including CheckPosition.
		if (enemy_status.hp <= 0) {
			NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.NIMDA_DEAD);
			networkView.RPC ("SendMotionControlID", RPCMode.Others, (int)Motion_Type.NIMDA_DEAD);
			return;
		}



		// The layer 0 state decides which behaviour runs, and the IsName checks need the full Base
		// Layer path.
		AnimatorStateInfo st = NimdaAnimator.GetCurrentAnimatorStateInfo(0);

		if (st.IsName ("Base Layer.STANDARD")) {
			Standard ();
		}else if(st.IsName("Base Layer.MOVE")){
			// MOVE walks forward at SPEED*0.4, which is 24 units per second, in whatever direction
			// the body faces.
			gameObject.transform.Translate(new Vector3(0,0,SPEED*0.4f) * Time.deltaTime);
			// move_to_target false is the circling walk from search mode 3, heading away until farther
			// than 70. move_to_target true walks toward the target, turning every frame, until nearer
			// than 55. Setting Move_Flug lets the animator leave MOVE.
			if(! move_to_target){
				if(target_dis > 70){
					NimdaAnimator.SetBool("Move_Flug",true);
					networkView.RPC ("SendMoveFlug", RPCMode.Others, true);
				}
			}else{
				target_Rotaion ();
				if(target_dis < 55){
					NimdaAnimator.SetBool("Move_Flug",true);
					networkView.RPC ("SendMoveFlug", RPCMode.Others, true);
				}
			}
		}else if(st.IsName ("Base Layer.RUSH")){
			if(RushMove_Flug){
				gameObject.transform.Translate (new Vector3 (0, 0, Rush_Speed*SPEED) * Time.deltaTime);
			}
		}

		// Range checks are skipped during REFLECT, so a warp is never requested while the boss is
		// reflecting.
		if (!st.IsName ("Base Layer.REFLECT")) {
			CheckPosition ();
		}

	}

	void Standard(){
	
		// Move_Flug still set means a MOVE has just ended. If the target is still beyond 70,
		// NORMAL is requested. The flag is then cleared here and on the other peers, so the next
		// MOVE can run its own exit test.
		if(NimdaAnimator.GetBool ("Move_Flug")){
			if(target_dis > 70){
				NimdaAnimator.SetInteger("Motion_ID", (int)Motion_Type.NORMAL);
				networkView.RPC ("SendMotionControlID", RPCMode.Others, (int)Motion_Type.NORMAL);
			}

			NimdaAnimator.SetBool("Move_Flug",false);
			networkView.RPC ("SendMoveFlug", RPCMode.Others, false);

		}

		setTargetPlayer ();
		switchTarget ();
		// Turns toward the target only while no motion is pending, that is while Motion_ID is
		// still STANDARD (0).
		if (0 == NimdaAnimator.GetInteger ("Motion_ID")) {
			target_Rotaion ();
		}

		// AngleToTarget is false when the target lies within 45 degrees of directly behind, and
		// that ends this pass before any countdown runs.
		if (!AngleToTarget ())	return;		//視界範囲内にいるか

		//竜巻発動
		if (target_dis > 35) {
			// Attacks are tried in a fixed order: tornado, reflect, threat, move, tail. The first
			// one that fires returns, so later countdowns skip that call.
			Tolnade_Time -= 0.01f;
			if (Tolnade_Time < 0) {
				Tolnade_Time = Tolnade_Time_Interval;
				NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.TOLNADE);
				networkView.RPC ("SendMotionControlID", RPCMode.Others, (int)Motion_Type.TOLNADE);
				return;
			}
		}

		//カウンター発動
		if (enemy_status.hp < enemy_status.max_hp * 0.4f) {
			// Reflect counts down only below 40% health, for example under 400 when max_hp is
			// 1000.
			Reflect_Time -= 0.01f;
			if (Reflect_Time < 0) {
				Reflect_Time = Reflect_Time_Interval;
				NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.REFLECT);
				networkView.RPC ("SendMotionControlID", RPCMode.Others, (int)Motion_Type.REFLECT);
				return;
			}
		}

		//突進攻撃
		Rush_Time -= 0.01f;
		// Rush_Time falls on every call that reaches this point, at any distance.
		if (Rush_Time < 0) {
			Rush_Time = Rush_Time_Interval;
			NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.THREAT);
			networkView.RPC ("SendMotionControlID", RPCMode.Others, (int)Motion_Type.THREAT);
			return;
		}

		//モーション　ニンダ　ムーブ　進行
		if (target_dis > SPEED) {
			// SPEED doubles as a distance threshold here. Beyond 60 the boss walks in, and
			// move_to_target true makes HostUpdate turn it toward the target every frame.
			move_to_target = true;
			NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.MOVE);
			networkView.RPC ("SendMotionControlID", RPCMode.Others, (int)Motion_Type.MOVE);
			return;
		}

		//モーション　ニンダ　尻尾攻撃
		if (target_dis < 35) {
			// Below 35 the tail attack is requested. At 35 to 60 with no countdown expired, this
			// call requests nothing.
			NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.TAIL_ATTACK);
			networkView.RPC ("SendMotionControlID", RPCMode.Others, (int)Motion_Type.TAIL_ATTACK);
		}

	}


	//-------------------------------
	//
	//ニンダの攻撃に連携したイベント
	//
	//-------------------------------

	//竜巻
	public void TolnadeHappen(){

		// Below 40% health, four tornadoes spawn at the boss position, each yawed 89 degrees more
		// than the last: 89, 178, 267 and 356. Otherwise two spawn at mirrored x offsets with the
		// boss rotation.
		if (enemy_status.hp < enemy_status.max_hp * 0.4f) {
			float AngleTotolnade = 0.0f;

			//生成個数
			for (int i = 0; i < 4; i++) {
				GameObject spawned_tolnade = null;

				AngleTotolnade += 89.0f;

				if (Tolnade_Object != null) {
					spawned_tolnade = Instantiate (Tolnade_Object, gameObject.transform.position, Tolnade_Object.transform.rotation)as GameObject;
				}

				spawned_tolnade.transform.eulerAngles = new Vector3 (0, AngleTotolnade, 0);
			}
		} else {

			if (Tolnade_Object != null) {	
				Instantiate (Tolnade_Object, new Vector3 (gameObject.transform.position.x+80*Mathf.Cos(30), gameObject.transform.position.y, gameObject.transform.position.z+Mathf.Sin(30)), gameObject.transform.rotation);
			}

			if (Tolnade_Object != null) {	
				Instantiate (Tolnade_Object, new Vector3 (gameObject.transform.position.x+-80*Mathf.Cos(30), gameObject.transform.position.y, gameObject.transform.position.z+Mathf.Sin(30)), gameObject.transform.rotation);
			}
		}

		// Only this peer's animator is set here; no RPC is sent.
		NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.STANDARD);
	}

	//衝撃波
	public void ShockWaveHappen(){
		if (Effect_SW != null) {	
			Instantiate (Effect_SW, gameObject.transform.position, gameObject.transform.rotation);
		}
		// Clears the flag that EndFalterOrCollapse set to request this wave.
		NimdaAnimator.SetBool ("ToShock_Flug", false);
	}

	//バリア
	public void ChargeEffectHappen(){
		if (!Reflect_Effect_Flug) {
			chargeEffect = Instantiate (Particle_Charge, new Vector3(gameObject.transform.position.x,gameObject.transform.position.y+16,gameObject.transform.position.z), gameObject.transform.rotation)as GameObject;
			ringEffect = Instantiate (Particle_Ring, new Vector3(gameObject.transform.position.x,gameObject.transform.position.y+20,gameObject.transform.position.z), gameObject.transform.rotation)as GameObject;
			// The barrier is switched off again in RazerRemove, setFlinch and setBigFlinch.
			Sphere_Bariar.SendMessage ("setFlug", true);
			Reflect_Effect_Flug = true;
		}
	}

	//尻尾
	public void TailAttackHappen(){

		// Needs at least four tail objects. Index 3 is enlarged to 15x40 for the attack and
		// restored to 1.5x3 in TailAttackEnd.
		for(int i = 0; i < 4; i++){
			tail_Objects[i].SendMessage("AttackFlag",true);
		}

		tail_Objects [3].transform.localScale = new Vector3 (15, 40, 1);

		NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.STANDARD);

	}

	//尻尾
	public void TailAttackEnd(){
		
		for(int i = 0; i < 4; i++){
			tail_Objects[i].SendMessage("AttackFlag",false);
		}

		tail_Objects [3].transform.localScale = new Vector3 (1.5f, 3, 1);
		
		NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.STANDARD);

	}

	//レーザー
	public void RazerBeamHappen(){
		// Removes the particles from ChargeEffectHappen so the next charge can spawn new ones.
		Destroy (ringEffect);
		Destroy (chargeEffect);
		Reflect_Effect_Flug = false;

		// FindGameObjectWithTag returns one object with this tag. That object gets RazerAppear,
		// while Razer_Object gets the hit flag.
		GameObject Razer = GameObject.FindGameObjectWithTag ("RazerObject");
		Razer.SendMessage ("RazerAppear");
		Razer_Object.SendMessage ("AttackFlag", true);
	}

	//レーザー終了
	public void RazerBeamEnd(){
		RazerRemove ();
	}

	//突進
	public void RushHappen(){
		// The head hitbox is 1.5x15x4 during the rush and goes back to 1.5x5x1 in RushEnd.
		headObject.SendMessage ("setFlag", true);
		headObject.transform.localScale = new Vector3(1.5f,15,4);
	}

	//突進用タイミング
	public void RushMoveTrriger(){
		RushMove_Flug = true;
	}

	//突進終了
	public void RushEnd(){
		headObject.SendMessage ("setFlag", false);
		RushMove_Flug = false;
		NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.STANDARD);

		headObject.transform.localScale = new Vector3(1.5f,5,1);
	}

	//攻撃終了して直立
	public void ReturnStandard(){
		NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.STANDARD);
		networkView.RPC ("SendMotionControlID", RPCMode.Others, (int)Motion_Type.STANDARD);
	}
	
	//怯みから戻る
	public void EndFalterOrCollapse(){

		// Random.Range with int arguments excludes its upper bound, so the roll is 0, 1 or 2 and a
		// shock wave follows two times in three.
		int shock_roll = Random.Range (0, 3);

		Debug.Log ("EndFalter");

		Frinch_Flug = false;

		if (shock_roll != 1) {
			NimdaAnimator.SetBool ("ToShock_Flug", true);
			networkView.RPC ("SendToShockFlug", RPCMode.Others, true);

			NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.SHOCK_WAVE);
			networkView.RPC ("SendMotionControlID", RPCMode.Others, (int)Motion_Type.SHOCK_WAVE);
		}
	}
	
	//怯み判定

	public void InFrinch(){
		
	}

	public void Shout(int Se_Num){
		Nimda_Shout [Se_Num].sePlay ();
	}



	//-------------------------------
	//モーション内に配置したイベント用
	//
	//
	//-------------------------------

	public void AnimationTeleporte(){
		// Runs the same steps as the SendTeleporte RPC; StateInit then clears Motion_ID and both
		// bools so the boss resumes from STANDARD.
		oneInstantiate ();
		StateInit ();
	}

	//-------------------------------
	//
	//メンバ関数
	//
	//
	//-------------------------------

	//レーザー破壊
	void RazerRemove(){
		GameObject Razer = GameObject.FindGameObjectWithTag ("RazerObject");
		Razer.SendMessage ("RazerRemove");
		Razer_Object.SendMessage ("AttackFlag", false);
		Sphere_Bariar.SendMessage ("setFlug", false);
	}

	//怯み
	public void setBigFlinch(){
		// Ends the beam, the tail hitboxes and the rush before requesting COLLAPSE; setFlinch does
		// the same with FALTER. Neither method sends an RPC.
		RazerRemove ();
		TailAttackEnd ();
		RushEnd ();
		NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.COLLAPSE);
		Frinch_Flug = true;
		NimdaAnimator.SetBool ("ToShock_Flug", false);
		Sphere_Bariar.SendMessage ("setFlug", false);
	}

	//怯み
	public void setFlinch(){
		RazerRemove ();
		TailAttackEnd ();
		RushEnd ();
		NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.FALTER);
		Frinch_Flug = true;
		NimdaAnimator.SetBool ("ToShock_Flug", false);
		Sphere_Bariar.SendMessage ("setFlug", false);
	}

	//ターゲット方向を向く直
	void target_Rotaion(){

		// A Slerp of 0.5 covers half the remaining turn per call. Pitch and roll are then dropped
		// so only yaw changes. targets must be set.
		Quaternion angle = Quaternion.LookRotation(targets.transform.position - gameObject.transform.position);
		transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, angle, 0.5f);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

	}

	//距離チェック
	protected void CheckPosition() {

		// target_dis is zeroed after a warp request, and this guard skips zero until Update
		// recomputes the distance after the delegate returns.
		if (target_dis > 0) {
			//超遠or超近
			if (target_dis > 92 || target_dis < 21) {

				NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.WARP);
				networkView.RPC ("SendMotionControlID", RPCMode.Others, (int)Motion_Type.WARP);

				target_dis = 0;
			}
		}
	}

	//状態初期化
	void StateInit(){
		NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.STANDARD);
		NimdaAnimator.SetBool ("ToShock_Flug", false);
		NimdaAnimator.SetBool ("Move_Flug", false);
	}

	//モーションチェック
	void CheckMotion(){
		AnimatorStateInfo st = NimdaAnimator.GetCurrentAnimatorStateInfo(0);

		// In these states Motion_ID is reset and the charge effects are destroyed. A charge cut
		// short by a flinch, death or warp leaves no particles behind, and the next charge can
		// spawn.
		if (st.IsName ("Base Layer.FALTER") || st.IsName ("Base Layer.COLLAPSE") || st.IsName ("Base Layer.DEAD") || st.IsName ("Base Layer.WARP")) {
			NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.STANDARD);
			if(ringEffect != null){
				Destroy (ringEffect);
			}
			if(chargeEffect != null){
				Destroy (chargeEffect);
			}
			Reflect_Effect_Flug = false;
			return;

		} else {
			// Outside the flinch and shock wave states, any leftover ToShock_Flug is cleared.
			if(!st.IsName ("Base Layer.FALTER") && !st.IsName ("Base Layer.COLLAPSE") && !st.IsName ("Base Layer.SHOCK_WAVE")){
				if(NimdaAnimator.GetBool ("ToShock_Flug")){
					NimdaAnimator.SetBool ("ToShock_Flug", false);
				}
			}
		}

		if (st.IsName ("Base Layer.STANDARD")) {
			
		}else{
			//判定持ってなかったら
			if(! Frinch_Flug ){
				// Once the animator has left STANDARD, the requested id has been used and is reset
				// to 0, unless a flinch was just requested.
				NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.STANDARD);
			}
		}

		if (Frinch_Flug) {
			// On the pass after a flinch, pileInit is sent to this object when the
			// Enemy_StatusKeeper pile_flag is set.
			if(gameObject.GetComponent<Enemy_StatusKeeper> ().pile_flag){
				gameObject.SendMessage ("pileInit");
			}
			Frinch_Flug = false;
			
		}
	}

	//角度判定
	bool AngleToTarget(){
		// Measures the angle between the vector from the target to the boss and the boss's forward
		// direction. A target straight ahead gives 180 degrees and returns true; one straight
		// behind gives 0 and returns false.
		float my_angle = Vector3.Angle(gameObject.transform.position - targets.transform.position,gameObject.transform.forward);


		if (my_angle >=  45 ) {
			return true;
		}
		return false;
	}

	//-------------------------------
	//
	//ターゲット
	//
	//
	//-------------------------------

	void SelectTarget(){
		
		// Holds at most four distances; a player.Length above 4 matches no case and leaves targets
		// unchanged.
		float[]	dis = new float[4];

		switch (player.Length) {

		case 0:
			break;

		case 1:
			targets = player [0];
			break;

		case 2:
			for(int i = 0; i < player.Length; i++){
				dis[i] = Vector3.Distance(gameObject.transform.position, player[i].transform.position);
			}

			// Strict comparisons send ties to the later index: distances of 10 and 10 pick
			// player[1].
			if (dis [0] < dis [1]) {
				targets = player [0];
			} else {
				targets = player [1];
			}
			break;

		case 3:
			for( int i = 0; i < player.Length; i++){
				dis[i] = Vector3.Distance(gameObject.transform.position, player[i].transform.position);
			}	

			if (dis [0] < Mathf.Min (dis [1], dis [2])) {
				targets = player [0];
			} else if (dis [1] < dis [2]) {
				targets = player [1];
			} else {
				targets = player [2];
			}
			break;

		case 4: 
			for( int i = 0; i < player.Length; i++){
				dis[i] = Vector3.Distance(gameObject.transform.position, player[i].transform.position);
			}	

			if (dis [0] < Mathf.Min (dis [1], Mathf.Min (dis [2], dis [3]))) {
				targets = player [0];
			} else if (dis [1] < Mathf.Min (dis [2], dis [3])) {
				targets = player [1];
			} else if (dis [2] < dis [3]) {
				targets = player [2];
			} else {
				targets = player [3];
			}
			break;
		}

		// The chosen player's entry number goes to the other peers, which resolve it in
		// Conect_SelectTarget.
		Player target_player =   targets.GetComponent<Player> ();

		Target_E_Number = target_player.entry_nubmer;
		networkView.RPC ("SendTargetNumber", RPCMode.Others, Target_E_Number);

		
		SerchFlug = true;
		Serch_Mode = Random.Range (0, 4);

	}

	void setTargetPlayer(){

		// Runs only after switchTarget has cleared SerchFlug. At start SerchFlug is false and
		// Serch_Mode is 0, so the first Standard pass picks the nearest player.
		if (!SerchFlug) {
			switch (Serch_Mode) {
	
			case 0:
			case 1:
				SelectTarget ();
				break;

			case 2:
				// When setShotPlayer returns false, targets as it then stands is broadcast. When
				// it returns true, mode 0 makes the next pass pick the nearest player, since
				// SerchFlug stays false.
				if (! setShotPlayer ()) {
					Player target_player = targets.GetComponent<Player> ();

					Target_E_Number = target_player.entry_nubmer;
					networkView.RPC ("SendTargetNumber", RPCMode.Others, Target_E_Number);

					SerchFlug = true;
					Serch_Mode = Random.Range (0, 4);
	
				} else {
					Serch_Mode = 0;
				}	
				break;
	
			case 3:

				// Mode 3 faces away from the target and starts a MOVE with move_to_target false,
				// which HostUpdate ends once the target is farther than 70.
				TurnAngle ();
				move_to_target = false;
				NimdaAnimator.SetInteger ("Motion_ID", (int)Motion_Type.MOVE);
				networkView.RPC ("SendMotionControlID", RPCMode.Others, (int)Motion_Type.MOVE);
				networkView.RPC ("SendTargetNumber", RPCMode.Others, Target_E_Number);
	
				SerchFlug = true;
				Serch_Mode = Random.Range (0, 4);
				break;
			}
		}
	}

	void Conect_SelectTarget(){
		
		// Scans only when the host's number has changed since the last scan. If no player matches,
		// targets keeps its old value, but the number is still recorded.
		if (Target_E_Number != Last_Target_Number) {
			for (int i = 0; i < player.Length; i++) {

				Player player_script = player [i].GetComponent<Player> ();

				if (Target_E_Number == player_script.entry_nubmer) {
					targets = player [i];
					break;
				}
			}
			Last_Target_Number = Target_E_Number;
		}
	}

	void getHeadDamge(){
		headObject.SendMessage ("setFlag", false);
	}

	void switchTarget(){
		// Falls by 0.01 per Standard call, so 5.0 lasts 500 calls; it resets to 5.0 rather than to
		// the inspector value.
		Serch_Time -= 0.01f;

		if (Serch_Time < 0) {
			Serch_Time = 5.0f;
			SerchFlug = false;
		}
	}

	//回り込み用
	void TurnAngle(){

		// The same turn as target_Rotaion with the direction reversed, so the boss ends up facing
		// away from the target.
		Vector3 relativePos = gameObject.transform.position - targets.transform.position;
		Quaternion angle = Quaternion.LookRotation(relativePos);
		transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, angle, 0.5f);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}

	//変数送る
	void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info) {

	}



	//RPC関数
	[RPC]
	void SendMotionControlID(int argID){
		// The RPC receivers run on the other peers and copy the host's animator parameters and
		// target number there.
		Control_MotionID = argID;
		
		NimdaAnimator.SetInteger ("Motion_ID", Control_MotionID);
	}

	[RPC]
	void SendToShockFlug(bool argFlug){
		NimdaAnimator.SetBool ("ToShock_Flug", argFlug);
	}

	[RPC]
	void SendTargetNumber(int argNumber){
		Target_E_Number = argNumber;
	}

	[RPC]
	void SendMoveFlug(bool argFlug){
		NimdaAnimator.SetBool ("Move_Flug", argFlug);
	}

	[RPC]
	void SendTeleporte(){
		oneInstantiate ();
		StateInit ();
	}

}
