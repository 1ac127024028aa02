/*
 * Runs a four-stage tutorial for basic controls as a state machine on all_state, which Update
 * reads each frame. Each stage first hands a string array to TutorialString and advances it until
 * endFlag reports done, while OnGUI shows the lines in the message window. It then enables an
 * action through SendMessage and waits for a goal: reaching the marker, facing every rotation
 * marker, or healing back to full HP. Each transition clears the goal text, disables the action,
 * loads the next lines and increments all_state. The last stage waits next_scene_add_time after
 * its lines end, then stops the camera and reloads the tutorial scene while OnGUI fades the screen
 * to black.
 */
using UnityEngine;

public class BasicScene: 
TutorialBase {
	/// <summary>
	/// Each array's length matches the number of lines Start writes into it, and the array is
	/// passed to init by ref.
	/// </summary>
	private string[] explanatio_string_1 = new string[6];	//説明用文字列
	private string[] explanatio_string_2 = new string[5];	//説明文2
	private string[] explanatio_string_3 = new string[4];	//説明用文
	private string[] explanatio_string_4 = new string[2];	//説明用文

    /// <summary>
    /// World-space distance below which the player counts as having reached mark_object.
    /// </summary>
    public float move_dis = 50.0f;
    /// <summary>
    /// Every slot must be assigned, because secound dereferences each element it reaches.
    /// </summary>
    public RotationObject[] rotaion_object = new RotationObject[3];
    public float next_scene_add_time = 1.0f;

	/// <summary>
	/// Stage index from 0 to 3. Each stage method increments it once when its goal is met, and
	/// Update ignores any other value.
	/// </summary>
	private int all_state;						//全体用の状態
	private TutorialString tutorial_sting;		//ストリング
    public GameObject mark_object;
	
	private bool send_damage_flag;				//敵にダメージを与えるフラグ
    public Player_Status status;
    private float next_scene_time;

    private void Start()
    {
        // base.Start sets textUI and font_style, which the stage methods and drawWindow rely on.
        base.Start();
        explanatio_string_1[0] = "はじめまして、マスター　私はインジブル討伐用アプリケーション";
        explanatio_string_1[1] = "”カシカセカイ”です。";
        explanatio_string_1[2] = "ここでは、インジブルと戦うための　基本動作に関する訓練を行います。";
        explanatio_string_1[3] = "まず、戦闘中の移動について　練習してみましょう。";
        explanatio_string_1[4] = "戦闘中は、マスターの前進に合わせて　移動を行います。";
        explanatio_string_1[5] = "実際に移動して　マーカ―に近づいてみましょう。";

        explanatio_string_2[0] = "おみごとです！";
        explanatio_string_2[1] = "戦闘中は先ほどのように移動し　インジブルとの間合いを取ってください。";
        explanatio_string_2[2] = "次は、回転についての訓練を行います。　回転をマスターすれば、";
        explanatio_string_2[3] = "空間を動き回るインジブルを　捉えられるようになります。";
        explanatio_string_2[4] = "実際に回転して　全てのマーカ―を発見してみましょう。";

        explanatio_string_3[0] = "おみごとです！ これで基本動作はバッチリですね！";
        explanatio_string_3[1] = "最後に、戦闘中の回復についてです。　体力は画面左上に表示されています。";
        explanatio_string_3[2] = "戦闘中はマスターの移動に伴い　体力が回復していきます。";
        explanatio_string_3[3] = "一時的に体力を減らしましたので　最大になるまで回復してみましょう。";

        explanatio_string_4[0] = "おみごとです！　基本動作訓練は以上で終了です。";
        explanatio_string_4[1] = "マスターのご活躍にご期待しています。";
        // TutorialString must be on this same GameObject, and its init starts the first block of
        // lines.
        tutorial_sting = gameObject.GetComponent<TutorialString>();

        tutorial_sting.init(ref explanatio_string_1);
    }

    private void Update()
    {
        switch (all_state)
        {
            //最初の説明
            case 0:
                first();
                break;
            //ターゲットの発見
            case 1:
                secound();
                break;
            //移動と回転の移動
            case 2:
                third();
                break;
            //ゲーム終了
            case 3:
                end();
                break;
        }

	}
	
    private void first()
    {
        if (!tutorial_sting.endFlag())
        {
            //ストリングの更新
            tutorial_sting.update();
            textUI.setText("マーカ―に近づけ!");
        }
        else {
            textUI.update();

			// Sent every frame while the goal is pending, and it reaches every component on this
			// object that has a setMoveFlag method.
			gameObject.SendMessage("setMoveFlag",true);
			mark_object.renderer.enabled = true;
            // Example: with move_dis at 50, a marker 40 units away ends the stage on this frame,
            // while one 60 units away keeps the stage waiting.
            if (Vector3.Distance(mark_object.transform.position, gameObject.transform.position) < move_dis)
            {
                all_state++;
                textUI.setText("");
                tutorial_sting.init(ref explanatio_string_2);
				gameObject.SendMessage("setMoveFlag",false);
                // all_state has already moved on, so this stage never touches the destroyed marker
                // again.
                Destroy(mark_object);

            }
        }
    }

    private void secound()
    {
        //UIの設定
        if (!tutorial_sting.endFlag())
        {
            tutorial_sting.update();
            textUI.setText("マーカ―を探せ!");
        }
        else
        {
            textUI.update();
            gameObject.SendMessage("setRotationFlag", true);
            //全てのターゲットが見つかったらフラグを渡す

            bool mark_flag = false;
            //マークの表示
            for (int i = 0; i < rotaion_object.Length; i++)
            {
                // Activation happens before the found check, and the loop stops at the first
                // unfound marker, so markers switch on one at a time in array order. With three
                // markers, index 2 is not activated until 0 and 1 have been found.
                rotaion_object[i].gameObject.SetActive(true);
                if (!rotaion_object[i].enable)
                {
                    mark_flag = false;
                    break;
                }
                else {
                    // Found markers are hidden but stay active. mark_flag ends true only if the
                    // loop reaches the last marker without a break. An empty array skips the loop
                    // and leaves mark_flag false, so the stage never ends.
                    rotaion_object[i].gameObject.renderer.enabled = false;
                    mark_flag = true;
                }
            }

			//全てのマークが表示されているか
			if (mark_flag) {
				all_state++;
				textUI.setText ("");
				tutorial_sting.init (ref explanatio_string_3);
				gameObject.SendMessage ("setRotationFlag", false);
			}
        }
    }

    private void third()
    {
        //3つ目のストリング
        if (!tutorial_sting.endFlag())
        {
            tutorial_sting.update();
            textUI.setText("歩き回れ!");
        }
        else
        {
            textUI.update();
            if (!send_damage_flag)
            {
                gameObject.SendMessage("setMoveFlag", true);
                gameObject.SendMessage("setRotationFlag", true);
                gameObject.SendMessage("iventDamage", 90.0f);
                send_damage_flag = true;
            }
            // Advances only when hp is exactly equal to max_hp.
            if (status.hp == status.max_hp)
            {
				gameObject.SendMessage("setMoveFlag", false);
                gameObject.SendMessage("setRotationFlag", false);
                all_state++;
                textUI.setText("");
                tutorial_sting.init(ref explanatio_string_4);
            }
  
        }
 
    }

    private void end()
    {
        //最終のストリング
        if (!tutorial_sting.endFlag())
        {
            tutorial_sting.update();
            // Pushed forward every frame while lines remain, so the delay counts from the frame
            // the last line ends. Lines ending at t=10 with a delay of 1 load the scene after
            // t=11.
            next_scene_time = Time.time + next_scene_add_time;
        }
        else
        {
            if (next_scene_time < Time.time)
            {
                gameObject.SendMessage("stopCamera");
                changeStage();
            }
        }
    }

    private void OnGUI()
    {
        // The message window is drawn only while lines are running. Once they end, nothing is
        // drawn here except the final fade.
        if (!tutorial_sting.endFlag())
        {
            base.OnGUI();
        }
        // The closing fade is drawn here, as GUI calls work only in OnGUI.
        else if (all_state == 3)
        {
            useFadeOut();
        }
    }

    public override void drawWindow(int windowID)
    {
        // Draws two rows at 10% and 16% of screen height, relative to the window rect, each 5%
        // tall. At 1080 pixels high they sit at y=108 and y=172.8 and are 54 pixels tall. The rows
        // show the first two entries of expression_string.
        GUI.Box(
        new Rect(2f * Screen.width / 100, 10f * Screen.height / 100, 100f * Screen.width / 100, 5f * Screen.height / 100),
        tutorial_sting.expression_string[0], font_style);
        GUI.Box(
        new Rect(2f * Screen.width / 100, 16f * Screen.height / 100, 100f * Screen.width / 100, 5f * Screen.height / 100),
        tutorial_sting.expression_string[1], font_style);


    }
}
