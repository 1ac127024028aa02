/*
 * Sets enable once the angle between the player's forward direction and the vector from this
 * object to the player reaches 170 degrees, meaning the player faces it, and enable never resets.
 */
using UnityEngine;

public class RotationObject: MonoBehaviour {
	public bool enable;					//見つかったかどうか
	public GameObject player;			//プレイヤー
	private float angle;				//角度
	private float forward_angle;		//前に向いているか向いていないか
	
    private void Start()
    {
    }

    private void Update()
    {
		forward_angle = Vector3.Angle(player.transform.position - this.gameObject.transform.position,player.transform.forward);
        if (forward_angle >= 170 && forward_angle <= 260)
        {
			enable = true;
		}
	}
}
