/*
 * Holds the enemy's shared health and the combat state derived from it. getDamage is the entry
 * point: it applies the combo multiplier from Combo_Process, reports points to the score object,
 * fills the pile meter and the hitting player's heat slot, and flags the change. Update then
 * broadcasts hp, pile and heat values to other peers, drains the pile meter, may trigger a flinch,
 * handles death, and slides in an hp bar that OnGUI draws at the 75, 50 and 25 percent thresholds.
 * Start scales max_hp and the pile limit by party size.
 */
using UnityEngine;

public class Enemy_StatusKeeper : MonoBehaviour {
    public float hp ;		//ライフ
    public float max_hp = 100.0f; //HP最大値
////////////////////
///手当たり次第用
////////////////////
    private Texture2D[] hp_ui = new Texture2D[3];
    public float pile_damage;       //手当たり状態でたまっていくダメージ
    public float pile_damage_max;   //手当たり状態でたまっていくダメージの最大値
    public bool pile_flag;          //手当たり状態かどうか
    public int pile_Damage_count = 3;   //ステートに行く回数を減らすのに用いる
    private bool damaga_Flag;       //プレイヤーにhpを送る用
    protected bool dead_particle_enable;    //デッドパーティクルがでてるかどうか
    protected GameObject dead_particle;     //ステージで読み込みたいパーティクル
    public float dead_add_time = 1.1f;      //死ぬ時間を長くするための
    private bool pile_check_Flug;           //プレイヤーに更新されたかどうか

    //エナジー破壊用
    public int damage_player_number;    //ダメージを受けたプレイヤーをカウント

    //コンボ用
    private float before_damege_time;     //ダメージを受けたときの時間
    private int combo_count;        //コンボのカウント用

    //コンボダメージゲージの変数

    public float beforePoint;

    //Enemy_Damageを格納
    public float damage_factor = 1;
    //HPゲージ
    public int hp_count;
    private UiAnimation ui_animation;
    private bool hp_draw_flag;
    public Rect hp_rect;
    //ボスのヒートステートのフラグの割合
    public float[] heatpoint = new float[4];
    //ボスのヒートステートの切り変わるポイント
    public float heatOverPoint = 100;
    //ダメージ数格納用
    private GameData game_data;
    //ボスのヒートステートモードオブジェクト格納用
    public int heatNumber;

    //ミナゴロシ用のデータを格納
    public GameObject score;

    //これはいるもの
    void Start()
    {
        game_data = gameObject.AddComponent<GameData>();
        int count_members = game_data.load_MemberCount();
        // Example: with a member count of 2 and an inspector max_hp of 100, max_hp becomes 4100
        // and pile_damage_max rises by 800.
        max_hp += 2000 * count_members;
        hp = max_hp;
        pile_damage_max += 400 * count_members;

        if(Application.loadedLevelName == "NimdaStage")
        {
            dead_particle = Resources.Load("PreFab/Enemy/Dead_ParticleNimda") as GameObject;
        }else if(Application.loadedLevelName == "LoveLetterStage")
        {
            dead_particle = Resources.Load("PreFab/Enemy/Dead_ParticleLove") as GameObject;
        }else if(Application.loadedLevelName == "PandaStage")
        {
            dead_particle = Resources.Load("PreFab/Enemy/Dead_ParticlePanda") as GameObject;
        }

        ui_animation = gameObject.AddComponent<UiAnimation>();
        ui_animation.setAnimationSpd(3f);
        hp_ui[0] = Resources.Load("Texture/Enemy/enemy_life75") as Texture2D;
        hp_ui[1] = Resources.Load("Texture/Enemy/enemy_life50") as Texture2D;
        hp_ui[2] = Resources.Load("Texture/Enemy/enemy_life25") as Texture2D;
        // x is -80% of the screen width and the width 50%, so the bar sits fully off the left edge
        // until hp_draw starts a slide.
        hp_rect = new Rect(-80*Screen.width/100,17.5f*Screen.height/100,50*Screen.width/100,10*Screen.height/100);
        
        //ミナゴロシで使う
        score = GameObject.FindWithTag("Score");

    }

    void Update()
    {
        //手当たり次第計算する
        pile_calcu();

        //ダメージ計算された後だった場合に入るよ
        if(damaga_Flag)
        {
            // Sent only on the frame after damage; sendHp also runs Combo_Process on each
            // receiving peer.
            networkView.RPC("sendHp",RPCMode.Others,hp);
            networkView.RPC("sendPileDamage", RPCMode.Others , pile_damage);
            networkView.RPC("sendPileCheckFlug",RPCMode.Others,pile_check_Flug);
            networkView.RPC("sendHeat1",RPCMode.Others,heatpoint[0]);
            networkView.RPC("sendHeat2",RPCMode.Others,heatpoint[1]);
            networkView.RPC("sendHeat3",RPCMode.Others,heatpoint[2]);
            networkView.RPC("sendHeat4",RPCMode.Others,heatpoint[3]);
            damaga_Flag = false;
        }


        //手当たり状態に入るステートのフラグを計算する
        pileTrriger();
        

        //死んだら
        if(hp <= 0)
        {
            //ダメージを与えたプレイヤーに破壊の数を送る
            GameObject[] playerobj = GameObject.FindGameObjectsWithTag("MainCamera");
            foreach(GameObject obj in playerobj)
            {
                obj.SendMessage("setDestoryNumber",damage_player_number);
            }

            GameObject[] deadobj = GameObject.FindGameObjectsWithTag("dead");
            foreach(GameObject obj in deadobj)
            {
                obj.SendMessage("setDestoryNumber",damage_player_number);
            }
            // This block runs every frame while hp is at or below zero, but dead_particle_enable
            // limits the particle and the lossPoint message to one.
            Destroy(this.gameObject,dead_add_time);
            if(!dead_particle_enable)
            {
                Instantiate(dead_particle , this.gameObject.transform.position , Quaternion.identity);
                dead_particle_enable = true;

                //ミナゴロシ
                score.SendMessage("lossPoint");
            }
        }

        //HP
        hp_draw();
        if(hp_draw_flag)
        {
            ui_animation.calculateSlide();
            ui_animation.sideSlide(ref hp_rect);
            if(!ui_animation.getAnimation_flag())
            {
                hp_draw_flag = false;
            }
        }

    }
    void OnGUI()
    {
        if(hp_draw_flag)
        {
            // hp_count runs 1 to 3 as hp falls below 75%, 50% and 25%; at 0 this index would be
            // -1, so hp_draw_flag must only be set after hp_count is raised.
            GUI.DrawTexture(hp_rect,hp_ui[hp_count - 1]);
        }
    }

    //ダメージを受けた後の処理、データを送る順番、計算式、手当たり次第の処理
    public void getDamage(float argDamage)
    {
        //コンボ計算
        Combo_Process();


        //計算が終わったらプレイヤーに送る用のフラグを建てる
        damaga_Flag = true;

        //倍悪タイプの計算をする前に以前のＨＰ情報を格納する
        beforePoint = hp;
    
        // damage_factor is the multiplier Combo_Process has just set; the score value below is
        // this product truncated to int.
        hp -= argDamage * damage_factor;


        //ミナゴロシしまーす
        if(beforePoint >= 0)
        {
            // Example: beforePoint 30 and a hit of 50 at factor 1.2 leave hp at -30 and send
            // addPointEnd with 60; a hit landing when hp was already negative scores nothing.
            if(hp <= 0)
            {
                score.SendMessage("addPointEnd" , (int)(argDamage * damage_factor));
            }else
            {
                score.SendMessage("addPoint" , (int)(argDamage * damage_factor));
            }
        }

        //１フレームごとにダメージ係数を初期化するようにしとくと楽
        damage_factor = 1;

        //フラグがたってなかったらpile_damageに追加
        //針飛ばし対策
        if(!pile_flag)
        {
            // The raw argDamage is added without the combo factor, and hits landing between a
            // flinch and pileInit do not fill the meter.
            pile_damage += argDamage;
        }

        //ボスヒートモード計算する
        heatCalcu(argDamage);
 
        //計算した後のＨＰにしたうえで大きくフラグたて
        pile_check_Flug = true;
    }


	//手当たり計算してる
	private void pile_calcu()
	{
		// Drains 0.5 per second and is floored at zero.
		pile_damage -= 0.5f * Time.deltaTime;
		if(pile_damage < 0)
		{
			pile_damage = 0;
		}		
	}


	//ふっと行く用
	public void pileInit()
	{
        pile_flag = false;
		// The countdown is restored to 3 only once it has reached zero, that is after a big
		// flinch.
		if(pile_Damage_count == 0)
		{
			pile_Damage_count = 3;
		}
    }


    private void checkPile()
    {
        Debug.Log("sdfasfd");
        gameObject.SendMessage("pileInit");
    }

    /// <summary>
    /// Records the last player to hit and mirrors it; this number picks the heat slot and is
    /// reported to players on death.
    /// </summary>
    private void setAttackNumber(int argNumber)
    {
        damage_player_number = argNumber;
        networkView.RPC("sendAttackPlayerNumber",RPCMode.Others,damage_player_number);
    }

    //手当たり次第に入るステートへ入る計算
    private void pileTrriger()
    {
        // Fires only after at least one hit and when the meter exceeds its limit. With
        // pile_Damage_count 3, the first two triggers send setFlinch and the third setBigFlinch,
        // and the meter restarts at 0 each time.
        if(pile_check_Flug && pile_damage > pile_damage_max)
        {
            pile_Damage_count --;
            pile_damage = 0;
            pile_flag = true;

            if(pile_Damage_count == 0)
            {
                gameObject.SendMessage("setBigFlinch");
            }else
            {
                gameObject.SendMessage("setFlinch");
            }

        }
    }

    //ダメージ表現
    private void hp_draw()
    {
        //割合にすると敵による
        float hp_ratio = hp / max_hp;
 		// Example: with max_hp 4100, hp 1500 gives a ratio of about 0.37, which selects the 50%
 		// band; hp_count 2 makes OnGUI draw hp_ui[1].
 		if(hp_ratio < 0.25f)
        {
            // Each band raises the count to its own number, so a large hit that skips a band shows
            // the lower band's bar.
            if(hp_count < 3)
            {
                hp_count = 3;
                hp_draw_flag = true;
                ui_animation.setSlideAnimation(-80f,0f);
            }
        }else if(hp_ratio < 0.5f)
        {
            if(hp_count < 2)
            {
                hp_count = 2;
                hp_draw_flag = true;
                ui_animation.setSlideAnimation(-80f,0f);
            }
        }else if(hp_ratio < 0.75f)
		{
			if(hp_count < 1)
            {
                hp_count = 1;
                hp_draw_flag = true;
                ui_animation.setSlideAnimation(-80f,0f);
            }
        }

    }

    //コンボ計算
    private void Combo_Process()
    {
        //リストの追加
        Combo_GUI Combo = GameObject.FindWithTag("ComboGUI").GetComponent<Combo_GUI>();
        Combo.GetCombo();

        // before_damege_time starts at 0, so the first hit sees the whole time since the game
        // started and counts as a fresh combo.
        float timer = Time.time - before_damege_time;
        
        ///0.5秒以上たっていたら
        //コンボカウントリセット
        if(timer > 0.5f)
        {
            // Example, hits 0.3 s apart: the first sets count 1 at factor 1, the second count 2 at
            // 1.2, the third resets count to 0 at 1.5, and a fourth gets 1.2 again. A gap of
            // exactly 0.5 s neither resets nor adds a bonus.
            combo_count = 0;
        }


        ///0秒後
        if(combo_count == 0)
        {
            combo_count ++;
        }

        ///0.5秒以内
        if(timer < 0.5f)
        {
            ///1の後
            if(combo_count == 1)
            {
                combo_count ++;
                damage_factor = 1.2f;
            }
            ///2の後
            else if(combo_count == 2)
            {
                combo_count = 0;
                damage_factor = 1.5f;
            }
        }
        before_damege_time = Time.time;
    }


    //ボスの感情ステートモードでの処理
    public bool enableHeatOverPoint()
    {
        // Returns true for the first slot whose damage exceeds heatOverPoint; heatNumber is that
        // slot's 1-based number, and heatInit makes every peer, this one included, zero all slots.
        for(int i = 0;i < heatpoint.Length;i++)
        {
            if(heatOverPoint < heatpoint[i])
            {
                heatNumber = i + 1;
                heatInit();
                return true;
            }
        }
        return false;
    }
    //ヒートモードレベルチェンジ
    private void heatInit()
    {
        networkView.RPC("SendHeatInit",RPCMode.All);
    }


    //ヒートモード計算用
    public void heatCalcu(float argDamage)
    {
        // damage_player_number is 1-based; a value outside the array's range throws. The raw
        // damage is added without the combo factor.
        heatpoint [damage_player_number-1] += argDamage;
    }

/////////////

    public int getHeatObjectNumber()
    {
        return heatNumber;
    }

///////////////
    //told to send status to other player
    
    //to give HP to players
    [RPC]
    private void sendHp(float arghp)
    {
        // Receiving peers take the host's hp, step their own combo display, then discard the
        // multiplier that Combo_Process set.
        hp = arghp;
        Combo_Process();
        damage_factor = 1;
    }
    //to give player number that player gave damage
    [RPC]
    private void sendAttackPlayerNumber(int argNumber)
    {
        damage_player_number = argNumber;
    }

    //to give pile_damage to player
    [RPC]
    private void sendPileDamage(float argDamage)
    {
        pile_damage = argDamage ;
    }
    
    //to give pile_state 
    [RPC]
    private void sendPileCheckFlug(bool argFlug)
    {
        pile_check_Flug = argFlug;
    }

    [RPC]
    private void sendHeat1 (float argPoint)
    {
        heatpoint[0] = argPoint; 
    }
    [RPC]
    private void sendHeat2 (float argPoint)
    {
        heatpoint[1] = argPoint;
    }
    [RPC]
    private void sendHeat3 (float argPoint)
    {
        heatpoint[2] = argPoint;
    }
    [RPC]
    private void sendHeat4 (float argPoint)
    {
        heatpoint[3] = argPoint;
    }

    [RPC]
    private void SendHeatInit ()
    {
        for(int count = 0;count < heatpoint.Length;count ++)
        heatpoint[count] = 0;
    }
}
