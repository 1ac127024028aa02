/*
 * Plays a timed Ready/Go intro over two scrolling belts, then destroys its own GameObject. Update
 * raises explain_state once every explain_add_time seconds. Between steps it eases sizes, belt
 * heights and alpha values toward the targets of the current state, and OnGUI draws from those
 * values in percent-of-screen units. States 0–1 show the ready image and states 2–3 the go image.
 */
using UnityEngine;

public class StartPlayUI_2 : MonoBehaviour {

    //---Ready&Go用のテクスチャ---
    Texture2D ready_img;
    Texture2D go_img;

    //---コマンドを表示するベルト---
    Texture2D belt_img;
    //---ベルトの速度---
    float belt_spd_upper = 20.0f;
    float belt_spd_under = -20.0f;

    //---ベルトの2つ目の座標---
    float belt_upper_2_pos_x = 100.0f;
    float belt_upper_pos_y = 10.0f;

    float belt_under_2_pos_x = -100.0f;
    float belt_under_pos_y = 80.0f;

    //---ベルトの座標---
    float belt_upper_1_pos_x ;
    float belt_under_1_pos_x ;

    //---説明時の時間---
    float explain_time ;
    //---説明のインターバル---
    public float explain_add_time = 1.0f;
    //---説明の状態---
    public int explain_state = 0;

    public float giganticPoint = 2.0f;

    public float ready_size;
    public float go_size;

    public float belt_alpha_point = 0.0f;
    public float ready_alpha_point = 0.0f ;
    public float go_alpha_point = 0.0f;

    public UiAnimation ui_animation;

    void Start(){
        ui_animation = gameObject.GetComponent<UiAnimation>();
        ready_img = Resources.Load("Texture/GUI/Ready_UI/ready_UI_ready") as Texture2D;
        go_img = Resources.Load("Texture/GUI/Ready_UI/ready_UI_go") as Texture2D;

        belt_img = Resources.Load("Texture/GUI/Ready_UI/ready_UI_belt") as Texture2D;
        // The first step comes explain_add_time after Start. With the default of 1.0, the object
        // is destroyed about four seconds in, when the state reaches 4.
        explain_time = Time.time + explain_add_time;

    }
	void Update () {

        Scroll_Animation();

        if(Time.time > explain_time){
            explain_state++;
            explain_time = Time.time + explain_add_time;
            if(explain_state > 3){
                Destroy(gameObject);
            }
        }else{
            if(explain_state == 0){
                ready_size = Mathf.Lerp(ready_size, 0.0f, 0.001f);
            }else if(explain_state == 1){
                // A fixed Lerp factor of 0.1 closes a tenth of the remaining gap each frame, so
                // progress depends on frame rate. For example, the upper y goes 10 → 12 → 13.8
                // toward 30.
                belt_upper_pos_y = Mathf.Lerp(belt_upper_pos_y , 30.0f , 0.1f);
                belt_under_pos_y = Mathf.Lerp(belt_under_pos_y , 60.0f , 0.1f);
                belt_alpha_point = Mathf.Lerp(belt_alpha_point , 1.0f , 0.1f);

                ready_size = Mathf.Lerp(ready_size , 1.0f , 0.001f);
                ready_alpha_point = Mathf.Lerp(ready_alpha_point , 1.0f , 0.2f);
            }
            // State 2 fades the go image in while the belts fade out.
            if(explain_state == 2){
                go_size = Mathf.Lerp(go_size , 0.5f , 0.002f);
                go_alpha_point = Mathf.Lerp(go_alpha_point,1.0f,0.2f);
                belt_alpha_point = Mathf.Lerp(belt_alpha_point , 0.0f , 0.2f);
            }
        }
    }

    /// <summary>
    /// Positions are percentages scaled by Screen.width or Screen.height over 100, so x 30 on a
    /// 1920-wide screen is 576 px.
    /// </summary>
    void OnGUI(){

        GUI.color = new Color(1.0f, 1.0f, 1.0f, belt_alpha_point);

        // Each belt row is drawn twice, 100 percent apart, so one copy fills the gap the other
        // leaves while scrolling. The 100.15 width makes the two copies overlap slightly.
        GUI.DrawTexture(new Rect(belt_upper_1_pos_x * Screen.width / 100,
                                    belt_upper_pos_y * Screen.height / 100,
                                    100.15f * Screen.width / 100,
                                    10.0f * Screen.height / 100), belt_img);
        GUI.DrawTexture(new Rect(belt_upper_2_pos_x * Screen.width / 100,
                                    belt_upper_pos_y * Screen.height / 100,
                                    100.15f * Screen.width / 100,
                                    10.0f * Screen.height / 100), belt_img);

        GUI.DrawTexture(new Rect(belt_under_1_pos_x * Screen.width / 100,
                                    belt_under_pos_y * Screen.height / 100,
                                    100.15f * Screen.width / 100,
                                    10.0f * Screen.height / 100), belt_img);
        GUI.DrawTexture(new Rect(belt_under_2_pos_x * Screen.width / 100,
                                    belt_under_pos_y * Screen.height / 100,
                                    100.15f * Screen.width / 100,
                                    10.0f * Screen.height / 100), belt_img);

        if(explain_state == 0 || explain_state == 1){
            GUI.color = new Color(1.0f, 1.0f, 1.0f, ready_alpha_point);
            // The ready rect grows around its centre. ready_size × giganticPoint moves the left
            // and top edges out and adds twice that to the width and height; for example, size 1
            // with giganticPoint 2 gives x 28 and width 44.
            GUI.DrawTexture(new Rect((30.0f - ready_size * giganticPoint) * Screen.width / 100,
                                        (35 - ready_size * giganticPoint) * Screen.height / 100,
                                        (40 + ready_size * giganticPoint * 2) * Screen.width / 100,
                                        (30 + ready_size * giganticPoint * 2) * Screen.height / 100), ready_img);
            
        }
        if(explain_state == 2 || explain_state == 3){
            GUI.color = new Color(1.0f, 1.0f, 1.0f, go_alpha_point);

            GUI.DrawTexture(new Rect((35.0f - go_size * giganticPoint) * Screen.width / 100,
                                        (33 - go_size * giganticPoint) * Screen.height / 100,
                                        (30 + go_size * giganticPoint * 2) * Screen.width / 100,
                                        (35 + go_size * giganticPoint * 2) * Screen.height / 100), go_img);

            GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
    }

    /// <summary>
    /// The belts move at 20 percent of screen width per second, the upper row to the right and the
    /// lower row to the left. A copy that leaves the −100..100 range wraps to the other end and
    /// keeps its overshoot, so the pair stays 100 apart; for example, 101.2 becomes −98.8.
    /// </summary>
    void Scroll_Animation(){

        float delt_upper = belt_spd_upper * Time.deltaTime;
        float delt_under = belt_spd_under * Time.deltaTime;

        belt_upper_1_pos_x = belt_upper_1_pos_x + delt_upper;
        belt_upper_2_pos_x = belt_upper_2_pos_x + delt_upper;

        belt_under_1_pos_x = belt_under_1_pos_x + delt_under;
        belt_under_2_pos_x = belt_under_2_pos_x + delt_under;

        if (belt_upper_1_pos_x > 100.0f)
        {
            belt_upper_1_pos_x = -100.0f + (belt_upper_1_pos_x - 100.0f);
        }
        if (belt_upper_2_pos_x > 100.0f)
        {
            belt_upper_2_pos_x = -100.0f + (belt_upper_2_pos_x - 100.0f);
        }
        if (belt_under_1_pos_x < -100.0f)
        {
            belt_under_1_pos_x = 100.0f + (belt_under_1_pos_x + 100.0f);
        }
        if (belt_under_2_pos_x < -100.0f)
        {
            belt_under_2_pos_x = 100.0f + (belt_under_2_pos_x + 100.0f);
        }

    }
}
