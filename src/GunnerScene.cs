/*
 * Runs the gun combat tutorial through the same four-stage all_state machine: one target, a group
 * of targets, a powered-up group, and a closing line. Each stage plays its TutorialString lines,
 * and on the first frame after they end performs one-time setup guarded by switch_flag: it
 * activates the stage's targets and sends the enable messages. A stage completes once every target
 * it polls compares equal to null, meaning it has been destroyed. The first stage enables only
 * attacking, while the later two also allow movement and rotation. The third stage turns on
 * shot_status and repeats useUp every status_add_time seconds, and the last waits
 * next_scene_add_time before stopping the camera and reloading the tutorial scene.
 */
using UnityEngine;

public class GunnerScene: TutorialBase {
	private string[] explanatio_string_1 = new string[4];	//説明用文字列
	private string[] explanatio_string_2 = new string[2];	//説明文2
	private string[] explanatio_string_3 = new string[5];	//説明用文
	private string[] explanatio_string_4 = new string[1];	//説明用文

    /// <summary>
    /// Seconds between the end of the last line and the scene change.
    /// </summary>
    public float next_scene_add_time = 1.0f;
    /// <summary>
    /// Interval in seconds between the timed useUp messages in the third stage.
    /// </summary>
    public float status_add_time = 5.0f;
	private int all_state;						//全体用の状態
	private TutorialString tutorial_sting;		//ストリング
	/// <summary>
	/// One-shot setup guard, set during a stage's setup and cleared when the stage ends.
	/// </summary>
	private bool switch_flag;					//フラグ
	public GameObject first_mission_object;		//１つ目の説明用オブジェクト
	public GameObject[] second_mission_object;	//２つ目の説明用オブジェクト
	/// <summary>
	/// Each element must be assigned, because setup calls SetActive on each one.
	/// </summary>
	public GameObject[] third_mission_object;	//３つ目の説明用オブジェクト
    private float next_scene_time;				//シーンを遷移する時間
    public ShotStatus shot_status;				//ステータス
    private float status_time;					//ステータスの変化の時間

    private void Start()
    {
        // base.Start sets textUI and font_style, which the stages and drawWindow use.
        base.Start();
        explanatio_string_1[0] = "ここでは、ガンナーに関する　戦闘訓練を行います。";
        explanatio_string_1[1] = "ガンナーは画面をタッチする事で　弾を発射する事が出来ます。";
        explanatio_string_1[2] = "これより一時的にインジブルを　”可視化”いたします。";
        explanatio_string_1[3] = "可視化されたインジブルを　ガンナーの弾で撃ち落としてみましょう。";

        explanatio_string_2[0] = "すばらしいですね！";
        explanatio_string_2[1] = "では、数を増やしてみましょう。　全て撃ち落としてみてください。";

        explanatio_string_3[0] = "おみごとです！　最後にＶＲシステムについてです。";
        explanatio_string_3[1] = "一定量の移動を行うことで　一定時間ＶＲモードが発動します。";
        explanatio_string_3[2] = "ＶＲモードでは　敵の攻撃を受け付けません。";
        explanatio_string_3[3] = "さらに、一度に発射する弾が３発に増え　攻撃力がアップします。";
        explanatio_string_3[4] = "ＶＲモードを一度だけ、発動しますので　実際に試してみましょう。";

        explanatio_string_4[0] = "いかがでしたか？　これにて、戦闘訓練を終了させていただきます。";
        tutorial_sting = gameObject.GetComponent<TutorialString>();

        // TutorialString must be on this same GameObject, and init starts the first block of
        // lines.
        tutorial_sting.init(ref explanatio_string_1);
    }

    private void Update()
    {
        switch (all_state)
        {
            case 0:
                first();
                break;
            case 1:
                secound();
                break;
            case 2:
                third();
                break;
            case 3:
                end();
                break;
        }
    }
	
	//最初の説明文
    private void first()
    {
        //ストリングを表示する
        if (!tutorial_sting.endFlag())
        {
            tutorial_sting.update();
            textUI.setText("タッチ!");
        }
        //ストリングを終了させ、ミッションに移行する
        else {
            textUI.update();

            // Only the attack flag is enabled here, so the first target is hit without moving or
            // turning.
            if (!switch_flag)
            {
                first_mission_object.SetActive(true);
                gameObject.SendMessage("setAttackFlag", true);
                switch_flag = true;
            }

            // Through UnityEngine.Object's overloaded equality, a destroyed target reads as null,
            // while one that is merely inactive does not.
            if (first_mission_object == null)
            {
                all_state++;
                // Clearing switch_flag lets secound run its own setup after its lines end.
                switch_flag = false;
                textUI.setText("");
                gameObject.SendMessage("setAttackFlag", false);
                tutorial_sting.init(ref explanatio_string_2);
                gameObject.SendMessage("setMoveFlag", false);
            
            }
        }
    }
     
    private void secound()
    {
        //1つ目のストリング
        if (!tutorial_sting.endFlag())
        {
            tutorial_sting.update();
            textUI.setText("すべて倒せ!");
        }
        else {
            textUI.update();

            if (!switch_flag)
            {
                gameObject.SendMessage("setAttackFlag", true);
                gameObject.SendMessage("setMoveFlag", true);
                gameObject.SendMessage("setRotationFlag", true);
                switch_flag = true;
                // All targets in the group are activated at once during setup, unlike the
                // one-by-one markers of the basic scene.
                for (int i = 0; i < second_mission_object.Length; i++)
                {
                    second_mission_object[i].SetActive(true);
                }

            }

            // destroy_flag is true only if every element is null. The first live target breaks out
            // with false, and an empty array leaves it false, so the stage never advances.
            bool destroy_flag = false;
            for (int i = 0; i < second_mission_object.Length; i++)
            {
                if (second_mission_object[i] != null)
                {
                    destroy_flag = false;
                    break;
                }
                else
                {
                    destroy_flag = true;
                }
            }

            if (destroy_flag)
            {
                textUI.setText("");
                gameObject.SendMessage("setAttackFlag", false);
                gameObject.SendMessage("setMoveFlag", false);
                gameObject.SendMessage("setRotationFlag", false);
                all_state++;
                switch_flag = false;
                tutorial_sting.init(ref explanatio_string_3);
            }



        }
    }

    private void third()
    {
        //1つ目のストリング
        if (!tutorial_sting.endFlag())
        {
            tutorial_sting.update();
            textUI.setText("パワーアップ!すべて倒せ!");
            // Keeps status_time one interval ahead during the lines, so the timed useUp does not
            // fire the moment they end.
            status_time = Time.time + status_add_time;
        }
        else {
            textUI.update();

            // Example with status_add_time at 5: if the lines end at t=20, setup sends useUp then,
            // and this check repeats it after about t=25, t=30, and so on.
            if (Time.time > status_time)
            {
                status_time = Time.time + status_add_time;
                gameObject.SendMessage("useUp");

            }

            if (!switch_flag)
            {
                gameObject.SendMessage("setAttackFlag", true);
                gameObject.SendMessage("setMoveFlag", true);
                gameObject.SendMessage("setRotationFlag", true);
                // useUp is sent here before shot_status is enabled, and also at every timed
                // interval above.
                gameObject.SendMessage("useUp");
                shot_status.enabled = true;
                for (int i = 0; i < third_mission_object.Length; i++)
                {
                    third_mission_object[i].SetActive(true);
                }
                switch_flag = true;

            }
            // Same all-destroyed check as secound, this time over third_mission_object.
            bool destroy_flag = false;
            for (int i = 0; i < third_mission_object.Length; i++)
            {
                if (third_mission_object[i] != null)
                {
                    destroy_flag = false;
                    break;
                }
                else
                {
                    destroy_flag = true;
                }
            }

            if (destroy_flag)
            {
                gameObject.SendMessage("setAttackFlag", false);
                gameObject.SendMessage("setMoveFlag", false);
                gameObject.SendMessage("setRotationFlag", false);
                all_state++;
                textUI.setText("");
                switch_flag = false;
                tutorial_sting.init(ref explanatio_string_4);
            }
        }
    }

    private void end()
    {
        //1つ目のストリング
        if (!tutorial_sting.endFlag())
        {
            tutorial_sting.update();
            // Reset each frame while the line plays, so the delay starts when it ends: ending at
            // t=40 with a delay of 1 changes the scene after t=41.
            next_scene_time = Time.time + next_scene_add_time;
        }
        else {
            if (next_scene_time < Time.time)
            {
                gameObject.SendMessage("stopCamera");
                changeStage();
            }
        }
    }

    private void OnGUI()
    {
        // The message window shows only while lines are running, and this scene draws no fade.
        if (!tutorial_sting.endFlag())
        {
            base.OnGUI();
        }
    }

    public override void drawWindow(int windowID)
    {
        // Two rows at 10% and 16% of screen height inside the window, each 5% tall, showing the
        // first two entries of expression_string.
        GUI.Box(
        new Rect(2f * Screen.width / 100, 10f * Screen.height / 100, 100f * Screen.width / 100, 5f * Screen.height / 100),
        tutorial_sting.expression_string[0], font_style);
        GUI.Box(
        new Rect(2f * Screen.width / 100, 16f * Screen.height / 100, 100f * Screen.width / 100, 5f * Screen.height / 100),
        tutorial_sting.expression_string[1], font_style);
    }
}
