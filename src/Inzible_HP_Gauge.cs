/*
 * Draws an enemy's HP bar and name above it. Update projects the enemy into GUI coordinates and
 * picks a colour band of the gauge texture from the HP ratio. OnGUI draws the backing, bar and
 * name at a fixed height when the enemy is close to the camera, otherwise following its screen
 * position.
 */
using UnityEngine;

public class Inzible_HP_Gauge : MonoBehaviour
{
	public GUIStyle nameStayle;
	public string InzibleName = string.Empty;
	private Vector3 monsterPos;
	private Texture2D hpGauge, hpGaugeBack;
	private float hitPointMax,hitPoint,hpTexCoordsID;
	// Use this for initialization
	void Start ()
	{
		hpGauge = Resources.Load("Texture/Enemy/UI_HP_gauge") as Texture2D;
		hpGaugeBack=Resources.Load("Texture/Enemy/UI_HpGauge_Back") as Texture2D;
		// The two listed names get their bar raised by 20% of screen height.
		if(InzibleName=="パンダ"||InzibleName=="ラブレター")
		{
			addPointY=Screen.height*0.2f;
		}
	}
	
	// Update is called once per frame
	float addPointY,correctPos;
	void Update ()
	{
		if(Camera.main!=null)
		{
			monsterPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			// Screen y counts up from the bottom and GUI y down from the top, hence the flip.
			monsterPos.y = Screen.height - monsterPos.y;
			// A negative GUI y means the enemy is above the top edge, so the bar is pinned
			// at 55 to stay on screen.
			if(monsterPos.y<0.0f)
			{
				monsterPos.y=55+correctPos;
			}else{
				monsterPos.y = monsterPos.y-addPointY+correctPos;
			}		
			
			hitPointMax=gameObject.GetComponent<Enemy_StatusKeeper>().max_hp;
			hitPoint=gameObject.GetComponent<Enemy_StatusKeeper>().hp;
			if(hitPoint<0.0f)
			{
				hitPoint=0.0f;
			}
			float ratio=hitPoint/hitPointMax;
			// Picks the texture row: a ratio above 0.7 uses 0.75, above 0.4 uses 0.5, otherwise
			// 0.25; hp 50 of 100 gives 0.5.
			if(ratio>0.7f)
			{
				hpTexCoordsID=0.75f;
			}else if(ratio>0.4f)
			{
				hpTexCoordsID=0.5f;
			}else
			{
				hpTexCoordsID=0.25f;
			}
		}
	}
	
	void OnGUI()
	{
		// Only enemies in front of the camera are drawn; within 8 units the bar sits at 30% of
		// screen height.
		if(monsterPos.z>0f)
		{
			if(monsterPos.z<8f)
			{
				// The backing is wider by 0.16w/128, half on each side: on a 1280-wide screen the
				// bar is 204.8 px and the backing 206.4 px.
				GUI.DrawTexture(new Rect(monsterPos.x-Screen.width*0.08f-Screen.width*0.16f/256,
				Screen.height*0.3f-(Screen.height*0.016f/15),
				Screen.width*0.16f+Screen.width*0.16f/128,
				Screen.height*0.016f+Screen.height*0.032f/15),
				hpGaugeBack);
				// The bar and its texture rect both shrink by the HP ratio, so the gauge is
				// cropped rather than squeezed.
				GUI.DrawTextureWithTexCoords(new Rect(monsterPos.x-Screen.width*0.08f,
				Screen.height*0.3f,
				Screen.width*0.16f*(hitPoint/hitPointMax),
				Screen.height*0.016f),hpGauge,
				new Rect(0f,hpTexCoordsID,hitPoint/hitPointMax,0.25f));
				GUI.Box(new Rect(monsterPos.x-Screen.width*0.08f,
				Screen.height*0.3f-Screen.height*0.02f,
				Screen.width*0.16f,
				Screen.height*0.016f),InzibleName,nameStayle);
			}else if(monsterPos.y<Screen.height&&monsterPos.y>0)
			{
				GUI.DrawTexture(new Rect(monsterPos.x-Screen.width*0.08f-Screen.width*0.16f/256,
				monsterPos.y-(Screen.height*0.016f/15),
				Screen.width*0.16f+Screen.width*0.16f/128,
				Screen.height*0.016f+Screen.height*0.032f/15),
				hpGaugeBack);
				GUI.DrawTextureWithTexCoords(new Rect(monsterPos.x-Screen.width*0.08f,
				monsterPos.y,
				Screen.width*0.16f*(hitPoint/hitPointMax),
				Screen.height*0.016f),hpGauge,
				new Rect(0f,hpTexCoordsID,hitPoint/hitPointMax,0.25f));
				GUI.Box(new Rect(monsterPos.x-Screen.width*0.08f,
				monsterPos.y-Screen.height*0.02f,
				Screen.width*0.16f,
				Screen.height*0.016f),InzibleName,nameStayle);
			}
		}
	}
}
