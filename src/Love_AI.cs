/*
 * Runs one enemy's combat AI in a networked match: the host picks moves and other peers mirror
 * them. Each Update calls the base playerSet, then the delegate set in Start (HostUpdate or
 * ConectUpdate), then CheckMotion, and refreshes target_dis last, so decisions use last frame's
 * distance. On the host, Stand picks a target and a move, writes its Move_Type into the animator's
 * Motion_ID and relays it with the SendMotionControlID RPC, while the target's entry number goes
 * out through SendTargetNumber. CheckMotion sets Motion_ID back to STAND once the animator leaves
 * Stand, so each ID works as a one-shot trigger.
 */
using UnityEngine;

/// <summary>
/// 愛魔の挙動を決めるスクリプト
/// </summary>
public class Love_AI : AI_Base
{
    /// <summary>
    /// Each member's integer value is what goes into the animator's Motion_ID and over RPC, so
    /// reordering members changes which motion every peer plays; PUNCH is 9, and Stand compares
    /// Motion_ID with 0 for STAND.
    /// </summary>
    public enum Move_Type
    {
        STAND,
        ROCKET_PUNCH,
        AERO_KICK,
        ROTATION_ATTACK,
        BEAM_ATTACK,
        TELEPOTATION,
        PROVOCATION,
        SEARCH,
        ROTATION,
        PUNCH,
        FLINCH,
        BIG_FLINCH,
        KNOCK_OUT,
        ENTRY,
        MOVE
    };

    public Move_Type state = Move_Type.ENTRY;
    delegate void deleUpdate();
    deleUpdate D_Update;
    deleUpdate HP_dele;
    public bool next_state;

    //AIのパラメータ↓↓
    public float punch_add_time = 2.0f;
    /// <summary>
    /// Each *_add_time is a countdown that Stand lowers by 0.01 per call while its condition holds;
    /// the move fires once it drops below zero and it is reloaded from the matching *_cool_time.
    /// The step is per call, not per second, so 2.0 lasts roughly 200 qualifying Stand frames.
    /// </summary>
    public float punch_cool_time = 2.0f;
    public float rocket_punch_add_time = 3.0f;
    public float rocket_punch_cool_time = 3.0f;
    public float aero_kick_add_time = 2.0f;
    public float aero_kick_cool_time = 2.0f;
    public float rotation_attack_add_time = 2.0f;
    public float rotation_attack_cool_time = 2.0f;
    public float beam_attack_add_time = 5.0f;
    public float beam_attack_cool_time = 5.0f;
    public float telepotation_add_time = 7.0f;
    public float telepotation_cool_time = 7.0f;
    /// <summary>
    /// The least angle, in degrees, that AngleToTarget takes as facing the target.
    /// </summary>
    const float min_target_angle = 60.0f;
    /// <summary>
    /// switchTarget lowers this by 0.01 per Stand call; below zero it resets to a fixed 10, not to
    /// the inspector value, and clears search_flag.
    /// </summary>
    public float search_time = 10.0f;

    /// <summary>
    /// World-unit thresholds compared with target_dis: close moves fire under their distance, while
    /// rocket punch and teleport treat theirs as a lower bound.
    /// </summary>
    public float punch_dis = 20.0f;
    public float rocket_punch_dis = 30.0f;
    public float aero_kick_dis = 15.0f;
    public float rotation_attack_dis = 20.0f;
    public float beam_attack_dis = 30.0f;
    public float telepotation_dis = 40.0f;

    /// <summary>
    /// While true, setTargetPlayer skips selection; switchTarget clears it when search_time runs
    /// out.
    /// </summary>
    bool search_flag = false;
    int search_mode = 0;
    Animator Love_Animator;
    float telepotation_time = 0.0f;
    bool stand_flag = false;
    /// <summary>
    /// Written at the end of Update, so HostUpdate and Stand read the previous frame's distance.
    /// </summary>
    float target_dis = 0.0f;
    /// <summary>
    /// 0, 1 or 2, choosing punch, aero kick or rotation attack; rerolled after each of those, after
    /// a rocket punch and after a teleport.
    /// </summary>
    public int skill_lot = 0;
    public int trancelate_lot = 0;

    //オブジェクトのパラメータ↓↓
    public GameObject rocket_punch_object;
    /// <summary>
    /// Each attack object receives AttackFlag true when its move starts and false when it ends.
    /// </summary>
    public GameObject cloak_object;
    public GameObject punch_object;
    public GameObject aero_kick_object;
    public GameObject beam_object;
    public GameObject guard_object;
    public GameObject Hand_object;

    //現在行っているモーション↓
    protected float Motion_Timer;

    //ターゲットのエントリーナンバー↓
    private int Target_E_Number;
    /// <summary>
    /// Entry number last resolved by Conect_SelectTarget; a peer rescans players only when
    /// Target_E_Number differs from it.
    /// </summary>
    private int Last_Target_Number;
    /// <summary>
    /// Read from the GameData added in Start: 0 selects HostUpdate and 1 ConectUpdate.
    /// </summary>
    private int CONECT_TYPE = -1;
    int Control_MotionID = -1;

    void Start()
    {
        init();
        Love_Animator = gameObject.GetComponent<Animator>();
        // The GameData is added here and read at once, so the mode is whatever connected_type
        // holds on a newly added component.
        GameData _data = gameObject.AddComponent<GameData>();
        CONECT_TYPE = _data.connected_type;
        // The int overload excludes the upper bound, giving 0, 1 or 2.
        skill_lot = Random.Range(0, 3);
        guard_object.SendMessage("setFlug", true);

        // Must follow the CONECT_TYPE read, since the switch depends on it.
        SetUpdateDelegate();
    }

    void Update()
    {
        playerSet();

        D_Update();

        // Runs after D_Update, so a Motion_ID set by Stand this frame survives until the animator
        // leaves Stand.
        CheckMotion();

        if (targets != null)
        {
            target_dis = Vector3.Distance(gameObject.transform.position, targets.transform.position);
        }

    }

    private void SetUpdateDelegate()
    {
        // Any value other than 0 or 1 leaves D_Update unassigned.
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


    void ConectUpdate()
    {
        // Peers make no decisions; they follow the host's target number, and motions arrive
        // through SendMotionControlID.
        Conect_SelectTarget();
    }

    void HostUpdate()
    {
        // At zero or less HP the knockout motion is set and relayed every frame, and the rest,
        // including CheckPosition, is skipped.
        if (enemy_status.hp <= 0)
        {
            Love_Animator.SetInteger("Motion_ID", (int)Move_Type.KNOCK_OUT);
            networkView.RPC("SendMotionControlID", RPCMode.Others, (int)Move_Type.KNOCK_OUT);
            return;
        }

        AnimatorStateInfo stateInfo = Love_Animator.GetCurrentAnimatorStateInfo(0); // 基本レイヤーの現在のステートを取得する
        if (stateInfo.IsName("Base Layer.Stand"))  // ベースレイヤーのStringが"Stand"のとき
        {
            Stand();
        }
        else if (stateInfo.IsName("Base Layer.Move"))
        {
            target_Rotaion();
            // Moves 6 units per second along local forward after easing toward the target.
            gameObject.transform.Translate(0, 0, 6 * Time.deltaTime);
        }
        CheckPosition();
    }


    //StandStateに移行したら、ターゲットを設定し、行動を決める

    void Stand()
    {
        Debug.Log("stand_flag_true");
        // Runs on every Stand call while search_flag is false, so the nearest player can change
        // from frame to frame.
        setTargetPlayer();

        switchTarget();

        // Turns gradually only while Motion_ID is still STAND, that is, no move is pending.
        if (Love_Animator.GetInteger("Motion_ID") == 0)
        {
            target_Rotaion();
        }

        // Gates every move and every countdown below; no timer ticks while this is false.
        if (AngleToTarget())
        {
            if (target_dis < punch_dis)
            {
                // Each close move needs range, an expired countdown and a matching skill_lot; a
                // timer below zero waits until its number comes up.
                punch_add_time -= 0.01f;

                if (skill_lot == 0 && punch_add_time < 0)
                {
                    Debug.Log("punch");
                    punch_add_time = punch_cool_time;

                    // Snaps to face the target, then keeps only yaw so the body stays upright;
                    // each move below does the same.
                    gameObject.transform.LookAt(targets.transform.position);
                    this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0);
                    Love_Animator.SetInteger("Motion_ID", (int)Move_Type.PUNCH);
                    networkView.RPC("SendMotionControlID", RPCMode.Others, (int)Move_Type.PUNCH);
                    skill_lot = Random.Range(0, 3);
                    return;
                }

            }
            if (target_dis < aero_kick_dis)
            {
                aero_kick_add_time -= 0.01f;

                if (skill_lot == 1 && aero_kick_add_time < 0)
                {
                    Debug.Log("aero_kick");
                    aero_kick_add_time = aero_kick_cool_time;

                    gameObject.transform.LookAt(targets.transform.position);
                    this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0);
                    Love_Animator.SetInteger("Motion_ID", (int)Move_Type.AERO_KICK);
                    networkView.RPC("SendMotionControlID", RPCMode.Others, (int)Move_Type.AERO_KICK);
                    skill_lot = Random.Range(0, 3);
                    return;
                }
            }

            if (target_dis < rotation_attack_dis)
            {
                rotation_attack_add_time -= 0.01f;

                if (skill_lot == 2 && rotation_attack_add_time < 0)
                {
                    Debug.Log("rotation_attack");
                    rotation_attack_add_time = rotation_attack_cool_time;

                    gameObject.transform.LookAt(targets.transform.position);
                    this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0);
                    Love_Animator.SetInteger("Motion_ID", (int)Move_Type.ROTATION_ATTACK);
                    networkView.RPC("SendMotionControlID", RPCMode.Others, (int)Move_Type.ROTATION_ATTACK);
                    skill_lot = Random.Range(0, 3);
                    return;
                }
            }

            // This countdown ticks on every facing call regardless of range, but the move fires
            // only beyond rocket_punch_dis, so it can fire on the first far call once expired.
            rocket_punch_add_time -= 0.01f;
            if (target_dis > rocket_punch_dis && rocket_punch_add_time < 0)
            {
                Debug.Log("rocket_punch");
                rocket_punch_add_time = rocket_punch_cool_time;

                gameObject.transform.LookAt(targets.transform.position);
                this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0);
                Love_Animator.SetInteger("Motion_ID", (int)Move_Type.ROCKET_PUNCH);
                networkView.RPC("SendMotionControlID", RPCMode.Others, (int)Move_Type.ROCKET_PUNCH);

                skill_lot = Random.Range(0, 3);
                return;
            }

            // Needs range and HP under 40% of max, e.g. below 200 when max_hp is 500; it has no
            // countdown, keeps skill_lot, and while it qualifies the teleport countdown does not
            // tick.
            if (target_dis < beam_attack_dis && enemy_status.hp < enemy_status.max_hp * 0.4f)
            {
                Debug.Log("beam_attack");

                gameObject.transform.LookAt(targets.transform.position);
                this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0);
                Love_Animator.SetInteger("Motion_ID", (int)Move_Type.BEAM_ATTACK);
                networkView.RPC("SendMotionControlID", RPCMode.Others, (int)Move_Type.BEAM_ATTACK);
            }
            else
            {
                telepotation_add_time -= 0.01f;
                // Either condition suffices: beyond telepotation_dis it fires at once, otherwise
                // after the countdown; no turn toward the target precedes it.
                if (target_dis > telepotation_dis || telepotation_add_time < 0)
                {
                    Debug.Log("telepotation");
                    telepotation_add_time = telepotation_cool_time;

                    Love_Animator.SetInteger("Motion_ID", (int)Move_Type.TELEPOTATION);
                    networkView.RPC("SendMotionControlID", RPCMode.Others, (int)Move_Type.TELEPOTATION);

                    skill_lot = Random.Range(0, 3);
                }
            }
        }
    }

    void SelectTarget()
    {
        // Sized for four players, matching the largest case.
        float[] dis = new float[4];

        // Picks the nearest player; strict comparisons give ties to the later index, so two
        // players both 10 away yield player[1]. Zero or more than four players match no selecting
        // case and targets keeps its previous value.
        switch (player.Length)
        {
            case 0:
                break;
            case 1:
                targets = player[0];
                break;
            case 2:
                for (int i = 0; i < player.Length; i++)
                {
                    dis[i] = Vector3.Distance(gameObject.transform.position, player[i].transform.position);
                }

                if (dis[0] < dis[1])
                {
                    targets = player[0];
                }
                else
                {
                    targets = player[1];
                }
                break;
            case 3:
                for (int i = 0; i < player.Length; i++)
                {
                    dis[i] = Vector3.Distance(gameObject.transform.position, player[i].transform.position);
                }

                if (dis[0] < Mathf.Min(dis[1], dis[2]))
                {
                    targets = player[0];
                }
                else if (dis[1] < dis[2])
                {
                    targets = player[1];
                }
                else
                {
                    targets = player[2];
                }
                break;
            case 4:
                for (int i = 0; i < player.Length; i++)
                {
                    dis[i] = Vector3.Distance(gameObject.transform.position, player[i].transform.position);
                }

                if (dis[0] < Mathf.Min(dis[1], Mathf.Min(dis[2], dis[3])))
                {
                    targets = player[0];
                }
                else if (dis[1] < Mathf.Min(dis[2], dis[3]))
                {
                    targets = player[1];
                }
                else if (dis[2] < dis[3])
                {
                    targets = player[2];
                }
                else
                {
                    targets = player[3];
                }
                break;
        }

        // The chosen target's entry number is sent to other peers so ConectUpdate finds the same
        // player.
        Player _p = targets.GetComponent<Player>();
        Target_E_Number = _p.entry_nubmer;
        networkView.RPC("SendTargetNumber", RPCMode.Others, Target_E_Number);
    }

    void Punch()
    {
        Debug.Log("Punch");
        punch_object.SendMessage("AttackFlag", true);
    }

    void Punch_end()
    {
        punch_object.SendMessage("AttackFlag", false);
    }

    void Rocket_Punch()
    {
        rocket_punch_object.SendMessage("AttackFlag", true);
        Debug.Log("rocket_punch_jikkou");
        // The hand grows to four times its size while the rocket punch is active; Rocket_Punch_end
        // restores it.
        Hand_object.transform.localScale = new Vector3(4, 4, 4);
    }

    void Rocket_Punch_end()
    {
        rocket_punch_object.SendMessage("AttackFlag", false);
        Hand_object.transform.localScale = new Vector3(1, 1, 1);
    }

    void Aero_Kick()
    {
        aero_kick_object.SendMessage("AttackFlag", true);
        // The collider is switched in step with the flag, so it is enabled only between start and
        // end.
        aero_kick_object.collider.enabled = true;
    }

    void Aero_Kick_end()
    {
        aero_kick_object.SendMessage("AttackFlag", false);
        aero_kick_object.collider.enabled = false;
    }

    void Rotation_Attack()
    {
        cloak_object.SendMessage("AttackFlag", true);
    }

    void Rotation_Attack_end()
    {
        cloak_object.SendMessage("AttackFlag", false);
    }

    void Beam_Attack()
    {
        // This local, found by tag, shadows the beam_object field, which is reached through this
        // on the next line.
        GameObject beam_object = GameObject.FindGameObjectWithTag("BeamObject");
        beam_object.SendMessage("BeamAppear");
        this.beam_object.SendMessage("AttackFlag", true);
    }

    void Beam_Attack_end()
    {
        Check_Beam();
    }

    void Damage_Init()
    {
        // Ends rocket punch, aero kick and beam; punch and rotation attack flags are left as they
        // are.
        Rocket_Punch_end();
        Aero_Kick_end();
        Beam_Attack_end();
    }

    void target_Rotaion()
    {
        // Turns 5% of the remaining angle per call, so the turn slows as it closes and its speed
        // depends on frame rate; the euler reset keeps only yaw.
        Quaternion TargetRotation = Quaternion.LookRotation(targets.transform.position - gameObject.transform.position);
        transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, TargetRotation, 0.05f);
        this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0);
    }
    void Conect_SelectTarget()
    {
        // If no player carries the received number, targets stays the same but the number is still
        // recorded, so no rescan happens until a different number arrives.
        if (Target_E_Number != Last_Target_Number)
        {
            for (int i = 0; i < player.Length; i++)
            {
                Player _p = player[i].GetComponent<Player>();
                if (Target_E_Number == _p.entry_nubmer)
                {
                    targets = player[i];
                    break;
                }
            }
            Last_Target_Number = Target_E_Number;
        }

    }

    bool AngleToTarget()
    {
        // The vector points from the target to this object, so the angle is 180 when facing the
        // target squarely and 0 when facing directly away; it returns true from 60 upward.
        float angle = Vector3.Angle((gameObject.transform.position - targets.transform.position), gameObject.transform.forward);
        if (angle >= min_target_angle)
        {
            return true;
        }
        return false;
    }

    protected void CheckPosition()
    {
        // A fixed world-unit distance; beyond it the base oneInstantiate is called.
        if (target_dis > 92)
        {
            oneInstantiate();
        }
    }

    void setTargetPlayer()
    {
        if (!search_flag)
        {
            // Only mode 0 selects; any other search_mode leaves targets alone.
            switch (search_mode)
            {
                case 0:
                    SelectTarget();
                    break;
                default:
                    break;
            }
        }
    }

    void switchTarget()
    {
        search_time -= 0.01f;
        if (search_time < 0)
        {
            search_time = 10.0f;
            search_flag = false;
        }
    }

    void Love_Telepoate()
    {
        Debug.Log("Tele");
        int tele_number = 0;
        switch (player.Length)
        {
            case 1:
                // Random.Range(-3, 0) on ints gives -3, -2 or -1, so tele_theta moves by -240,
                // -160 or -80, used as radians. The new spot lies on an ellipse around the player
                // with radius 10 in x and 40 in z, at this object's current height; theta 0 puts
                // it 10 units along +x.
                tele_theta += 80 * Random.Range(-3, 0);
                gameObject.transform.position = new Vector3(player[0].transform.position.x + 10 * Mathf.Cos(tele_theta), gameObject.transform.position.y, player[0].transform.position.z + 40 * Mathf.Sin(tele_theta));
                break;
            case 2:
                Debug.Log("2P Teleporte");
                // Centres on a random one of the players; the three- and four-player cases do the
                // same, and any other count leaves the position unchanged.
                tele_number = Random.Range(0, 2);
                tele_theta += 80 * Random.Range(-3, 0);
                gameObject.transform.position = new Vector3(player[tele_number].transform.position.x + 10 * Mathf.Cos(tele_theta), gameObject.transform.position.y, player[tele_number].transform.position.z + 40 * Mathf.Sin(tele_theta));
                break;
            case 3:
                Debug.Log("3P Teleporte");
                tele_number = Random.Range(0, 3);
                tele_theta += 80 * Random.Range(-3, 0);
                gameObject.transform.position = new Vector3(player[tele_number].transform.position.x + 10 * Mathf.Cos(tele_theta), gameObject.transform.position.y, player[tele_number].transform.position.z + 40 * Mathf.Sin(tele_theta));
                break;
            case 4:
                Debug.Log("4P Teleporte");
                tele_number = Random.Range(0, 4);
                tele_theta += 80 * Random.Range(-3, 0);
                gameObject.transform.position = new Vector3(player[tele_number].transform.position.x + 10 * Mathf.Cos(tele_theta), gameObject.transform.position.y, player[tele_number].transform.position.z + 40 * Mathf.Sin(tele_theta));
                break;
            default:
                break;
        }
    }

    void CheckMotion()
    {
        AnimatorStateInfo stateInfoS = Love_Animator.GetCurrentAnimatorStateInfo(0); // 基本レイヤーの現在のステートを取得する
        // Any state other than Stand clears Motion_ID, so a requested move is consumed once the
        // animator leaves Stand and does not retrigger on return.
        if (!stateInfoS.IsName("Base Layer.Stand"))
        {
            Love_Animator.SetInteger("Motion_ID", (int)Move_Type.STAND);
        }
    }

    void Check_Beam()
    {
        GameObject beam_object = GameObject.FindGameObjectWithTag("BeamObject");
        beam_object.SendMessage("BeamRemove");
        this.beam_object.SendMessage("AttackFlag", false);
    }

    void setFlinch()
    {
        Check_Beam();
        // Sets only the local animator; no RPC relays the flinch.
        Love_Animator.SetInteger("Motion_ID", (int)Move_Type.FLINCH);
    }

    void setBigFlinch()
    {
        Check_Beam();
        Love_Animator.SetInteger("Motion_ID", (int)Move_Type.BIG_FLINCH);
    }


    void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
    {
    }

    [RPC]
    void SendMotionControlID(int argID)
    {
        // Runs on receiving peers; their CheckMotion clears it the same way once their animator
        // leaves Stand.
        Control_MotionID = argID;
        Love_Animator.SetInteger("Motion_ID", Control_MotionID);
    }

    [RPC]
    void SendTargetNumber(int argNumber)
    {
        // Only stored; ConectUpdate resolves it to a player on the next Update.
        Target_E_Number = argNumber;
    }
}
