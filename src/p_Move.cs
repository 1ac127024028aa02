/*
 * Steers and moves the player from device sensors through rotationMove and AccleMove, which are
 * called from outside each frame because Update is empty. rotationMove eases yaw toward the
 * compass heading and pitch toward an angle that upMove derives from gravity; it pauses movement
 * sampling while the heading gap is large. AccleMove collects low-pass-filtered user acceleration
 * for acceleration_fram frames. If enough samples lean one way, it sets move_point a fixed step
 * ahead, and between checks the position glides toward move_point. getMovetype uses the same
 * sample list, counters and filter state.
 */
using UnityEngine;
using System.Collections.Generic;

public class p_Move : MonoBehaviour
{
    /// <summary>
    /// Heading gaps in degrees: beyond disWay_b the turn is fast and sampling stops; beyond
    /// disWay_s the turn is medium and samples are scaled by 0.75.
    /// </summary>
    public float disWay_b         = 60;                           //ジャイロが動く幅
    public float disWay_s         = 30;                           //ジャイロが動く幅
    public float acceleration_dis = 0.02f;
    /// <summary>
    /// Frames per sampling window; on each frame where Time.frameCount is a multiple of this, the
    /// collected samples are judged and cleared.
    /// </summary>
    public int   acceleration_fram= 30;

    //溜めた値

    float now_way;                                               //現在のPlayerの向き
    /// <summary>
    /// Pitch target from upMove in degrees, from 270 to 360; now_up_way eases toward it and starts
    /// at 0.
    /// </summary>
    float next_up_way;                                           //次のPlayerの角度

    float now_up_way;                                            //現在のPlayerの追加の角度


    //二乗加速用
    Vector3 acceleration;                                       //加速度

    //一定毎に加速度リセットするためのやつら
    float acceleroneterUpdateInterval = (1.0f / 6.0f);
    public float LowPassKernelWidthInSeconds = 1f;
    private float LowPassFilterFactor;
    private Vector3 lowPassValue = Vector3.zero;

    private List<Vector3> attitudePointArray = new List<Vector3>();                                    //加速度集める


    private int big_count, smoll_count, nomal_count;                //数数える
    /// <summary>
    /// Target that AccleMove glides toward; set_move_point moves it one step ahead.
    /// </summary>
    private Vector3 move_point = new Vector3(0, 0, 0);              //移動させる場所

    public float max_move_size   = 10.0f;                            //強い移動のスピード
    public float midle_move_size = 7.0f;                             //中移動
    public float smoll_move_size = 4.0f;                             //弱い移動

    /// <summary>
    /// Sums of the size of z over the samples in the last window that crossed -0.05 and +0.05
    /// respectively.
    /// </summary>
    public float big_point;
    public float smoll_point;

	//移動に細工
    float way_size = 1.0f;
    //爆速保護用
    float  lenght_size = 1.0f;

    public GUIStyle debug_style;

    GameObject enemy;
    float enemy_dis;

    bool dont_move_flag = false;

	//OK
    void Start ()
    {
        Input.compass.enabled = true;
        Input.gyro.enabled = true;

        upMove();

        now_way = Input.compass.magneticHeading;

        // With the defaults this is (1/6) / 1, about 0.167, the share of each new reading that
        // LowPassuserAcceleration takes.
        LowPassFilterFactor = acceleroneterUpdateInterval / LowPassKernelWidthInSeconds; 

        // now_up_way is still 0 here, so this pose comes from the heading alone; each rotationMove
        // call rebuilds the rotation from its own axes.
        this.transform.rotation = Quaternion.AngleAxis(now_way, new Vector3(0, 0, 1))
            * Quaternion.AngleAxis(now_up_way, new Vector3(0, 1, 0));

        lowPassValue = Input.gyro.userAcceleration;
        // Starting the target at the current position stops AccleMove's glide from pulling the
        // player away before the first step.
        move_point = this.gameObject.transform.position;
    }

    void Update()
    {

    }

    /// <summary>
    /// Gravity from the previous upMove call, a zero vector before the first; upMove compares
    /// tenths of its z.
    /// </summary>
    Vector3 old_gravity;
    int old_gravity_z;

    int gravity_count = 0;
    int gravityInt;

    //OK
    public void rotationMove()          //ジャイロからｚ軸を取って移動
    {
        // magneticHeading is in degrees from 0 to 360.
        float compass_heading = Input.compass.magneticHeading;

        dont_move_flag = false;


        upMove();

        //グラビティについて加速度を作って、
        if (now_up_way > next_up_way)
        {
            // Pitch closes half the gap when it exceeds 27 degrees, a quarter from 18 to 27 and a
            // tenth below that, per call and regardless of frame time. Example: from 360 toward
            // 315, the gap of 45 gives 337.5, and the next gap of 22.5 gives about 331.9. Because
            // now_up_way starts at 0, the first calls take half steps.
            if(now_up_way - next_up_way > 27)
            { 
                now_up_way = Mathf.Lerp(now_up_way, next_up_way, 0.5f);
            }
            else if(now_up_way - next_up_way >= 18)
            { 
                now_up_way = Mathf.Lerp(now_up_way, next_up_way, 0.25f);
            }
            else
            {
                now_up_way = Mathf.Lerp(now_up_way, next_up_way, 0.10f);
            }
        }
        else if (now_up_way < next_up_way)
        {
            if (next_up_way - now_up_way > 27)
            { 
                now_up_way = Mathf.Lerp(now_up_way, next_up_way, 0.5f);
            }            
            else if (next_up_way - now_up_way >= 18)
            { 
                now_up_way = Mathf.Lerp(now_up_way, next_up_way, 0.25f);
            }
            else
            { 
                now_up_way = Mathf.Lerp(now_up_way, next_up_way, 0.10f);
            }
        }

        //ベクトルの移動の要素方向にベクトルのマグネットの値使ってLerpしてベクトル動かす 
        if (compass_heading - now_way > 180 || now_way - compass_heading > 180)
        {
            // A gap above 180 degrees means the short way crosses 0/360, so now_way is first
            // shifted by 360 onto the heading's side. Example: now_way 10 and heading 350 set
            // now_way to 360, which then eases down to 350; now_way 200 and heading 10 give -160,
            // which eases up to 10. now_way can therefore fall outside 0 to 360.
            if (now_way >= 0 && now_way <= 10 && compass_heading >= 320)
            {
                now_way = 360;
            }
            else if (now_way >= 350 && now_way <= 360 && compass_heading >= 0)
            { 
                now_way = 0;
            }
            else if (now_way < compass_heading)
            { 
                now_way = 360f + now_way; 
            }
            else if (now_way >= compass_heading)
            { 
                now_way = -(360f - now_way); 
            }

            now_way = Mathf.Lerp(now_way, compass_heading, 0.75f * Time.deltaTime);
        }
        else if (now_way > compass_heading)
        {
            // A gap over disWay_b turns fast and sets dont_move_flag, which stops AccleMove from
            // sampling this frame. In this case and in the wrap case, lenght_size keeps its
            // previous value.
            if (now_way - compass_heading > disWay_b)
            {
                now_way = Mathf.Lerp(now_way, compass_heading, 3 * Time.deltaTime);
                dont_move_flag = true;
            }
            else if (now_way - compass_heading > disWay_s)
            { 
                now_way = Mathf.Lerp(now_way, compass_heading, 1.5f * Time.deltaTime);
                lenght_size = 0.75f ;
            }
            else
            { 
                now_way = Mathf.Lerp(now_way, compass_heading, 0.75f * Time.deltaTime);
                lenght_size = 1;
            }

        }
        else if (compass_heading - now_way > disWay_b)
        {
            now_way = Mathf.Lerp(now_way, compass_heading, 3 * Time.deltaTime);
            dont_move_flag = true;
        }
        else if (compass_heading - now_way > disWay_s)
        { 
            now_way = Mathf.Lerp(now_way, compass_heading, 1.5f * Time.deltaTime);
            lenght_size = 0.75f ;
        }
        else
        { 
            now_way = Mathf.Lerp(now_way, compass_heading, 0.75f * Time.deltaTime);
            lenght_size = 1;
        }

        // Yaw about the Y axis is applied first, then pitch about the local X axis.
        this.transform.rotation = Quaternion.AngleAxis(now_way, new Vector3(0, 1, 0))
            * Quaternion.AngleAxis(now_up_way, new Vector3(1, 0, 0));
    }
    //OK
    public void AccleMove()//さっきのVectorを
    {
        // On a check frame the window is judged and cleared, and no sampling or gliding happens. A
        // z of -0.05 or below counts as big, 0.05 or above as smoll, and the rest as normal.
        if (Time.frameCount % acceleration_fram == 0)//さっきゲットしたベクトルをチェックして
        {
            //ベクトルが大きかったらbig_countのベクトルリセット　動く力を渡してスピード変っる
            big_count = 0;
            smoll_count = 0;
            nomal_count = 0;

            big_point = 0;
            smoll_point = 0;

            foreach (Vector3 point in attitudePointArray)
            {

                if (point.z <= -0.05f)
                {
                    big_count++;

                    big_point -= point.z;
                }
                else if (point.z >= 0.05f)
                {
                    smoll_count++;

                    smoll_point += point.z;
                }
                else
                {
                    nomal_count++;
                }
            }

                // Checked once the window is counted, so one window makes at most one step.
                if (big_count > 5)
                {
                    // Example: 8 samples with z -0.4 give big_count 8 and big_point 3.2, which
                    // set_Move_points maps to midle_move_size. When both counts exceed 5, big
                    // wins.
                    set_Move_points(big_point);
                }
                else if (smoll_count > 5)
                {
                    set_Move_points(smoll_point);
                }

            // The gyro is switched off on the check frame and back on at the next sampling frame.
            Input.gyro.enabled = false;
            attitudePointArray.Clear();
        }
        else
        {
            // Between checks, the position eases toward move_point by 2.5 * Time.deltaTime of the
            // remaining gap each frame.
            if (dont_move_flag == false)
            {
                // Samples are scaled by way_size from upMove and lenght_size from rotationMove, so
                // tilt changes and medium turns shrink them toward the ±0.05 thresholds.
                attitudePointArray.Add(LowPassuserAcceleration() * way_size * lenght_size);     //ジャイロからVectorをとっている アドレス先にベクトル渡してる
            }

			//Lerpでy軸の動きに通常で動くように(y軸には動かないので二重で動かすように)
            this.gameObject.transform.position = Vector3.Lerp(this.gameObject.transform.position, move_point, 2.5f * Time.deltaTime);

            Input.gyro.enabled = true;
        }
    }

    Vector3 LowPassuserAcceleration()
    {
        // Exponential smoothing: each call moves a LowPassFilterFactor share toward the raw
        // reading, so starting from 0 with a reading of 0.6 and a factor of 1/6, the result is
        // 0.1.
        lowPassValue = Vector3.Lerp(lowPassValue, Input.gyro.userAcceleration, LowPassFilterFactor);
        return lowPassValue;
    }

    //特殊移動除去に使用***************************************************

    public bool dont_move()
    {
        //ちゃんと移動時以外を除外すればおk
        if (getMovetype() == true)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Runs the same windowed tally as AccleMove, but on unscaled filtered samples and regardless
    /// of dont_move_flag. It returns true as soon as either count passes 5, which leaves the list
    /// uncleared and the gyro on. If it and AccleMove both run in one frame, two samples are added
    /// and lowPassValue advances twice.
    /// </summary>
    bool getMovetype()
    {
        if (Time.frameCount % acceleration_fram == 0)//さっきゲットしたベクトルをチェックして
        {
            //ベクトルが大きかったらbig_countのベクトルリセット　動く力を渡してスピード変っる
            big_count = 0;
            smoll_count = 0;
            nomal_count = 0;

            foreach (Vector3 point in attitudePointArray)
            {

                if (point.z <= -0.05f)
                {
                    big_count++;

                }
                else if (point.z >= 0.05f)
                {
                    smoll_count++;
                }
                else
                {
                    nomal_count++;
                }

                if (big_count > 5)
                {
                    return true;
                }
                else if (smoll_count > 5)
                {
                    return true;
                }

            }

            Input.gyro.enabled = false;

            attitudePointArray.Clear();
        }
        else
        {
            attitudePointArray.Add(LowPassuserAcceleration());     //ジャイロからVectorをとっている アドレス先にベクトル渡してる

            Input.gyro.enabled = true;
        }

        return false;
    }

    void set_Move_points(float argMoveSize)
    {
        // Forward is flattened to yaw alone so the step stays level, and the full rotation is
        // restored afterwards.
        Vector3 map_rotation = this.gameObject.transform.eulerAngles;
        Vector3 now_rotation = this.gameObject.transform.eulerAngles;

        map_rotation = new Vector3(0, map_rotation.y, 0);

        this.gameObject.transform.eulerAngles = map_rotation;

        //移動量に応じてスピードを変える
        if (argMoveSize > 5)
        {
            // A summed size above 5 uses max_move_size, above 3 midle_move_size and otherwise
            // smoll_move_size, which are 10, 7 or 4 units with the defaults.
            set_move_point(max_move_size);
        }
        else if (argMoveSize > 3)
        {
            set_move_point(midle_move_size);
        }
        else
        {
            set_move_point(smoll_move_size);
        }

        this.gameObject.transform.eulerAngles = now_rotation;
		
		//HPを動いた分減らす
        this.gameObject.SendMessage("upHp");
    }
    void set_move_point(float argSpd)
    {
        // Moves forward to record the target and straight back within the same call, so the object
        // does not jump; AccleMove's glide covers the distance. Facing +Z from the origin with
        // argSpd 7, move_point becomes (0, 0, 7).
        this.gameObject.transform.Translate(Vector3.forward * argSpd);

        move_point = this.gameObject.transform.position;

        this.gameObject.transform.Translate(Vector3.forward * -argSpd);
    }
	//グラビティからこっち方向は上下してるかどうかを取る。
    public void upMove()             //グラビティから、上下しているかどうかを判断して、上下させる
    {
        // gravity.z is bucketed in steps of 0.1 into pitches 9 degrees apart: 1 or more gives 270,
        // 0.55 gives 315, and anything under 0.1, negatives included, gives 360.
        Vector3 gravity = Input.gyro.gravity;

        if (gravity.z >= 1)
        { 
            next_up_way = 270;
        }
        else if (gravity.z >= 0.9f)
        { 
            next_up_way = 279;
        }
        else if (gravity.z >= 0.8f)
        { 
            next_up_way = 288;
        }
        else if (gravity.z >= 0.7f)
        { 
            next_up_way = 297;
        }
        else if (gravity.z >= 0.6f)
        { 
            next_up_way = 306;
        }
        else if (gravity.z >= 0.5f)
        { 
            next_up_way = 315;
        }
        else if (gravity.z >= 0.4f)
        { 
            next_up_way = 324;
        }
        else if (gravity.z >= 0.3f)
        { 
            next_up_way = 333;
        }
        else if (gravity.z >= 0.2f)
        { 
            next_up_way = 342;
        }
        else if (gravity.z >= 0.1f)
        { 
            next_up_way = 351;
        }
        else
        { 
            next_up_way = 360;
        }

        // Casting to int truncates toward zero, so 0.57 becomes 5 and -0.57 becomes -5.
        gravityInt = (int)(gravity.z*10);
        old_gravity_z = (int)(old_gravity.z * 10);

        // A change of one, two or three tenths since the last call sets way_size to 0.9, 0.75 or
        // 0.5; no change, or a larger one, keeps the previous value. Example: 0.42 followed by
        // 0.61 gives 4 and 6, so way_size becomes 0.75.
        if (gravityInt != old_gravity_z && (gravityInt - old_gravity_z == 1 || old_gravity_z - gravityInt == 1))
        {
            way_size = 0.9f;
        }
        else if (gravityInt != old_gravity_z && (gravityInt - old_gravity_z == 2 || old_gravity_z - gravityInt == 2))
        {
            way_size = 0.75f;
        }
        else if (gravityInt != old_gravity_z && (gravityInt - old_gravity_z == 3 || old_gravity_z - gravityInt == 3))
        {
            way_size = 0.5f;
        }

        old_gravity = gravity;
    }
}
