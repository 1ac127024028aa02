/*
 * Moves the object across the ground plane with W, S, A or D and fires an attack when the left
 * mouse button is released. Start attaches a Player_Shot component as the attack handler. Each
 * frame, Update applies at most one movement key and then checks the mouse.
 */
using UnityEngine;

public class AIT_player : MonoBehaviour {
	float spd = 5.0f;
	float rotation_spd = 5.0f;
	Vector2 rotation_point = new Vector2(0,0);
	Player_Attack p_attack;
	Vector3 befor_mouse_pos;
	// Use this for initialization
	void Start () {
		befor_mouse_pos = Input.mousePosition;
		// The added Player_Shot is held as a Player_Attack, so the attackUpdate call in Update
		// runs on it; Update relies on Start having run first.
		p_attack = gameObject.AddComponent<Player_Shot> ();

	}
	
	// Update is called once per frame
	void Update () {
		// Because this is an else-if chain, only one key moves the object per frame: W wins over
		// S, S over A, and A over D.
		if (Input.GetKey (KeyCode.W)) {
			// Pitch is zeroed before Translate so local forward stays level even when the object
			// is tilted, and the saved angles are then restored to keep the view's pitch. At spd
			// 5, a 0.02 s frame moves the object 0.1 units.
			Vector3 saved_angles = gameObject.transform.eulerAngles;
			gameObject.transform.eulerAngles = new Vector3( 0, gameObject.transform.eulerAngles.y, gameObject.transform.eulerAngles.z );
			gameObject.transform.Translate(Vector3.forward*spd*Time.deltaTime);
			gameObject.transform.eulerAngles = saved_angles;
		} else if (Input.GetKey (KeyCode.S)) {
			Vector3 saved_angles = gameObject.transform.eulerAngles;
			gameObject.transform.eulerAngles = new Vector3 ( 0, gameObject.transform.eulerAngles.y, gameObject.transform.eulerAngles.z );
			gameObject.transform.Translate (Vector3.back * spd * Time.deltaTime);
			gameObject.transform.eulerAngles = saved_angles;
		} else if (Input.GetKey (KeyCode.A)) {
			Vector3 saved_angles = gameObject.transform.eulerAngles;
			gameObject.transform.eulerAngles = new Vector3 ( 0, gameObject.transform.eulerAngles.y, gameObject.transform.eulerAngles.z );
			gameObject.transform.Translate (Vector3.left * spd * Time.deltaTime);
			gameObject.transform.eulerAngles = saved_angles;
		} else if (Input.GetKey (KeyCode.D)) {
			Vector3 saved_angles = gameObject.transform.eulerAngles;
			gameObject.transform.eulerAngles = new Vector3 ( 0, gameObject.transform.eulerAngles.y, gameObject.transform.eulerAngles.z );
			gameObject.transform.Translate (Vector3.right * spd * Time.deltaTime);
			gameObject.transform.eulerAngles = saved_angles;
	}
		if ( Input.GetMouseButtonUp(0) ) {
			p_attack.attackUpdate();
			
		}
		befor_mouse_pos = Input.mousePosition;
	}
	
	void	getDamage( float argDamage ){
	}
}
