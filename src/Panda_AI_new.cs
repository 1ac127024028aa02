/*
 * Drives the panda boss through its Animator. While the boss is alive, Update reads the base layer
 * state and, when connected_type is 0, runs serverUpdate. The idle state periodically calls
 * Search, which picks a target, stores the follow-up in after_state and starts a turn toward the
 * target. Handlers such as setRotation, endRotation and setTear, invoked from outside the class,
 * advance the sequence and arm or disarm the hands, head and tail. The mood feel_state is derived
 * from the hp ratio each frame and sets how long the boss idles between searches.
 */
using UnityEngine;

public class Panda_AI_new : AI_Base {

    /// <summary>
    /// NON_TYPE is -1, so TEAR is 0 and the rest follow in order; these values are written to the
    /// Animator "ID" integer, so reordering members changes which animation each ID selects.
    /// </summary>
    public enum Move_Type
    {
        NON_TYPE = -1,
        TEAR,       //前足攻撃
        RUSH,       //突進
        TAIL,       //しっぽ攻撃
        MOVE,       //歩き
        KNIFE,      //針飛ばし
        SEARCH,     //索敵
        RIGHTROTATION,
        LEFTROTATION,
        STANDARD,
        FLINCH,     //ひるみ
        BIG_FLINCH, //強ひるみ
        MENACE,     //威嚇
        STOMACH,     //腹部
    }
    //次の行動が何であるかを格納
    public Move_Type state = Move_Type.STANDARD;

    public Animator panda_animator;
    private AnimatorStateInfo stateInfo;

    public Move_Type defore_state;      //ひとつ前の状態を格納してるよ！
    public Move_Type after_state;       //プレイヤーを見つけた後の行動を格納するよ

    //ネットワーク分岐
    private int net_type;
    //現在ターゲットにしてるエネルギータンク番号を格納する
    private int Target_E_Number;

    //ブレードの距離格納する
    public float tear_dis = 30f;
    public float knife_min_dis = 30f;
    public float knife_max_dis = 50f;

    //探知範囲を設定
    public float search_size = 60f;

    /// <summary>
    /// Search allows at most this many random walks in a row when no player is in range; the next
    /// such search stands idle and starts the count again.
    /// </summary>
    public int same_action_count_max = 2;
    private int gunner_count_max_b_s = 3;
    private int look_count_max_b_s = 3;
    private int gunner_count_max_s = 5;
    private int look_count_max_s = 5;

    public GameObject back_target;

    //パンダの各部位のオブジェクトを格納する//使うもの
    public GameObject headObject;
    public GameObject left_hand_object;
    public GameObject right_hand_object;
    public GameObject[] tailePoint;         //仮
    public GameObject taile_base;           //尻尾付け根。

    private float hp_data;      //HPの割合を格納する
    private int feel_state;
        
    private int gunner_count;   //独り客の時にガンナータイプを使う為
    private int look_count;     //プレイヤーに奇襲しないように
    private int same_action_count;  //同じ動きをしないように・・・
    private int standard_count = 1;
    private int standard_max_count = 1; //standard数
    private int standard_now_count;

    private bool look_change;   //前のターゲットと新しいターゲットが違かったら出現するエフェクトの為のフラグ

    private GameData gamedata;      //ゲームデータクラスを読み込む用
    private bool connected_flag;    //接続したか否かを格納する

    private float angle;    //角度を取る用。使い捨て。

    public float walk_spd = 6f; //歩くスピード
    public float rush_spd = 12f;//突進のスピード

    private bool walk_end_flag;
    private bool rush_end_flag;

    public int rush_max_count = 5;
    private int rush_now_count;

    private bool tail_hit_flag;

    private bool rotation_flag;     //回転ステート終了フラグ

    void Start()
    {
        init();
        gamedata = GameObject.FindWithTag("GameData").GetComponent<GameData>();
        // Only a connected_type of 0 runs the decision logic; any other value takes clientUpdate,
        // which does nothing.
        if(gamedata.connected_type ==0)
        {
            connected_flag = true;
        }else
        {
            connected_flag = false;
        }
        // Replaces any inspector-assigned array with every object tagged TailePoint, and all of
        // them start disarmed.
        tailePoint = GameObject.FindGameObjectsWithTag("TailePoint");
        for(int count = 0;count < tailePoint.Length;count++)
        {
            tailePoint[count].SendMessage("AttackFlag",false);
        }
        taile_base.SendMessage("AttackFlag",false);
    }

    void Update()
    {
        //現在のステートを格納する
        if(enemy_status.hp > 0)
        {
            //パンダのステートを格納
            stateInfo = panda_animator.GetCurrentAnimatorStateInfo(0);
            playerSet();
            if(connected_flag)
            {
                serverUpdate();
            }else
            {
                clientUpdate();
            }
        }
        // Example: hp 2500 of 4100 gives 0.61, which is mood 1; mood 0 starts at 70% and mood 2
        // below 35%. This runs even after death because it lies outside the hp check.
        hp_data = enemy_status.hp / enemy_status.max_hp;
        if(hp_data >= 0.7f)
        {
            feel_state = 0;
        }else if(hp_data >= 0.35f)
        {
            feel_state = 1;
        }else
        {
            feel_state = 2;
        }
    }

    //サーバーで処理する
    private void serverUpdate()
    {
        if(stateInfo.IsName("Base Layer.STANDARD"))
        {
            standard();
        }else if(stateInfo.IsName("Base Layer.WALK"))
        {
            // Walks straight along its facing and reselects a target each frame; walkEndFlag is
            // set only when a target is in range and walk_end_flag was raised.
            this.gameObject.transform.Translate(Vector3.forward * walk_spd * Time.deltaTime);
            SelectTarget();
            if(targets != null)
            {
                if(walk_end_flag)
                { 
                    panda_animator.SetBool("walkEndFlag",true);
                    walk_end_flag = false;
                }
            }
        }else if(stateInfo.IsName("Base Layer.RUSH"))
        {
            // The head is re-armed each RUSH frame. The rush ends when the head reports a hit
            // through getHeadDamge or when rush_now_count reaches rush_max_count, for example on
            // the fifth count with the default of 5.
            headObject.SendMessage("setFlag",true);
            this.gameObject.transform.Translate(Vector3.forward * rush_spd * Time.deltaTime);
            if(rush_end_flag)
            {
                panda_animator.SetBool("rushEndFlag",true);
                headObject.SendMessage("setFlag",false);
                rush_end_flag = false;
            }else if(rush_max_count == rush_now_count)
            {
                panda_animator.SetBool("rushEndFlag",true);
                headObject.SendMessage("setFlag",false);
                rush_end_flag = false;
            }
        }else if(stateInfo.IsName("Base Layer.RIGHT_ROTAITON") || stateInfo.IsName("Base Layer.LEFT_ROTAITON"))
        {
            // rotation_flag is set by an animation event and cleared when the next turn is chosen,
            // so each turn waits for its own event.
            if(rotation_flag)
            {
                target_Rotaion();
            }
        }
    }

    #region "__反応してくれるアニメーション設定"

    /// <summary>
    /// A new search runs only after the idle animation has looped standard_max_count times (once at
    /// first); the wait then set grows when hp is high, e.g. 3 loops at mood 0 and 1 at mood 2.
    /// </summary>
    private void standard()
    {
        if(standard_max_count == standard_now_count)
        {
            Search();
            if(feel_state == 0)
            {
                standard_max_count = standard_count * 3;
            }else if(feel_state == 1)
            {
                standard_max_count = standard_count * 2;
            }else
            {
                standard_max_count = standard_count;
            }
            standard_now_count = 0;
        }
    }

    //アニメーションが再生されたらstandard_nowを増やすよ
    private void getStandardCount()
    {
        standard_now_count++;
    }
    //standardに変更
    private void setStandard()
    {
        right_hand_object.SendMessage("AttackFlag",false);
        left_hand_object.SendMessage("AttackFlag",false);
        right_hand_object.collider.enabled = false;
        left_hand_object.collider.enabled = false;
        // Writing STANDARD to ID returns the boss to idle; both hands are disarmed and their
        // colliders switched off so contact while idle deals no damage.
        panda_animator.SetInteger("ID",(int)Move_Type.STANDARD);
        standard_now_count = 0;
    }


    //歩きスタート
    private void walkEndflag(int argFlag)
    {
        // 0 clears the flag and any other value raises it.
        if(argFlag == 0)
        {
            walk_end_flag = false;
        }else
        {
            walk_end_flag = true;
        }
    }

    //回数を格納
    //突進を開始されたら発動
    private void getRushCount()
    {
        rush_now_count ++;
        Debug.Log("runEnd");
    }

    private void setTear(int flag)
    {
        // Each swing arms exactly one hand: 0 the right, 1 the left, and 2 ends the attack through
        // setStandard; other values change nothing.
        if(flag == 0)
        {
            right_hand_object.SendMessage("AttackFlag" , true);
            left_hand_object.SendMessage("AttackFlag" , false);
            right_hand_object.collider.enabled = true;
            left_hand_object.collider.enabled = false;
        }else if(flag == 1)
        {
            right_hand_object.SendMessage("AttackFlag" , false);
            left_hand_object.SendMessage("AttackFlag" , true);
            right_hand_object.collider.enabled = false;
            left_hand_object.collider.enabled = true;
        }else if(flag == 2)
        {
            setStandard();
        }
    }

    private void setKnife()
    {
        for(int count = 0;count < tailePoint.Length;count ++)
        {
            tailePoint[count].SendMessage("AttackFlag",true);
        }
    }

    private void setRotation()
    {
        rotation_flag = true;
    }

    //奇襲の際の回転
    private void initRotation()
    {
        rotation_flag = false;
        // The angle is measured between (self minus target) and the right axis, so a value over 90
        // means the target lies to the right. For example, a target directly right gives 180 and
        // picks RIGHTROTATION.
        angle = Vector3.Angle(this.gameObject.transform.position - targets.transform.position,this.gameObject.transform.right);
        if(angle > 90)
        {
            panda_animator.SetInteger("ID", (int)Move_Type.RIGHTROTATION);
        }else
        {
            panda_animator.SetInteger("ID", (int)Move_Type.LEFTROTATION);
        }
    }

    /// <summary>
    /// Called when the turn ends to start the chosen follow-up; TAIL arms the tail base and then
    /// plays the TAIL animation.
    /// </summary>
    private void endRotation()
    {
        // Any other after_state, KNIFE for example, leaves ID unchanged.
        switch(after_state)
        {
            case Move_Type.MOVE:
            panda_animator.SetInteger("ID", (int)Move_Type.MOVE);
            break;
            case Move_Type.TEAR:
            panda_animator.SetInteger("ID", (int)Move_Type.TEAR);
            break;
            case Move_Type.RUSH:
            // Resets the rush counter so the max-count check in serverUpdate starts fresh.
            rush_now_count = 0;
            panda_animator.SetInteger("ID", (int)Move_Type.RUSH);
            break;
            case Move_Type.TAIL:
            taile_base.collider.enabled = true;
            taile_base.SendMessage("AttackFlag",true);
            panda_animator.SetInteger("ID", (int)Move_Type.TAIL);
            break;
        }
    }


    private void target_Rotaion()
    {
        // Slerp with t 0.1 closes a tenth of the remaining angle per frame, so a 60 degree offset
        // becomes 54 after one frame; the next line keeps only the yaw so the boss stays upright.
        Quaternion fromToRotation = Quaternion.LookRotation(targets.transform.position - this.gameObject.transform.position);
        transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation,fromToRotation,0.1f);
        transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
    }

    //基本索敵　背後優先
    private void standardSelect()
    {
        // The radius starts at search_size, and each closer player shrinks it, so the nearest
        // player within range decides the result.
        float range = search_size;
        targets = null;     //ターゲットリセット
        back_target =null;  //背後攻撃リセット

        for(int player_count = 0;player_count < player.Length;player_count++)
        {
            // A player ahead or to the side gives an angle of 90 or more (directly ahead gives
            // 180) and becomes targets. A nearer player behind clears targets and becomes
            // back_target, so targets ends non-null only when the nearest player is not behind.
            angle = Vector3.Angle(this.gameObject.transform.position - player[player_count].transform.position,this.gameObject.transform.forward);
            if(angle >= 90)
            {
                if(range > Vector3.Distance(this.gameObject.transform.position,player[player_count].transform.position))
                {
                    range = Vector3.Distance(this.gameObject.transform.position,player[player_count].transform.position);
                    targets = player[player_count];
                }
            }else
            {
                if(range > Vector3.Distance(this.gameObject.transform.position,player[player_count].transform.position))
                {
                    range = Vector3.Distance(this.gameObject.transform.position,player[player_count].transform.position);
                    back_target = player[player_count];
                    targets = null;
                }
            }
        }
    }
    #endregion
    ///索敵用関数
    ///stateInfoによって使い分けてください
    private void SelectTarget()
    {
        if(feel_state  == 0)
        {
            standardSelect();
        }else
        {
            standardSelect();
        }
    }
    private void Search()
    {
        net_type = 0;
           SelectTarget();
           // With no player in range, the walk target is any player chosen regardless of
           // search_size, and the boss turns toward it before walking.
           if(targets == null && back_target == null)
           {
               if(same_action_count < same_action_count_max)
               {
                   same_action_count++;
                   after_state = Move_Type.MOVE;
                   SelectMovePoint();
                   if(targets != null)
                   {//ターゲットをプレイヤーに向ける
                        initRotation();
                   }
               }else
               {
                   same_action_count = 0;
               }
             }else                                          //初期設定
             {
                 // The nearest player in range is behind, so the boss turns toward it and then
                 // uses the tail.
                 if(targets == null && back_target != null)
                 {
                    Debug.Log("talie");
                     Player target_player = back_target.GetComponent<Player>();
                     // The target must carry a Player component; otherwise GetComponent returns
                     // null and reading entry_nubmer throws.
                     Target_E_Number = target_player.entry_nubmer;  
                     float dis = Vector3.Distance(this.gameObject.transform.position,back_target.transform.position);
                     after_state = Move_Type.TAIL;
                     targets = back_target;
                     tail_hit_flag = false;
                     initRotation();
                 }else
                 {
                          Debug.Log("other");
                     Player target_player = targets.GetComponent<Player>();
                     Target_E_Number = target_player.entry_nubmer;
                     
                                              float dis = Vector3.Distance(this.gameObject.transform.position,targets.transform.position);
                 // With the defaults 30 and 50: under 30 starts a tear, strictly between 30 and 50
                 // starts the knife at once without a turn, and exactly 30, exactly 50 or beyond
                 // 50 fall through to a rush. For example, 40 gives knife and 30 gives rush.
                 if(dis < tear_dis)
                 {
                     after_state = Move_Type.TEAR;
                     initRotation();
                 }else if(knife_min_dis < dis && dis < knife_max_dis)
                 {//特殊ステートに入りっぱなし！
                     state = Move_Type.KNIFE;
                     for(int count = 0;count <tailePoint.Length;count ++)
                     {
                        tailePoint[count].SendMessage("AttackFlag",true);
                     }
                     panda_animator.SetInteger("ID", (int)Move_Type.KNIFE);
                 }else
                 {
                     after_state = Move_Type.RUSH;
                     initRotation();
                 }
                 }
             }
    }

    private void SelectMovePoint()
    {
        // Random.Range with ints excludes its upper bound, so the pick is among the first four
        // players at most; with no players targets stays null and Search skips the turn.
        if(player.Length == 1)
        {
            targets = player[0];
        }else if(player.Length == 2)
        {
            int i = UnityEngine.Random.Range(0,2);
            targets = player[i];
        }else if(player.Length == 3)
        {
            int i = UnityEngine.Random.Range(0,3);
            targets = player[i];
        }else if(player.Length >= 4)
        {
            int i = UnityEngine.Random.Range(0,4);
            targets = player[i];
        }
    }

    private void getHeadDamge()
    {
        // Set when Panda_head reports a hit, and the next RUSH frame ends the rush.
        rush_end_flag = true;
    }

    ///今回これを使っているのは他のプレイヤーの見た目のパンダだから　見つける・・・攻撃をするとかそういう処理はしないよ
    private void othersDoing()
    {

    }

    private void clientUpdate()
    {

    }
}
