/*
 * Turns a mouse or touch swipe into a blade slash. init spawns a trail object, a powered-up trail
 * object, a screen-to-world camera and a blade collider under this player. Attack, called each
 * frame, reads press and release, moves the collider and trails along a stretched swipe path and
 * expires the timers. sendDamage arms the collider once per qualifying swipe, and a later Attack
 * call disarms it once attack_time passes.
 */
using UnityEngine;

public class Blader_Action : MonoBehaviour {

	public GameObject rendererObj;
	private GameObject rendererObjUp;
	public GameObject subcamera;
	public GameObject BladeCollider;

	public Vector3 touchPosStr;
	public Vector3 touchPosEnd;
	public Vector3 endpos;

	public float rendererPosZ = 15.0f;
	private float damage_add_time = 1.0f;
	public float attack_add_time = 1.0f;
	private float render_add_time = 0.5f;
	private float up_power = 1.0f;
	
	private bool damage_flag;
	private float damage_time;
	private bool renderer_flag;
	public TrailRenderer trailRenderer;
	private float render_time;
	
	
	private Vector3 move_end_point;
	private UseAudio auido;
	// Use this for initialization
	void Start () {
		
	}

	private float attack_time;
	
	// Update is called once per frame
	void Update () {
		
	}

	private bool disable_render;
	public void init(){
		
		rendererObj = Resources.Load("PreFab/rendererObj") as GameObject;
		rendererObjUp = Resources.Load("PreFab/rendererObjUp") as GameObject;
		subcamera = Resources.Load("PreFab/player/subcamera") as GameObject;
		rendererObj  = Instantiate(rendererObj,gameObject.transform.position ,Quaternion.identity)as GameObject;
		rendererObj.renderer.enabled = false;
		rendererObj.transform.parent = gameObject.transform;
		rendererObjUp = Instantiate(rendererObjUp,gameObject.transform.position ,Quaternion.identity)as GameObject;
		rendererObjUp.renderer.enabled = false;
		rendererObjUp.transform.parent = gameObject.transform;
		subcamera = Instantiate(subcamera,Vector3.zero,Quaternion.identity)as GameObject;
		
		BladeCollider = Resources.Load("Prefab/BladeCollider")as GameObject;
		BladeCollider = Instantiate(BladeCollider,gameObject.transform.position,Quaternion.identity) as GameObject ;
		BladeCollider.renderer.enabled=false;
		BladeCollider.transform.parent = gameObject.transform;
		BladeCollider.SendMessage("setNumber",gameObject.GetComponent<Player>().entry_nubmer);
	

		trailRenderer = rendererObj.GetComponent<TrailRenderer>();


		auido = gameObject.AddComponent<UseAudio>();
		auido.setInitPlay("SE/B_slash_03");


		// Starting the lerp target at the collider's own position keeps it still until the first
		// swipe.
		touchPosEnd = BladeCollider.transform.localPosition;

	}
	
	public void Attack()
	{		
		if(Time.time > attack_time)
		{
			BladeCollider.SendMessage("sendChange",false);
		}		
		
		// The collider eases 10% of the remaining distance per call toward touchPosEnd; the trails
		// ease 50%, but only while a slash is showing.
		BladeCollider.transform.localPosition = Vector3.Lerp(BladeCollider.transform.localPosition,touchPosEnd,0.1f);	
		if(renderer_flag)
		{
			rendererObj.transform.localPosition = Vector3.Lerp(rendererObj.transform.localPosition,touchPosEnd,0.5f);
			rendererObjUp.transform.localPosition = Vector3.Lerp(rendererObj.transform.localPosition,touchPosEnd,0.5f);
		}
		
		//フラグチェック
		if(Time.time > damage_time)
		{
			damage_flag = false;
		}
		
		if(Time.time > render_time)
		{
			renderer_flag = false;
			trailRenderer.enabled = false;
		}
		
		
		if(Input.GetMouseButtonDown(0)){
			
			trailRenderer.enabled = false;
			touchPosStr =  Input.mousePosition;
			touchPosStr = subcamera.camera.ScreenToWorldPoint( touchPosStr );
			// Depth is forced to rendererPosZ, so every swipe point shares one local depth.
			touchPosStr = new Vector3(touchPosStr.x,touchPosStr.y,rendererPosZ) ;
			Debug.Log("touchPosStr="+touchPosStr);
			rendererObj.transform.localPosition = touchPosStr;
			rendererObjUp.transform.localPosition = touchPosStr;
			touchPosEnd = touchPosStr;
			BladeCollider.transform.localPosition = touchPosStr;
			
			
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			touchPosEnd = Input.mousePosition;
			touchPosEnd = subcamera.camera.ScreenToWorldPoint(touchPosEnd);
			touchPosEnd = new Vector3(touchPosEnd.x,touchPosEnd.y,rendererPosZ);

			// Swipes shorter than 3 world units are ignored.
			if(Vector3.Distance(touchPosStr,touchPosEnd) >= 3.0f)
			{
				auido.sePlay();
				trailRenderer.enabled = true;
				
				//終点位置設定 
				Vector3 temp_pos = touchPosStr - touchPosEnd;
				// Stretches the swipe tenfold past both ends. Example: start (0,0) and end (4,0)
				// give temp (-40,0), so the objects jump from about (0,0) to (-40,0) and glide
				// toward the new touchPosEnd (44,0).
				temp_pos = new Vector3(temp_pos.x * 10 , temp_pos.y * 10 , 0.0f);
				rendererObj.transform.localPosition += temp_pos;
				rendererObjUp.transform.localPosition += temp_pos;
				BladeCollider.transform.localPosition += temp_pos;
				touchPosEnd -= temp_pos;
				Debug.Log("rendererObj.transform.localPosition=" + rendererObj.transform.localPosition);
				Debug.Log("touchPosEnd="+touchPosEnd);
				// A swipe may deal damage for 1 second and shows its trail for 0.5 seconds.
				damage_time = Time.time + damage_add_time;
				damage_flag = true;
				renderer_flag = true;
				render_time = Time.time + render_add_time;
				
			}
			
		}


	}

	/// <summary>
	/// Clearing damage_flag means each swipe arms the collider at most once, and only when the
	/// caller reports an enemy in range.
	/// </summary>
	public void sendDamage(bool argFlag)
	{
		if(argFlag)
		{
			if(damage_flag)
			{
				damage_flag = false;
				attack_time = Time.time + attack_add_time;
				BladeCollider.SendMessage("sendChange",argFlag);
			}
		}

	}

	private void damageEnd()
	{
		damage_flag = false;
	}

	/// <summary>
	/// Private, so reachable only from this class or through Unity messages. true switches to the
	/// powered-up trail and sends up_power through upPoint; false returns to the normal trail and
	/// sends 1.0. The outgoing trail is disabled only when the choice flips against disable_render.
	/// </summary>
	private void powerUp( bool argFlag )
	{

		if(argFlag)
		{
			if(disable_render)
			{
				disable_render = false;
				trailRenderer.enabled = false;
			}
			trailRenderer = rendererObjUp.GetComponent<TrailRenderer>();
			BladeCollider.SendMessage("upPoint",up_power);
		}else
		{
			if(!disable_render)
			{
				disable_render = true;
				trailRenderer.enabled = false;
			}
				trailRenderer = rendererObj.GetComponent<TrailRenderer>();
			BladeCollider.SendMessage("upPoint", 1.0f);

		}

	}

	/// <summary>
	/// Clamps to at least 1, so 0.5 becomes 1.0; the value is used by the next powerUp(true).
	/// </summary>
	private void setPower(float argPower)
	{
		if(argPower < 1.0f)
		{
			argPower = 1.0f;
		}
		up_power = argPower;
	}

}
