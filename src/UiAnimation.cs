/*
 * UI animation helpers that callers drive each frame, working in percent of the screen. A slide
 * starts with setSlideAnimation, advances with calculateSlide and is applied with sideSlide or
 * lengthSlide. A flicker starts with setFlicker, steps with calculateFlicker and is drawn with
 * drawFlicker, and fadeDraw pulses a texture's alpha. These share their timer, speed, position and
 * flag fields, so mixing them on one instance lets one reset another.
 */
using UnityEngine;

public class UiAnimation : MonoBehaviour {

    //---アニメーション終了時間---
    float animation_time;
    public float animation_add_time = 1.0f;

    //---アニメーションを行った時間---
    float animation_action_time;

    bool animation_flag;
    bool animation_start;

    float animation_spd = 15.0f;

    float slide_start_pos;
    float slide_end_pos;


    float slide_pos;

    //---スライド状態---
    int slide_state;
    
    void Start () {
	
	}
    void Update()
    {
        
    }

    public void setSlideAnimation(float arg_start_pos , float arg_end_pos){
        animation_start = true;
        slide_state = 0;
        animation_time = Time.time + animation_add_time;
        slide_start_pos = arg_start_pos;
        slide_end_pos = arg_end_pos;
        slide_pos = slide_start_pos;
    }

    /// <summary>
    /// Runs three phases, each animation_add_time long. Phase 0 eases toward the end position,
    /// phase 1 holds, and phase 2 eases back, then snaps to the start and clears animation_start.
    /// </summary>
    public void calculateSlide(){

        if(slide_state == 0){
            if (Time.time > animation_time)
            {
                slide_state = 1;
                animation_time = Time.time + animation_add_time;
            }
            // The factor animation_spd × deltaTime is 15 × 0.016 ≈ 0.24 at 60 fps, which closes
            // about a quarter of the gap per frame. Mathf.Lerp clamps factors above 1, so a long
            // frame jumps straight to the target.
            slide_pos = Mathf.Lerp(slide_pos , slide_end_pos , animation_spd * Time.deltaTime);
        }else if(slide_state == 1){
            if (Time.time > animation_time)
            {
                slide_state = 2;
                animation_time = Time.time + animation_add_time;
            }
        }else{
            if(Time.time > animation_time){
                animation_flag = false;
                slide_pos = slide_start_pos;
                animation_start = false;
            }
            slide_pos = Mathf.Lerp(slide_pos , slide_start_pos , animation_spd * Time.deltaTime);
        }

    }

    /// <summary>
    /// Easing without timers: toward the end when arg_to_start is false, and toward the start when
    /// it is true. finishSlide snaps a rect to that same target.
    /// </summary>
    public void calculateSlide(bool arg_to_start){

        if(arg_to_start == false){
            slide_pos = Mathf.Lerp(slide_pos , slide_end_pos , animation_spd * Time.deltaTime);
        }else{
            slide_pos = Mathf.Lerp(slide_pos , slide_start_pos , animation_spd * Time.deltaTime);
        }

    }

    public void finishSlide(bool arg_to_start, ref Rect arg_rect){

        if (arg_to_start == false)
        {
            arg_rect.x = slide_end_pos * Screen.width / 100;
        }
        else {
            arg_rect.x = slide_start_pos * Screen.width / 100;
        }
    }

    public void sideSlide(ref Rect arg_rect){
        arg_rect.x = slide_pos * Screen.width / 100;
    }

    public void lengthSlide(ref Rect arg_rect){
        arg_rect.y = slide_pos * Screen.height / 100;
    }

    //点滅
    public void setFlicker(){
        //---設定値初期化---

        //---アニメーション終了時間---
        animation_time = 0.0f;
        //---アニメーションを行った時間---
        animation_action_time = 0.0f;

        //---アニメーション終了離タイマーの間隔---
        animation_add_time = 1.0f;

        //---アニメーションのフラグ---
        animation_flag = false;

        //---アニメーションを開始するフラグ---
        animation_start = false;

        //---アニメーション等のスピード---
        animation_spd = 15.0f;

        //---複数の点滅の最初のポジション---
        slide_start_pos = 0 ;

        //---複数の最後のポジション---
        slide_end_pos = 0;
        
        //---一つ一つのポジション---
        slide_pos = 0;

        //---設定---
        animation_start = true;
        // setFlicker resets animation_spd to 15, so setAnimationSpd only changes the flicker rate
        // when it is called afterwards.
        animation_time = Time.time + animation_add_time;
        // Visibility toggles every animation_add_time / animation_spd seconds, which is 1 / 15 ≈
        // 0.067 s with the defaults.
        animation_action_time = Time.time + animation_add_time / animation_spd;
    }

    /// <summary>
    /// Once the window has passed, this returns true and clears animation_start. Before that, it
    /// flips animation_flag each interval, and drawFlicker draws only while the flag is false.
    /// </summary>
    public bool calculateFlicker(){

        if(Time.time > animation_time){
            animation_start = false;
            //---終了値を返す---
            return true;
        }else{
            if(Time.time > animation_action_time){
                animation_action_time = Time.time + animation_add_time / animation_spd;
                if(animation_flag == true){
                    animation_flag = false;
                }else{
                    animation_flag = true;
                }
            }
        }
        //---終了値を返す---
        return false;

    }

    public void drawFlicker(ref Texture2D arg_img , ref Rect arg_rect){
        if(animation_flag == false){
            GUI.DrawTexture(arg_rect , arg_img);
        }
    }

    public void drawFlicker(ref GUIStyle arg_img,ref Rect arg_rect){
        if(animation_flag == false){
            GUI.Button(arg_rect, string.Empty , arg_img);
        }
    }

    public void endFlicker(){
        animation_flag = false;
    }

    //---return---
    public bool getAnimation_flag(){
        return animation_start;
    }

    public void setAnimationSpd(float argSpd){
        animation_spd = argSpd;
    }

    /// <summary>
    /// alpha is passed by ref so the pulse carries over between frames. While animation_start is
    /// false, alpha falls toward 0 and turns around below 0.05; it then rises and turns around at
    /// 0.95.
    /// </summary>
    public void fadeDraw(Rect argRect,Texture2D img,ref float alpha){
        GUI.color = new Color(1, 1, 1, alpha);
        GUI.DrawTexture(argRect , img);
        GUI.color = new Color(1, 1, 1, 1);

        if(animation_start == false){
            alpha = Mathf.Lerp(alpha, 0, animation_spd * Time.deltaTime);
            if(alpha < 0.05f){
                animation_start = true;
            }
        }else{
            alpha = Mathf.Lerp(alpha, 1 , animation_spd * Time.deltaTime);
            if (alpha >= 0.95f)
            {
                animation_start = false; 
            }
        }
    
    }

	//---ボタンを押したかどうか---
	public bool pushButton(Rect arg_rect){
            
		// Input.mousePosition counts y from the bottom while GUI rects count from the top, which
		// is why y is flipped with Screen.height. This returns true on each frame the left button
		// is held strictly inside the rect.
		if((Input.mousePosition.x > arg_rect.xMin) &&
			(Input.mousePosition.x < arg_rect.xMax)){

			if(((Screen.height - Input.mousePosition.y) > arg_rect.yMin) &&
				((Screen.height - Input.mousePosition.y) < arg_rect.yMax)){

				if(Input.GetMouseButton(0)){
					return true;
				}
			}
		}

		return false;

	}

}
