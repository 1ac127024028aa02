/*
 * Applies the movement-earned boost from StatusController to a Player_Shot on the same object:
 * up_point is sent as its power, and enable_flag is forwarded every frame. If Player_Shot is not
 * present yet, the update delegate holds only setScript. setScript retries every frame and, once
 * the component is found, replaces itself with checkEnable followed by mainUpdate.
 */
using UnityEngine;
public class ShotStatus : StatusController
{
    Player_Shot shot;
	public bool net_flag;
	void Start ()
    {
        base.Start();
        shot = this.gameObject.GetComponent<Player_Shot>();
        if(shot == null)
        {  
            update = setScript;
        }
        else
        {
            shot.SendMessage("setPower",up_point);            //撃つ強さを変える

            update += checkEnable;  //移動チェックを入れるかどうかを決める関数を呼ぶよ
            update += mainUpdate;   //通常使うアップデート
        }
    }
    void Update()
    {
        update();
    }
    public override void setScript()
    {
        shot = this.gameObject.GetComponent<Player_Shot>();
        if(shot != null)
        {           
            shot.SendMessage("setPower", up_point);
            update -= setScript;
            // checkEnable is added before mainUpdate, so mainUpdate forwards the flag that was
            // already updated this frame.
            update += checkEnable;  //移動チェックを入れるかどうかを決める関数を呼ぶよ
            update += mainUpdate;   //通常使うアップデート
        }
    }
    public override void mainUpdate()
    {
        // With net_flag set, only the locally owned instance sends the messages; OnGUI draws the
        // overlay only for that instance in the same way.
        if (!net_flag)
        {
            shot.SendMessage("powerUp", enable_flag);
            this.gameObject.SendMessage("setStatusUp",enable_flag);
        }
        else
        {
            if ((this.networkView.isMine) == true)
            {
                shot.SendMessage("powerUp", enable_flag);
                this.gameObject.SendMessage("setStatusUp", enable_flag);
            }
        }
    }
    void OnGUI()
    {
        if (!net_flag)
        {
            effectDraw();
        }
        else
        {
            if ((this.networkView.isMine) == true)
            {
                effectDraw();
            }
        }
    }
}
