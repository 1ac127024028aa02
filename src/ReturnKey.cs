/*
 * Draws a textured return button in the GUI pass and, once it is clicked, switches it to a flicker
 * animation run by a UiAnimation component that Start adds. Return_button has to be called from
 * OnGUI every frame. It reports false until the click and true on every call after it. fadeStart
 * and endFlic turn true 0.5 and 1 second after the click, so callers can start a fade and then act
 * when the flicker ends.
 */
using UnityEngine;

public class ReturnKey : MonoBehaviour
{
    //位置元 ここ直せばすべてが変わる

    float return_button_pos_x = 80.0f;             //GUI座標

    float return_button_pos_y;

    //---------------------------
    GUIStyle return_style = new GUIStyle();
    Texture2D return_img;

    public bool select_flag;

    UiAnimation ui_animation;

    Rect rect;

    float flick_add_time = 1.0f;
    float flick_time;
    public bool flick_end_flag;

    bool push_flag;         //ボタン押したフラグ

    float fade_time;
    float fade_add_time = 0.5f;
    bool fadd_flag;

    void Start ()
    {
        return_style.normal.background = Resources.Load("Texture/GUI/return") as Texture2D;                               //テクスチャ読み込み
        return_img = Resources.Load("Texture/GUI/return") as Texture2D;

        ui_animation = this.gameObject.AddComponent<UiAnimation>();

        // Position is a percentage of the screen and size is 20% by 10%; with return_button_pos_y
        // left at 0 on a 1280x720 screen the rect is x 1024, y 0, 256 by 72.
        rect = new Rect(return_button_pos_x * Screen.width / 100,
                             return_button_pos_y * Screen.height / 100,
                             20 * Screen.width / 100, 10 * Screen.height / 100);    //ボタンの形の決める

    }
    void Update ()
    {
	
	}
    public bool Return_button()
    {
        //一回だけ押したときだけ呼ばれる
        if(select_flag == true)
        {
            // Once the 1-second flicker window has passed, endFlicker is called and the button is
            // drawn one extra time on each later call.
            if (Time.time > flick_time)
            {
                flick_end_flag = true;
                ui_animation.endFlicker();                      //点滅終了したフラグ
                ui_animation.drawFlicker(ref return_style, ref rect);
            }
            if (Time.time > fade_time)
            {
                fadd_flag = true;
            }

            ui_animation.calculateFlicker();                       //点滅処理計算
            ui_animation.drawFlicker(ref return_style, ref rect);       //点滅処理
            return true;
        }

        // Tints the button blue for as long as pushButton reports true for the rect.
        if (ui_animation.pushButton(rect))
        {
            GUI.color = new Color(0, 0.5f, 1, 1.0f);
        }


        // The frame of the click still returns false; true starts on the next call.
        if (GUI.Button(rect, string.Empty, return_style))                           //ボタンが押されたらtrueを返す
        {
            ui_animation.setFlicker();
            ui_animation.setAnimationSpd(12.5f);

            flick_time = Time.time + flick_add_time;
            fade_time = Time.time + fade_add_time;
            select_flag = true;
        }

        // Restores white so that GUI drawn after this call is not tinted.
        GUI.color = new Color(1, 1, 1, 1.0f);

        return false;
    }

    public bool getSelectFlag()
    {
        return select_flag;
    }
    public bool endFlic()
    {
        return flick_end_flag;
    }
    public bool fadeStart()
    {
        return fadd_flag;
    }
}
