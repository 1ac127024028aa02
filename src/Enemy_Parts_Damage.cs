/*
 * Models one damageable part of an enemy. getDamage reduces incoming damage by a percentage cut,
 * passes the reduced amount to the shared Enemy_StatusKeeper and subtracts it from the part's own
 * hp, then raises damage_flag. The next Update spawns the stage's damage effect and sound and
 * calls breakParts, which refills a broken part at 80% of its last maximum. The hit flag and part
 * hp are mirrored to other peers through RPCs.
 */
using UnityEngine;

public class Enemy_Parts_Damage : MonoBehaviour {
    public Enemy_StatusKeeper enemy_status;     //エネミーのステータスキーパーを格納する
    public float cutDamage = 1.0f;              //カット率
    public float parts_hp = 100.0f;             //パーツのＨＰ
    private float parts_max_hp = 100.0f;        //パーツの最大ＨＰを格納する

    
    private float max_cutGamage;



    private GameObject damageParticle;        //パーティクル格納用
    public GameObject audio_pre;            //サウンド用プレハブ格納用
    private bool damage_flag;               //最初のパーティクルをセットするためのフラグだよ

    public GameObject breakParticle;            //壊れたときのパーティクルだよ

    public GameObject score_object;             //得点表

    //これはいるもの
    void Start()
    {
        audio_pre = Resources.Load("PreFab/AudioPre/AudioPre")as GameObject;

        //敵ステータスがnullの場合にシーン上から格納するよ
        if(!enemy_status)
        {
            enemy_status = GameObject.FindWithTag("EnemyBase").GetComponent<Enemy_StatusKeeper>();
        }
        
        //カットの割合がマイナスの場合プラスにする
        if(cutDamage < 0)
        {
            // A negative cut would increase damage in getDamage, so the sign is flipped to keep it
            // a reduction.
            cutDamage *= -1;
        }


        //最初のダメージエフェクトを格納するよ

        if(Application.loadedLevelName == "NimdaStage" || Application.loadedLevelName == "IkaTakoTestScene")
        {
            // Scenes other than these leave damageParticle null, and Update then skips both the
            // effect and the sound.
            damageParticle = Resources.Load("Effect/NimdaEffect")as GameObject;
        }else if(Application.loadedLevelName == "LoveLetterStage" || Application.loadedLevelName == "IkaTakoTestScene") 
        {
            damageParticle = Resources.Load("Effect/LoveEffect")as GameObject;
        }else if(Application.loadedLevelName == "PandaStage")
        {
            damageParticle = Resources.Load("Effect/PandaEffect")as GameObject;
        }


        // The inspector values become the baselines that breakParts scales down on each break.
        parts_max_hp = parts_hp;
        max_cutGamage = cutDamage;

        
        breakParticle = Resources.Load("Effect/BreakSample") as GameObject;

        score_object = GameObject.FindWithTag("Score");
    }

    void Update()
    {
        //ダメージを受けていたらだめーじパーティクル（消えるやつ）を格納するよ
        if(damage_flag)
        {
            if(damageParticle != null)
            {
                Instantiate(damageParticle,this.gameObject.transform.position , this.gameObject.transform.rotation);

                //サウンドを鳴らすよ！！
                GameObject audio = Instantiate(audio_pre,this.gameObject.transform.position , this.gameObject.transform.rotation)as GameObject;
                audio.SendMessage("setInitPlay","SE/damage03");
                audio.SendMessage("sePlay");
                
            }
            breakParts();
            damage_flag = false;
        }
    }


    //ダメージの計算エリア
    private void getDamage(float argDamage)
    {
        // Example: 50 damage with cutDamage 10 gives 50 - 50 * 0.1 = 45, applied to both the enemy
        // and this part.
        float dmage = argDamage - argDamage * (cutDamage / 100);
        enemy_status.getDamage(dmage);
        parts_hp -= dmage ;             //ダメージ受けたらダメージ切られてる割合+計算式
        damage_flag = true;

        //ＨＰが０以下だったら壊しの得点に加算するよ
        if(parts_hp < 0 && score_object != null)
        {
            // The test is strictly below zero, so a part left at exactly 0 neither scores nor
            // breaks.
            score_object.SendMessage("addBreakPoint");
        }

        // Other peers receive the hit flag and new part hp, so their Update plays the effect too.
        networkView.RPC("setParticle",RPCMode.Others, damage_flag);
        networkView.RPC("setPartsHP",RPCMode.Others , this.parts_hp);
    }



    //0になったら最初にした割合に落ち着く感じ
    private void breakParts()
    {
        if(parts_hp < 0)
        {

            //壊れてエフェクト
            if(breakParticle != null)
            {
                Instantiate(breakParticle , this.gameObject.transform.position , this.gameObject.transform.rotation);
            }
            // Example: a part with 100 hp and cut 10 comes back at 80 hp and cut 8, then at 64 and
            // 6.4 after the next break, so each break leaves it weaker and less shielded.
            parts_hp = parts_max_hp * 0.8f;      
            parts_max_hp = parts_hp;
            cutDamage = max_cutGamage * 0.8f;
            max_cutGamage = cutDamage;
        }
    }

    [RPC]
    private void setParticle(bool argDamage_flag)
    {
        damage_flag = argDamage_flag;
    }

    [RPC]
    private void setPartsHP(float argHp)
    {
        parts_hp = argHp;
    }
}
