/*
 * Points an on-screen arrow toward the nearest object tagged EnemyBase. The arrow hides while that
 * target is roughly ahead, and it pulses after the target has been out of that cone for a while.
 * Each update call either searches for a target, when none is held, or measures angles to the held
 * target to choose which side the arrow is drawn on. The fade state lives in alphaPoint and
 * permeateFlag. draw rotates the GUI matrix around the screen centre, draws with that alpha and
 * then rotates back.
 */
using UnityEngine;

public class EnemyPosUi : MonoBehaviour
{

	private Texture2D arrou_img;	//矢印画像
	private GameObject boss_object;	//ボスobj
	private float angle;	//角度
	private float side_angle;	//画面に対して
	private bool not_draw;	//描画するかどうか
	private float rotation_angle = 270f; //回転する角度
	private Texture2D clearArrou_img;	//クリア時の矢印描画
	private float clearTime;	//クリア時の時間
	public float clearAddTime = 3f; //時間のアドタイム
	private float alphaPoint = 1f;	//アルファ
	private bool clearFlag;	//クリア時か
	private bool permeateFlag;	//アルファ値を上げていくか

	// Use this for initialization
	void Start ()
	{
		arrou_img = Resources.Load ("Texture/GUI/PlayerUI/arrow_UI")as Texture2D;
		clearArrou_img = Resources.Load ("Texture/GUI/PlayerUI/arrow_UI")as Texture2D;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void update ()
	{
		setBossPos ();
	}

	private void setBossPos ()
	{
	
		if (boss_object != null) {

			// The vector runs from the target to this object, so an angle of 120 degrees or more
			// to forward means the target lies within 60 degrees ahead; Vector3.Angle returns
			// values from 0 to 180.
			angle = Vector3.Angle (gameObject.transform.position - boss_object.transform.position, gameObject.transform.forward);	
			side_angle = Vector3.Angle (gameObject.transform.position - boss_object.transform.position, gameObject.transform.right);



			//描画するかどうか

			if (angle >= 120f && angle <= 240f) {
				not_draw = true;

				clearTime = Time.time + clearAddTime;

			} else {
				//回転角度のぶん描画の方向を変える

				if (side_angle >= 90f && side_angle <= 180f) {
					not_draw = false;
					rotation_angle = 0f;
				}
				else if (side_angle >= 0f && side_angle <= 90f) {
					not_draw = false;
					rotation_angle = 180f;
				}



			}

			// clearTime is pushed forward on every call while the target is ahead, so pulsing
			// starts only after the target has stayed out of that cone for clearAddTime, 3 seconds
			// by default.
			if (clearTime < Time.time) {
				clearFlag = true;
				//消えるフラグが立っていて決められた値より小さくなったら次は逆に描画されるようにして表示させる
				if (!permeateFlag) {
					// Each call moves alpha 5 times deltaTime of the remaining way toward 0, about
					// 8 percent per frame at 60 fps; below 0.1 it snaps to 0 and the direction
					// flips toward 1.
					alphaPoint = Mathf.Lerp (alphaPoint, 0f, 5f * Time.deltaTime);
					if (alphaPoint < 0.1f) {
						permeateFlag = true;
						alphaPoint = 0f;
					}

				} else {
					alphaPoint = Mathf.Lerp (alphaPoint, 1f, 5f * Time.deltaTime);

					if (alphaPoint > 0.9f) {
						permeateFlag = false;
						alphaPoint = 1f;
					}
				}

			}else{
				clearFlag = false;
				alphaPoint = 1f;
				permeateFlag = false;
			}
		} else {
			// With no target held, this keeps the nearest EnemyBase object; anything at least a
			// million units away is never picked, and if none is found the search repeats on the
			// next call.
			GameObject[] bossObject = GameObject.FindGameObjectsWithTag ("EnemyBase");
			float beforDistance = 1000000;

			for (int i = 0; i < bossObject.Length; i++) {
				if (Vector3.Distance (bossObject [i].transform.position, this.gameObject.transform.position) < beforDistance) {
					beforDistance = Vector3.Distance (bossObject [i].transform.position, this.gameObject.transform.position);
					boss_object = bossObject [i];
				}
			}
		}

	
	}

	public void draw ()
	{

		Vector2 pivot = new Vector2 ((Screen.width) * 0.5f, (Screen.height) * 0.5f);
		// The rotation is undone after drawing so that GUI drawn later is not turned as well.
		GUIUtility.RotateAroundPivot (rotation_angle, pivot); 
		if (!not_draw) {
			GUI.color = new Color (1f,1f,1f,alphaPoint);

			GUI.DrawTexture (new Rect (Screen.width * 0.55f, Screen.height * 0.4f, Screen.width * 0.1f, Screen.height * 0.2f), arrou_img);
			GUI.color = new Color (1f,1f,1f,1f);
		}
		GUIUtility.RotateAroundPivot (-rotation_angle, pivot);
	}

}
