/*
 * Runs a boss enemy as a state machine over Motion_Type, with a host path and a client path picked
 * at Start from the GameData connection type. On the host, standard() picks the next action from
 * target distance, HP, timers and a random skill code. It then calls a ...Trriger method that sets
 * the animation, next_state_time and state, and sends a control code to other peers by RPC.
 * Clients run the same state handlers but leave STANDARD, ENTRY, REFLECT and THREAT only when a
 * received code names the next action. Timed states end once ReturnTimer() passes next_state_time,
 * and in multiplayer both values come from the host in OnSerializeNetworkView.
 */
using UnityEngine;

public class Nimda_AI : AI_Base {

    public enum Motion_Type
    {
        NON_TYPE = -1,
        STANDARD,
        ROTATION,
        MOVE,
        TAIL_ATTACK,
        TOLNADE,
        REFLECT,
        RUSH_ATTACK,
        SHOCK_WAVE,
        RAZER_BEAM,
        THREAT,
        NORMAL,
        FALTER,
        COLLAPSE,
        NIMDA_DEAD,
        NIMDA_ENTRY
    }
    //次のステートに行くまでの時間可算用
    private const float flinch_s_add_time = 2.1f;//ひるみ時間
    private const float flinch_h_add_time = 4.03f;//のけぞり時間
    /// <summary>
    /// Besides the entry, this is also the standby that standard() waits through after a rush,
    /// normal, razer beam, head hit or flinch before it picks actions again.
    /// </summary>
    private const float entry_add_flame  = 2.11f;//登場時間
    private const float first_Standard_time = 2.11f;//始めの待機時間（登場）
    private const float tail_add_time = 2f;//尻尾攻撃時間
    private const float tolnade_add_flame = 2.11f;
    /// <summary>
    /// Tornado cooldown base: next_tolnade_time becomes now + 4 × 1.1 = 4.4 s after a tornado, a
    /// razer beam or any flinch.
    /// </summary>
    private const float tolnade_time = 1.1f;
    /// <summary>
    /// Used as the reflect charge length before the razer beam, as the cooldown before refrectFlug
    /// can rearm, and as the value Serch_Time restarts from in switchTarget.
    /// </summary>
    private const float reflect_add_flame = 10f;
    private const float rush_add_time = 7.1f;
    /// <summary>
    /// Delay after RushTrriger before forward movement begins; with rush_add_time at 7.1 the boss
    /// moves for about 5 s.
    /// </summary>
    private const float rush_start_flame = 2.1f;//突進攻撃可算用
    private const float shock_add_time = 2.11f;
    private const float razer_add_flame = 2.11f;//レイザー時間可算用
    private const float threat_add_time = 2.1f;
    private const float normal_add_time = 3.17f;
    /// <summary>
    /// Multiplies run_spd during a rush, so the charge moves run_spd × 60 units per second; e.g.
    /// run_spd 0.5 gives 30 units/s.
    /// </summary>
    private const float SPEED = 60f;

    private NImdaAnimation animator;
    /// <summary>
    /// False while standard() only waits (and counts Move_Timer); true once that wait passes
    /// next_state_time, after which every frame tries to pick an action. Only rush, normal, razer,
    /// head-hit and flinch recovery clear it, so after a tail attack, tornado, shock wave or move
    /// the next action is picked at once.
    /// </summary>
    private bool standardFlug;
    /// <summary>
    /// Tolnade() spawns and exits only while this is true; the host sets and sends it when starting
    /// a tornado, and both flinch methods clear it.
    /// </summary>
    private bool Tolnade_Flug = true;
    /// <summary>
    /// True lets the low-HP reflect start; RazerTrriger clears it and standard() sets it again once
    /// next_reflect_time passes.
    /// </summary>
    private bool refrectFlug = true;
    public GameObject headObject;
    #region TolnadeObjects
    private float tolnade_hapen_time;
    public GameObject[] Tolnade_Object; //トルネード生成Obejectのプレハブ：生成数合わせておくこと    
    private float next_tolnade_time;
    private float next_reflect_time;
    #endregion
    #region Reflect Object
    /// <summary>
    /// Set by ReflectTrriger so AppearReflctParticle spawns the charge effects once per reflect.
    /// </summary>
    private bool Particle_Charge_Flug;
    public GameObject Particle_Charge;
    public GameObject Particle_Ring;
    public GameObject Sphere_Bariar;//反射用
    #endregion
    #region Rushing Object
    private float rush_start_time;
    #endregion
    #region ShockWave Object
    public GameObject Effect_SW;
    /// <summary>
    /// Counts down 0.01 per deciding frame of standard(); a shock wave needs it below 0, and shock
    /// and tail attacks reset it to 2.2, i.e. 220 deciding frames.
    /// </summary>
    public float shock_interval = 11f;
    private bool ShockWave_Flug;
    private float ShockWave_time;
    #endregion
    public float run_spd;//突進移動スピード
    /// <summary>
    /// Refreshed in Update after the state handler runs, so handlers read the distance from the
    /// previous frame.
    /// </summary>
    private float target_dis = 0;//事件距離用

    #region TailAttack
    public GameObject[] tail_Objects;
    #endregion
    #region RazerBeam Object
    public GameObject Razer_Object;
    #endregion
    float rotation_time;
    public float rotation_add_time = 1f;
    public float rotation_add_left_time = 1f;
    /// <summary>
    /// Grows by 0.1 per waiting frame while the target is farther than 50; above 24 the far-target
    /// choice becomes Move instead of Normal, and MoveTrriger resets it.
    /// </summary>
    public float Move_Timer = 0f;
    /// <summary>
    /// Decremented 0.01 per standard() frame by switchTarget; below 0 a new target is chosen.
    /// </summary>
    public float Serch_Time = 10f; //反応なかったら他の敵に交代
    private bool SerchFlug = false;
    /// <summary>
    /// The host writes this during target selection and sends it; clients receive it by RPC and
    /// resolve it to a player in Conect_SelectTarget against Last_Target_Number.
    /// </summary>
    int Target_E_Number;//ターゲットの遭遇番号
    int Last_Target_Number;
    /// <summary>
    /// Handler chosen by SetUpdateDelegate and called every frame from Update.
    /// </summary>
    private deleUpdate D_Update;
    private deleUpdate HP_dele;
    #region NimdaState

    /// <summary>
    /// Starts in NIMDA_ENTRY; ROTATION has no handler here, and no handler leaves NIMDA_DEAD.
    /// </summary>
    public Motion_Type state = Motion_Type.NIMDA_ENTRY;//モーションの状態
    protected float next_state_time = 0f;//次のステートに行くまでの時間
    protected float Motion_Timer;
    public float move_dis = 5f;//移動終了距離
    #endregion
    /// <summary>
    /// 0 or 1: at close range 0 allows a shock wave and 1 a tail attack. It starts at 0 and is
    /// rerolled with Random.Range(0, 2) after either attack.
    /// </summary>
    private int Skil_Code;
    #region MultiplayNetwork

    /// <summary>
    /// Control codes sent with SendMotionControlID and matched by the client handlers; they use
    /// their own numbering, e.g. CTRL_STANDARD is 3 while Motion_Type.STANDARD is 0.
    /// </summary>
    private const int CTRL_MOVE = 2;
    private const int CTRL_STANDARD = 3;
    private const int CTRL_TAIL_ATTACK = 4;
    private const int CTRL_TOLNADE = 5;
    private const int CTRL_REFLECT = 6;
    private const int CTRL_RUSH_ATTACK = 7;
    private const int CTRL_SHOCK_WAVE = 8;
    private const int CTRL_RAZER_BEAM = 9;
    private const int CTRL_THREAT = 10;
    private const int CTRL_NORMAL = 11;
    private const int CTRL_NIMDA_DEAD = 14;

    private int CONECT_TYPE = -1;
    /// <summary>
    /// Stays -1 until the host sends a code, so a client remains in its entry state. Each state's
    /// end sets it back to CTRL_STANDARD locally, so ConectStandard does not fire the finished
    /// action again.
    /// </summary>
    private int Control_MotionID = -1; //制御コードによって処理
    private bool NST_Flug = false;
    #endregion

    #region RandomTimeMeathods

    /// <summary>
    /// 0 selects the nearest player, 1 tries setShotPlayer first; rerolled after each completed
    /// selection.
    /// </summary>
    private int Serch_Mode;
    #endregion

    private void Start()
    {
        // Both the first deadline and Motion_Timer start from Time.time, so the entry standby is
        // 2.11 s from now on either clock.
        init();

        animator = gameObject.GetComponent<NImdaAnimation>();
        //ゲームデータ取得
        GameData data = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
        // Connection type selects the update delegate: 0 for the host, 1 for a client.
        CONECT_TYPE = data.connected_type;
        //始めの行動時間
        next_state_time = Time.time + first_Standard_time;
        Motion_Timer = Time.time;
        SetUpdateDelegate();
    }
   
    /// <summary>
    /// Per-frame order: refresh players, run the state handler, then measure the target distance.
    /// </summary>
    private void Update()
    {
        playerSet();
        D_Update();
        Debug.Log(targets);
        if(targets!=null)
        {
            target_dis = Vector3.Distance(gameObject.transform.position, targets.transform.position);
        }
    }

    #region Update切り分け
   private void SetUpdateDelegate()
    {
        // Only connection types 0 and 1 assign a handler.
        switch (CONECT_TYPE)
        {
            case 0:
                D_Update = HostUpdate;
                break;
            case 1:
                D_Update = ConectUpdate;
                break;
        }
    }
    /*ホスト用*/
    private void HostUpdate()
    {
        // Each handler tests its own exit condition; CheckPosition then reacts to a target beyond
        // 92 units.
        switch (state)
        {
            case Motion_Type.NIMDA_ENTRY:
                Entry();
                break;
            case Motion_Type.ROTATION:
                break;
            case Motion_Type.MOVE:
                Move();
                break;
            case Motion_Type.STANDARD:
                standard();
                break;
            case Motion_Type.TAIL_ATTACK:
                TailAttack();
                break;
            case Motion_Type.TOLNADE:
                Tolnade();
                break;
            case Motion_Type.REFLECT:
                Reflect();
                break;
            case Motion_Type.RUSH_ATTACK:
                Rush();
                break;
            case Motion_Type.SHOCK_WAVE:
                SHockWave();
                break;
            case Motion_Type.RAZER_BEAM:
                RazerBeam();
                break;
            case Motion_Type.THREAT:
                Threat();
                break;
            case Motion_Type.NORMAL:
                Noamal();
                break;
            case Motion_Type.FALTER:
                Flinch();
                break;
            case Motion_Type.COLLAPSE:
                Collapse();
                break;
            case Motion_Type.NIMDA_DEAD:
                DeadNimda();
                break;

        }
        CheckPosition();
    }
    /*クライアント用*/
    private void ConectUpdate()
    {
        // Timed states share the host handlers because they end on the synced clock, while the
        // four Conect... handlers wait for a received control code. Conect_SelectTarget then keeps
        // targets matching the host's choice.
        switch (state)
        {
            case Motion_Type.NIMDA_ENTRY:
                ConectEntry();
                break;
            case Motion_Type.ROTATION:
                break;
            case Motion_Type.MOVE:
                Move();
                break;
            case Motion_Type.STANDARD:
                ConectStandard();
                break;
            case Motion_Type.TAIL_ATTACK:
                TailAttack();
                break;
            case Motion_Type.TOLNADE:
                Tolnade();
                break;
            case Motion_Type.REFLECT:
                ConectReflect();
                break;
            case Motion_Type.RUSH_ATTACK:
                Rush();
                break;
            case Motion_Type.SHOCK_WAVE:
                SHockWave();
                break;
            case Motion_Type.RAZER_BEAM:
                RazerBeam();
                break;
            case Motion_Type.THREAT:
                ConectThreat();
                break;
            case Motion_Type.NORMAL:
                Noamal();
                break;
            case Motion_Type.FALTER:
                Flinch();
                break;
            case Motion_Type.COLLAPSE:
                Collapse();
                break;
            case Motion_Type.NIMDA_DEAD:
                DeadNimda();
                break;

        }

        Conect_SelectTarget();
    }
    #endregion

    #region ニムダ登場
    private void Entry()
    {
        // The host ends the entry after the first standby and tells clients, whose ConectEntry
        // waits for CTRL_STANDARD.
        if (ReturnTimer() > next_state_time)
        {
            EntryTrriger();
            Control_MotionID = CTRL_STANDARD;
            networkView.RPC("SendMotionControlID", RPCMode.Others, Control_MotionID);
        }
    }
    #endregion
    #region 通常時
    private void standard()
    {
        // Target selection, turning and the forced-switch countdown run every frame, including
        // while waiting.
        setTargetPlayer();
        target_Rotaion();
        switchTarget();
        // Death is tested before the facing gate, so it happens even when the target is behind.
        if (enemy_status.hp <= 0)
        {
            DeadTrriger();
            Control_MotionID = CTRL_NIMDA_DEAD;
            networkView.RPC("SendMotionControlID", RPCMode.Others, Control_MotionID);
            return;
        }
    
        // Decisions pause while the target is within 45° of straight behind, until target_Rotaion
        // has turned the boss far enough.
        if (!AngleToTarget())
            return;

        if (!standardFlug)
        {
            if (target_dis > 50)
                Move_Timer += 0.1f;

            if (ReturnTimer() > next_state_time)
                standardFlug = true;
        }
        else
        {
            shock_interval -= 0.01f;
            // Priority order: reflect, shock wave, normal, tornado, tail attack, threat, move; the
            // first match returns. E.g. with max_hp 1800, reflect starts once hp drops below 720
            // while refrectFlug is set.
            if (enemy_status.hp < enemy_status.max_hp * 0.4f && refrectFlug)
            {
                ReflectTrriger();
                Control_MotionID = CTRL_REFLECT;
                networkView.RPC("SendMotionControlID", RPCMode.Others, Control_MotionID);
                return;
            }
            // Rearms reflect after its cooldown without returning, so another action can still be
            // chosen in this frame.
            if (!refrectFlug && ReturnTimer() > next_reflect_time)//次の反射時間
                refrectFlug = true;

            // At exactly 26, 40 or 50 units no branch matches and the boss keeps standing; a
            // Move_Timer of exactly 24 matches neither normal nor move.
            if (shock_interval < 0 && target_dis < 26 && Skil_Code == 0)
            {
                ShockTrriger();
                Control_MotionID = CTRL_SHOCK_WAVE;
                networkView.RPC("SendMotionControlID", RPCMode.Others, Control_MotionID);
                Skil_Code = Random.Range(0, 2);
                return;
            }
            // A far target gets Normal while Move_Timer is below 24; Normal's end clears
            // standardFlug, so its standby adds to Move_Timer until Move is chosen.
            if (target_dis > 50 && 24 > Move_Timer)
            {
                NormalTrrger();
                Control_MotionID = CTRL_NORMAL;
                networkView.RPC("SendMotionControlID", RPCMode.Others, Control_MotionID);
                return;
            }
            // Tornado band is 40–50 units with the next_tolnade_time cooldown; Tolnade_Flug is
            // sent before the code so a client's Tolnade() can end.
            if (50 > target_dis && target_dis > 40 && ReturnTimer() > next_tolnade_time)
            {
                TolnadeTrriger();
                Tolnade_Flug = true;
                networkView.RPC("SendTolnadeFlug", RPCMode.Others, Tolnade_Flug);
                Control_MotionID = CTRL_TOLNADE;
                networkView.RPC("SendMotionControlID", RPCMode.Others, Control_MotionID);
                return;
            }
            if (target_dis < 26 && Skil_Code == 1)
            {
                TailAttackTrriger();
                Control_MotionID = CTRL_TAIL_ATTACK;
                networkView.RPC("SendMotionControlID", RPCMode.Others, Control_MotionID);
                Skil_Code = Random.Range(0, 2);
                return;
            }
            // The 26–40 band leads to Threat, which after 2.1 s turns into a rush.
            if (40 > target_dis && target_dis > 26)
            {
                ThreatTrriger();
                Control_MotionID = CTRL_THREAT;
                networkView.RPC("SendMotionControlID", RPCMode.Others, Control_MotionID);
                return;
            }
            if (target_dis > 50 && Move_Timer > 24)//タゲまで遠い
            {
                MoveTrriger();
                Control_MotionID = CTRL_MOVE;
                networkView.RPC("SendMotionControlID", RPCMode.Others, Control_MotionID);
                return;
            }
        }
    }
    /// <summary>
    /// Client counterpart of standard(): fires the trigger named by the last received code. Every
    /// trigger leaves STANDARD and every end handler resets the code, so each code fires once. Rush
    /// and razer start from ConectThreat and ConectReflect instead.
    /// </summary>
    private void ConectStandard()
    {
        switch (Control_MotionID)
        {
            case CTRL_MOVE:
                MoveTrriger();
                break;
            case CTRL_STANDARD:
                break;
            case CTRL_TAIL_ATTACK:
                TailAttackTrriger();
                break;
            case CTRL_TOLNADE:
                TolnadeTrriger();
                break;
            case CTRL_REFLECT:
                ReflectTrriger();
                break;
            case CTRL_SHOCK_WAVE:
                ShockTrriger();
                break;
            case CTRL_THREAT:
                ThreatTrriger();
                break;
            case CTRL_NORMAL:
                NormalTrrger();
                break;
            case CTRL_NIMDA_DEAD:
                DeadTrriger();
                break;
        }
    }
    #endregion
    #region ステートトリガー
    private void EntryTrriger()
    {
        animator.Standard();
        next_state_time = ReturnTimer() + entry_add_flame;
        state = Motion_Type.STANDARD;
    }
    private void ReflectTrriger()
    {
        // Starts the 10 s charge; the barrier is switched on here and off only in RazerTrriger.
        animator.ReflectStart();
        next_state_time = ReturnTimer() + reflect_add_flame;
        state = Motion_Type.REFLECT;
        Particle_Charge_Flug = true;
        Sphere_Bariar.SendMessage("setFlug", true);
    }
    private void ShockTrriger()
    {
        animator.ShockWave();
        shock_interval = 2.2f;
        next_state_time = ReturnTimer() + shock_add_time;
        // The effect spawns 1.05 s into the 2.11 s state.
        ShockWave_time = ReturnTimer() + 1.05f;
        ShockWave_Flug = true;
        state = Motion_Type.SHOCK_WAVE;
    }
    private void NormalTrrger()
    {
        animator.Normal();
        next_state_time = ReturnTimer() + normal_add_time;
        state = Motion_Type.NORMAL;
    }
    private void TolnadeTrriger()
    {
        animator.Tolnade();
        next_state_time = ReturnTimer() + tolnade_add_flame;
        state = Motion_Type.TOLNADE;
    }
    private void TailAttackTrriger()
    {
        shock_interval = 2.2f;
        animator.TailAttack();
        next_state_time = ReturnTimer() + tail_add_time;
        state = Motion_Type.TAIL_ATTACK;
        // Indexes 0–3, so tail_Objects needs at least four entries.
        for (int i = 0; i < 4; i++)
            tail_Objects[i].SendMessage("AttackFlag", true);

    }
    private void ThreatTrriger()
    {
        animator.Threat();
        next_state_time = ReturnTimer() + threat_add_time;
        state = Motion_Type.THREAT;
    }
    private void MoveTrriger()
    {
        // Clearing SerchFlug makes setTargetPlayer pick a target anew; no deadline is set because
        // Move ends by distance.
        SerchFlug = false;
        setTargetPlayer();
        Move_Timer = 0;
        animator.Move();
        state = Motion_Type.MOVE;
    }
    private void RushTrriger()
    {
        animator.Rush();
        next_state_time = ReturnTimer() + rush_add_time;
        // Timeline from now: forward movement from +2.1 s until the rush ends at +7.1 s.
        rush_start_time = ReturnTimer() + rush_start_flame;
        state = Motion_Type.RUSH_ATTACK;
        headObject.SendMessage("setFlag", true);
        // The head hitbox is stretched during the charge and restored to (1.5, 5, 1) when the
        // charge ends. getHeadDamge turns the flag off and restores the scale as well.
        headObject.transform.localScale = new Vector3(1.5f, 10, 4);
    }
    private void RazerTrriger()
    {
        animator.RazerBeam();
        next_state_time = ReturnTimer() + razer_add_flame;
        state = Motion_Type.RAZER_BEAM;
        // Blocks another reflect until RazerBeam sets next_reflect_time when the 2.11 s beam ends.
        refrectFlug = false;
        Sphere_Bariar.SendMessage("setFlug", false);
    }
    private void DeadTrriger()
    {
        animator.NimdaDead();
        // No deadline is set; DeadNimda has no exit.
        state = Motion_Type.NIMDA_DEAD;
    }
    #endregion
    #region ConectStart

    private void ConectThreat()
    {
        // A client's threat waits for CTRL_RUSH_ATTACK instead of timing out.
        if (Control_MotionID == CTRL_RUSH_ATTACK)
            RushTrriger();
    }
    private void ConectReflect()
    {
        // Spawns the reflect effects, then waits for CTRL_RAZER_BEAM.
        AppearReflctParticle();
        if (Control_MotionID == CTRL_RAZER_BEAM)
            RazerTrriger();
    }
    private void ConectEntry()
    {
        if (Control_MotionID == CTRL_STANDARD)
            EntryTrriger();
    }
    #endregion
    #region 移動処理
    private void Move()
    {
        // Walks 24 units per second along local forward while turning toward the target. Below 50
        // units it stops with standardFlug still set, so standard() picks a close-range action on
        // the next frame.
        gameObject.transform.Translate(0, 0, 24 * Time.deltaTime);
        target_Rotaion();
        if (50 > target_dis)
        {
            animator.MoveEnd();
            state = Motion_Type.STANDARD;
            Control_MotionID = CTRL_STANDARD;
        }
    }
    #endregion
    #region 尻尾攻撃
    private void TailAttack()
    {
        // Ends after 2 s, turning the four tail hitboxes off again.
        if (ReturnTimer() > next_state_time)
        {
            animator.TailAttackEnd();
            state = Motion_Type.STANDARD;
            for (int i = 0; i < 4; i++)
                tail_Objects[i].SendMessage("AttackFlag", false);
            Control_MotionID = CTRL_STANDARD;
        }
        
    }

    #endregion
    #region トルネード
    private void Tolnade()
    {
        if (ReturnTimer() > next_state_time && Tolnade_Flug)
        {
            animator.TolnadeEnd();
            state = Motion_Type.STANDARD;
            Control_MotionID = CTRL_STANDARD;
            next_tolnade_time = ReturnTimer() + tolnade_time * 4;
            // Slots 0 and 1 are indexed even when one is null, so Tolnade_Object needs at least
            // two entries.
            if (Tolnade_Object[0] != null)
            {
                // Mathf.Cos and Mathf.Sin take radians, so 30 gives cos ≈ 0.154 and sin ≈ −0.988.
                // The prefabs appear about 12.3 units to each side on world x and about 1 unit
                // toward −z, offsets that do not turn with the boss.
                Instantiate(Tolnade_Object[0], new Vector3(
                    gameObject.transform.position.x + 80f * Mathf.Cos(30f), gameObject.transform.position.y, gameObject.transform.position.z + Mathf.Sin(30f)), gameObject.transform.rotation);
            }
            if (Tolnade_Object[1] != null)
            {
                Instantiate(Tolnade_Object[1], new Vector3(
                    gameObject.transform.position.x + -80f * Mathf.Cos(30f), gameObject.transform.position.y, gameObject.transform.position.z + Mathf.Sin(30f)), gameObject.transform.rotation);
            }
            Tolnade_Flug = false;
        }
    }
    #endregion
    #region 反射
    private void Reflect()
    {
        AppearReflctParticle();
        // The host holds the reflect for 10 s, then starts the razer beam and tells clients.
        if (ReturnTimer() > next_state_time)
        {
            RazerTrriger();
            Control_MotionID = CTRL_RAZER_BEAM;
            networkView.RPC("SendMotionControlID", RPCMode.Others, Control_MotionID);
        }
    }
    #endregion
    #region 突進攻撃
    private void Rush()
    {
        // Moves run_spd × SPEED units per second; e.g. run_spd 1 covers about 60 × 5 = 300 units
        // over the charge.
        if (ReturnTimer() > rush_start_time)
            gameObject.transform.Translate(0, 0, run_spd * SPEED * Time.deltaTime);

        if (ReturnTimer() > next_state_time)//攻撃時間終了&次のステートに変更
        {
            animator.RushEnd();
            next_state_time = ReturnTimer() + entry_add_flame;
            state = Motion_Type.STANDARD;
            Control_MotionID = CTRL_STANDARD;
            standardFlug = false;
            headObject.SendMessage("setFlag", false);
            headObject.transform.localScale = new Vector3(1.5f, 5, 1);
        }
    }
    #endregion
    #region 衝撃波

    private void SHockWave()
    {
        // ShockWave_Flug limits the effect to one spawn per shock wave.
        if (ShockWave_Flug && ReturnTimer() > ShockWave_time)
        {
            if (Effect_SW != null)
                Instantiate(Effect_SW,gameObject.transform.position,gameObject.transform.rotation);
            ShockWave_Flug = false;
        }
        
        if (ReturnTimer() > next_state_time)
        {
            animator.ShockEnd();
            state = Motion_Type.STANDARD;
            Control_MotionID = CTRL_STANDARD;
        }
    }
    #endregion
    #region レイザー

    private void RazerBeam()
    {
        // While the animator's base layer is in RAZER_BEAM, the beam is shown and its hitbox
        // enabled on each such frame, with a tag lookup every time.
        if (animator.Nimda_Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.RAZER_BEAM"))
        {
            GameObject razer = GameObject.FindGameObjectWithTag("RazerObject");
            razer.SendMessage("RazerAppear");
            Razer_Object.SendMessage("AttackFlag", true);
        }
        if (ReturnTimer() > next_state_time)
        {
            animator.RazerEnd();
            GameObject razer = GameObject.FindGameObjectWithTag("RazerObject");
            razer.SendMessage("RazerRemove");
            state = Motion_Type.STANDARD;
            Control_MotionID = CTRL_STANDARD;
            // Sets the cooldowns: 2.11 s standby, 10 s before reflect can rearm, 4.4 s before a
            // tornado.
            next_state_time = ReturnTimer() + entry_add_flame;
            next_reflect_time = ReturnTimer() + reflect_add_flame;
            next_tolnade_time = ReturnTimer() + tolnade_time * 4;
            standardFlug = false;
            Razer_Object.SendMessage("AttackFlag", false);
        }
    }
    #endregion
    #region 威嚇
    private void Threat()
    {
        if (ReturnTimer() > next_state_time)
        {
            RushTrriger();
            // rush_start_time is sent before the control code, so it goes out ahead of
            // CTRL_RUSH_ATTACK.
            networkView.RPC("SendRushStartTime", RPCMode.Others, rush_start_time);
            Control_MotionID = CTRL_RUSH_ATTACK;
            networkView.RPC("SendMotionControlID", RPCMode.Others, Control_MotionID);
        }
    }
    private void Noamal()
    {
        // Far-target idle of 3.17 s, then standby with standardFlug cleared so Move_Timer can
        // grow.
        if (ReturnTimer() > next_state_time)
        {
            animator.NormalEnd();
            next_state_time = ReturnTimer() + entry_add_flame;
            state = Motion_Type.STANDARD;
            Control_MotionID = CTRL_STANDARD;
            standardFlug = false;
            Debug.Log("normal");
        }
    }
    #endregion
    #region ひるみ
    private void Flinch()
    {
        // FalterSwitch runs on each frame the animator is in FALTER; recovery comes from
        // ReturnFromFrinch after 2.1 s.
        if (animator.Nimda_Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.FALTER"))
            animator.FalterSwitch();

        ReturnFromFrinch();
    }
    private void Collapse()
    {
        // Same pattern for the heavy hit, with a 4.03 s deadline.
        if (animator.Nimda_Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.COLLAPSE"))
            animator.CollapseSwitch();

        ReturnFromFrinch();
    }
    private void DeadNimda()
    {
        // Runs DeadSwitch on each frame the animator is in NIMDA_DEAD.
        if (animator.Nimda_Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.NIMDA_DEAD"))
            animator.DeadSwitch();
    }
    public void setBigFlinch()
    {
        // Heavy-hit entry: cancels an active razer, enters COLLAPSE, pushes the tornado back 4.4 s
        // and switches off tail and head hitboxes so an interrupted attack leaves none active. It
        // neither changes Control_MotionID nor sends an RPC.
        CheckRazerBeam();
        animator.Collapse();
        next_state_time = ReturnTimer() + flinch_h_add_time;
        state = Motion_Type.COLLAPSE;
        Tolnade_Flug = false;
        next_tolnade_time = ReturnTimer() + tolnade_time * 4;
        for (int i = 0; i < 4; i++)
            tail_Objects[i].SendMessage("AttackFlag", false);
        headObject.SendMessage("setFlag", false);
        headObject.transform.localScale = new Vector3(1.5f, 5, 1);
    }
    public void setFlinch()
    {
        // Same as setBigFlinch but with the FALTER animation and a 2.1 s deadline.
        CheckRazerBeam();
        animator.Falter();
        next_state_time = ReturnTimer() + flinch_s_add_time;
        state = Motion_Type.FALTER;
        Tolnade_Flug = false;
        next_tolnade_time = ReturnTimer() + tolnade_time * 4;
        for (int i = 0; i < 4; i++)
            tail_Objects[i].SendMessage("AttackFlag", false);
        headObject.SendMessage("setFlag", false);
        headObject.transform.localScale = new Vector3(1.5f, 5, 1);
    }
    #endregion
    #region ターゲット切り分けメソッド
    /// <summary>
    /// 士可算式で野良ターゲットの決定
    /// </summary>
    private void SelectTarget()
    {
        // Picks the nearest of up to four players with strict comparisons, so a tie goes to the
        // higher index (two equal distances choose player[1]). With no players or more than four,
        // targets keeps its previous value. The chosen entry number is then sent, the search is
        // marked done and Serch_Mode rerolled.
        float[] target_distance = new float[4];
        switch (player.Length)
        {
            case 0:
                break;
            case 1:
                targets = player[0];
                break;
            case 2:
                for (int i = 0; i < player.Length; i++)
                    target_distance[i] = Vector3.Distance(gameObject.transform.position, player[i].transform.position);
                if (target_distance[0] < target_distance[1])
                    targets = player[0];
                else
                    targets = player[1];//plyaer[1] is 2p
                break;
            case 3:
                for (int i = 0; i < player.Length; i++)
                    target_distance[i] = Vector3.Distance(gameObject.transform.position, player[i].transform.position);
                if (target_distance[0] < Mathf.Min(target_distance[1], target_distance[2]))
                    targets = player[0];
                else if (target_distance[1] < target_distance[2])
                    targets = player[player.Length-2];
                else
                    targets = player[player.Length-1];//player[1] is 2p;Player[2] is 3p
                break;
            case 4:
                for (int i = 0; i < player.Length; i++)
                    target_distance[i] = Vector3.Distance(gameObject.transform.position, player[i].transform.position);
                if (target_distance[0] < Mathf.Min(target_distance[1], Mathf.Min(target_distance[2], target_distance[3])))
                    targets = player[0];
                else if (target_distance[1] < Mathf.Min(target_distance[2], target_distance[3]))
                    targets = player[player.Length - 3];
                else if (target_distance[2] < target_distance[3])
                    targets = player[player.Length - 2];
                else
                    targets = player[player.Length - 1];//player[1] is 2p;Player[2] is 3p
                break;
        }

        Player pliyer_script = targets.GetComponent<Player>();
        Target_E_Number = pliyer_script.entry_nubmer;
        networkView.RPC("SendTargetNumber", RPCMode.Others, Target_E_Number);
        SerchFlug = true;
        Serch_Mode = Random.Range(0, 2);
    }
    private void setTargetPlayer()
    {
        // Runs only while SerchFlug is false; it becomes false again through MoveTrriger or
        // switchTarget.
        if (!SerchFlug)
            switch (Serch_Mode)
            {
                case 0:
                    SelectTarget();
                    break;
                case 1:
                    // When setShotPlayer returns true the mode becomes 0 and SerchFlug stays
                    // false, so the next call picks the nearest player. Otherwise the current
                    // targets is kept and announced.
                    if (setShotPlayer())
                    {
                        Serch_Mode = 0;
                        break;
                    }
                    Player pliyer_script = targets.GetComponent<Player>();
                    Target_E_Number = pliyer_script.entry_nubmer;
                    networkView.RPC("SendTargetNumber", RPCMode.Others, Target_E_Number);
                    SerchFlug = true;
                    Serch_Mode = Random.Range(0, 2);
                    break;
            }
    }
    private void Conect_SelectTarget()
    {
        Debug.Log("first" + Target_E_Number);
        // Resolves only when the number changed. Last_Target_Number is updated even if no player
        // matches, and both fields start at 0, so a received 0 is treated as already resolved.
        if (Target_E_Number != Last_Target_Number)
        {
            for (int i = 0; i < player.Length; i++)
            {
                Player pliyer_script = player[i].GetComponent<Player>();
                Debug.Log("tesat" + Target_E_Number);
                Debug.Log("tfaesat" + pliyer_script.entry_nubmer);
                if (Target_E_Number == pliyer_script.entry_nubmer)
                {
                    targets = player[i];
                    break;
                }
            }
            Last_Target_Number = Target_E_Number;
        }
    }
    #endregion
    #region ダメージを食らったメソッド
    private void getHeadDamge()
    {
        // Ends a rush early with the hit animation and the same reset as a finished rush.
        animator.HitRush();
        next_state_time = ReturnTimer() + entry_add_flame;
        state = Motion_Type.STANDARD;
        Control_MotionID = CTRL_STANDARD;
        standardFlug = false;
        headObject.SendMessage("setFlag", false);
        headObject.transform.localScale = new Vector3(1.5f, 5, 1);
    }
    #endregion
    #region プレイヤー方向に向かせる

    private void target_Rotaion()
    {
        Quaternion target_direction = Quaternion.LookRotation(targets.transform.position - gameObject.transform.position);
        // Turns half way toward the target each frame, so 90° off becomes 45° and then 22.5°,
        // depending on frame rate; the next line keeps only the yaw.
        transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, target_direction, 0.5f);
        transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
    }
    private bool AngleToTarget()
    {
        // Measured from the vector pointing away from the target, so 180° means facing it. The
        // result is true unless the target lies within 45° of straight behind.
        float diff_Angle = Vector3.Angle(gameObject.transform.position - targets.transform.position, gameObject.transform.forward);
        if (diff_Angle >= 45)
            return true;
        else
            return false;
    }
    #endregion
    #region プレイヤー変更メソッド
    /// <summary>
    /// プレイヤー変更メソッド
    /// </summary>
    private void switchTarget()
    {
        // From the initial 10 this takes 1000 standard() frames; it then restarts from
        // reflect_add_flame.
        Serch_Time -= 0.01f;
        if (Serch_Time < 0f)
        {
            Instantiate(teleporte_object, gameObject.transform.position, gameObject.transform.rotation); //強制ターゲット交代エフェクト
            Serch_Time = reflect_add_flame;
            SerchFlug = false; //始めから乱数リセット
        }
    }
    #endregion
    #region レイザービームがでている時にヘイト値変更があった場合使われるメソッド
    /// <summary>
    /// レイザービームがでている時にヘイト値変更があった場合使われるメソッド
    /// </summary>
    private void CheckRazerBeam()//強制打ち消し時
    {
        // Used by both flinch methods to take down an active beam and its hitbox.
        if (animator.Nimda_Animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.RAZER_BEAM"))
        {
            animator.RazerEnd();
            GameObject razer = GameObject.FindGameObjectWithTag("RazerObject");
            razer.SendMessage("RazerRemove");
            Razer_Object.SendMessage("AttackFlag", false);
        }
    }
    private float ReturnTimer()
    {
        // With one player this is the local clock. Otherwise it is Motion_Timer, which the host
        // stamps with Time.time on each serialization and clients copy, so every peer times states
        // on the host's clock as of the last sync.
        if (player.Length == 1)
            return Time.time;
        else
            return Motion_Timer;
    }
    #endregion
    #region Set Hp
    /// <summary>
    /// HPとMax_HPを取得するメソッド
    /// </summary>
    private void SetHP()
    {
        if (player.Length > 0)
        {
            // 1800 plus 800 per extra player: 1 → 1800, 2 → 2600, 4 → 4200; used for both current
            // and maximum HP.
            float hp_status = 1800 + 800 * (player.Length - 1);
            gameObject.GetComponent<Enemy_StatusKeeper>().hp = hp_status;
            gameObject.GetComponent<Enemy_StatusKeeper>().max_hp = hp_status;
            D_Update -= HP_dele;
        }
    }
    #endregion
    #region SerchFlug
    protected void CheckPosition()
    {
        // Host only; beyond 92 units oneInstantiate is called.
        if (target_dis>92)
        {
            oneInstantiate();
        }
    }

    #endregion
 
    #region RPCMethods


    /// <summary>
    /// Client-side receivers; each stores the host's value for the state handlers to read.
    /// </summary>
    [RPC]
    private void SendMotionControlID(int argID)
    {
        Control_MotionID = argID;
    }
    [RPC]
    private void SendRushStartTime(float argTime)
    {
        rush_start_time = argTime;
    }
    [RPC]
    private void SendTargetNumber(int argNumber)
    {
        Target_E_Number = argNumber;
    }
    [RPC]
    private void SendNextStateTime(float argTime)
    {
        next_state_time = argTime;
    }
    [RPC]
    private void SendTolnadeFlug(bool argFlug)
    {
        Tolnade_Flug = argFlug;
    }
    #endregion
    #region Send Flug

    private void NST_SendTrriger()
    {
        // Sends next_state_time once each time NST_Flug is set, then clears the flag.
        if (NST_Flug)
        {
            networkView.RPC("SendNextStateTime", RPCMode.Others, next_state_time);
            NST_Flug = false;
        }
    }

    #endregion
    #region パーティクルをだすメソッド
    private void AppearReflctParticle()
    {
        // Both prefabs must be set; otherwise the flag stays set and nothing spawns.
        if (Particle_Charge != null && Particle_Ring != null && Particle_Charge_Flug)
        {
            Instantiate(Particle_Charge, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 16, gameObject.transform.position.z), gameObject.transform.rotation);
            Instantiate(Particle_Ring, new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 20, gameObject.transform.position.z), gameObject.transform.rotation);
            Particle_Charge_Flug = false;
        }
    }
    #endregion
    #region OnSerializeNetworkView
    /// <summary>
    /// OnSerializeNetworkView()
    /// iは管理Id，
    /// </summary>
    /// <param name="stream">Stream.</param>
    /// <param name="info">Info.</param>
    private void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
    {
        float motion_time = 0f;
        float next_timer_time = 0f;

        // The writer stamps Motion_Timer and sends it with next_state_time. The reader takes the
        // two floats in the same order and overwrites its own next_state_time, replacing any
        // locally computed deadline with the host's.
        if (stream.isWriting)
        {
            Motion_Timer = Time.time;
            motion_time = Motion_Timer;
            stream.Serialize(ref motion_time);
            next_timer_time = next_state_time;
            stream.Serialize(ref next_timer_time);
        }
        else
        {
            stream.Serialize(ref motion_time);
            Motion_Timer = motion_time;
            stream.Serialize(ref next_timer_time);
            next_state_time = next_timer_time;
        }
    }
    #endregion
    #region FromFrinch
    private void ReturnFromFrinch()
    {


        // Shared recovery from FALTER and COLLAPSE: back to STANDARD with a 2.11 s standby and
        // standardFlug cleared, then "pileInit" is sent to this GameObject.
        if (ReturnTimer() > next_state_time)
        {
            state = Motion_Type.STANDARD;
            Control_MotionID = CTRL_STANDARD;
            animator.returnCollapse();
            next_state_time = ReturnTimer() + entry_add_flame;
            standardFlug = false;
            gameObject.SendMessage("pileInit");
        }
    }
    #endregion
}
