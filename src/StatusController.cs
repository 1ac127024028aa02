/*
 * Base class for items that grant a timed boost earned by moving. Subclasses fill the update
 * delegate, usually with checkEnable followed by their own mainUpdate. While the boost is off,
 * checkEnable adds up the distance moved each frame; once the total passes max_move_size, it turns
 * enable_flag on for enable_add_time seconds. While the boost is on, it only waits for the boost
 * to expire. effectDraw, called from a subclass's OnGUI, draws a pulsing full-screen tint while
 * the boost lasts.
 */
using UnityEngine;

public class StatusController : MonoBehaviour
{
    //停止しているアイテム用
    protected delegate void delegateUpdate();
    /// <summary>
    /// Subclasses assign this delegate and call it; Update here does not call it.
    /// </summary>
    protected delegateUpdate update;

    public float enable_add_time  = 10.0f;
    public float up_point         = 1.50f;        //プレイヤの攻撃力，移動速度を増幅

    public float max_move_size    = 150.0f;        //強化までに必要な動いた距離

    protected bool enable_flag    = false;        //有効かどうか
    /// <summary>
    /// Holds the absolute Time.time at which the boost ends, set to the current time plus
    /// enable_add_time.
    /// </summary>
    protected float enable_time   = 0.0f;         //強化してから何秒かを図る
    protected float now_move_point = 0;           //現在動いた距離

    /// <summary>
    /// Position at the previous checkEnable call, so each call measures only the step taken since
    /// then.
    /// </summary>
    Vector3 start_pos;                            //max_move_size動いたか，前回のフレームを比べる

    protected Texture2D effect_img;
    protected Rect effect_rect;

    UiAnimation ui_animation;


    float effect_alpha    = 1.0f;
    bool effect_alphaFlag = false;
    float green_point     = 0.0f;
    bool green_falg       = false;


    protected void Start ()
    {
        ui_animation = this.gameObject.AddComponent<UiAnimation>();
        ui_animation.setAnimationSpd(2.0f);
        this.start_pos = this.gameObject.transform.position;

        effect_img    = Resources.Load("Texture/Player/stateup") as Texture2D;
        effect_rect   = new Rect(0, 0, Screen.width, Screen.height);
    }
    void Update()
    {

    }
    public void setFlag(bool argFlag)           //強化毎に有効かどうかを入れる
    {
        enable_flag = argFlag;
    }
    public void effectDraw()
    {
        if (enable_flag)
        {
            GUI.depth = 5;
            // The colour is (1 - g, 1, 1 - g/2, alpha): at green_point 1 it is (0, 1, 0.5), a
            // green-cyan tint, and at 0 it is plain white.
            GUI.color = new Color(1-green_point, 1, 1-(green_point * 0.5f) ,effect_alpha);
            GUI.DrawTexture(effect_rect, effect_img);
            GUI.color = new Color(1, 1, 1, 1);

            // green_point ramps from 0 to 1 and back at one unit per second, giving a two-second
            // cycle. effect_alpha ramps at two units per second, so it blinks once a second. Both
            // are clamped at the ends, where they reverse.
            if (green_falg == false)
            {
                green_point += 1.0f * Time.deltaTime;

                if (green_point > 1.0f)
                {
                    green_point = 1.0f;
                    green_falg = true;
                }
            }
            else if (green_falg == true)
            {
                green_point -= 1.0f * Time.deltaTime;

                if (green_point < 0.0f)
                {
                    green_point = 0.0f;
                    green_falg = false;
                }
            }
            //alpha
            if (effect_alphaFlag == false)
            {
                effect_alpha += 2.0f * Time.deltaTime;

                if (effect_alpha > 1.0f)
                {
                    effect_alpha = 1.0f;
                    effect_alphaFlag = true;
                }
            }
            else if (effect_alphaFlag == true)
            {
                effect_alpha -= 2.0f * Time.deltaTime;

                if (effect_alpha < 0.0f)
                {
                    effect_alpha = 0.0f;
                    effect_alphaFlag = false;
                }
            }
        }
    }
    public virtual void setScript()     //スクリプトがなかったときに呼ぶヨ
    {
        
    }
    public virtual void mainUpdate()    //各アイテムごとの動作をOnにするアップデートダヨ
    {
        
    }

    public void checkEnable()           //呼ぶとenableかどうかを調べて.true falseで次の関数へ
    {
        
        if (enable_flag == false)
        {
            chekMoveSize();
        }
        else
        {
            chekTime();
        }
        // This is updated even while the boost is on, so distance moved during a boost does not
        // count toward the next one.
        start_pos = this.gameObject.transform.position;           //前のフレームの位置を保存するヨ

    }

    void chekMoveSize()                 //起きてるときに呼ぶヨ  閾値より、動いたら enable_flag 切り替え
    {
        // Example with the defaults: moving 3 units per frame, the total passes 150 on the 51st
        // frame, the counter resets and the boost lasts 10 seconds.
        now_move_point += Vector3.Distance(start_pos, this.gameObject.transform.position);
        if (max_move_size < now_move_point)
        {
            now_move_point = 0;
            effect_alpha = 1.0f;
            enable_flag = true;
            enable_time = Time.time + enable_add_time;
        }
    }

    void chekTime()                     //効果がある時に呼ぶヨ enable_timeより大きくなったら 別の処理を呼ぶ
    {
        if (Time.time > enable_time)
        {
            enable_flag = false;                        //呼んだ関数の中でfalseにすると動かないかラやめたよ
        }
    }
    /// <summary>
    /// Starts a boost at once without the movement requirement and also restarts the green pulse.
    /// </summary>
    void useUp()                    //今のままでは動かないかも、
    {
        now_move_point = 0;
        effect_alpha = 1.0f;
        green_point = 0.0f;
        enable_flag = true;
        enable_time = Time.time + enable_add_time;
    }
}
