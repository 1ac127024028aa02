/*
 * Runs the blade attack each frame: attackUpdate picks the nearest enemy base and lets
 * Blader_Action handle the swipe. It then sets Blader_UI.attack_flag when that enemy is near and
 * ahead of the camera, and passes the flag to sendDamage. init must run first, since it creates
 * the Blader_Action that attackUpdate uses.
 */
using UnityEngine;

public class Blader : Player_Attack 
{	

	public  GameObject enemy;
	private float blader_to_enemy_dis;
	private float blade_range = 40.0f;
	private float player_angle;
	private float player_angle_limit = 140;
	private float player_angle_Max=180f,player_angle_Min=135f;
	private bool enemy_state = true;
	//色々なフラグの変更・取得・スクリプトの取得
	private Blader_Action blader_action;
	private Blader_UI blader_ui;
	
	// Use this for initialization
	void Start ()
	{
		blader_ui = gameObject.GetComponent<Blader_UI>();
		checkEnemy();
	}
	
	// Update is called once per frame

	void Update ()
	{
		
	}

	public override void init()
	{
		blader_action = gameObject.AddComponent<Blader_Action>();
		blader_action.init();
	}

	public override void attackUpdate()
	{		
		checkEnemy();		
		blader_action.Attack();

		if(enemy != null)
		{
			Vector3 pos;
			pos =  new Vector3(enemy.transform.position.x,0,enemy.transform.position.z);
			// Only the enemy's height is zeroed. An angle of 180 means the enemy is straight
			// ahead, so the 135 to 180 window below accepts about 45 degrees either side. Example:
			// distance 30 with angle 160 sets the flag, and angle 120 clears it.
			player_angle = Vector3.Angle(camera.transform.position - pos,camera.transform.forward);
		
			blader_to_enemy_dis = Vector3.Distance(new Vector3(camera.transform.position.x,0,camera.transform.position.z),
			                                       new Vector3(enemy.transform.position.x,0,enemy.transform.position.z));
			if (blade_range > blader_to_enemy_dis && player_angle >= player_angle_Min)
			{
				if (player_angle <= player_angle_Max)
				{
					blader_ui.attack_flag = true;
				}else{
					blader_ui.attack_flag = false;
				}				
			}else
			{
				blader_ui.attack_flag = false;
			}
		}else{
			blader_ui.attack_flag = false;
		}
		blader_action.sendDamage(blader_ui.attack_flag);
	
	} 

	/// <summary>
	/// Keeps the previous enemy when no base is within blade_range, but a lone base is taken at any
	/// distance.
	/// </summary>
	void checkEnemy()
	{

				GameObject[] enemy_bases = GameObject.FindGameObjectsWithTag("EnemyBase");
				float nearest_dis = blade_range;
				for (int x = 0;x < enemy_bases.Length;x++){

						if(Vector3.Distance(enemy_bases[x].transform.position,gameObject.transform.position) < nearest_dis)
						{
								nearest_dis = Vector3.Distance(enemy_bases[x].transform.position,gameObject.transform.position);
								enemy = enemy_bases[x];
						}

				}
		if(enemy_bases.Length == 1)
		{
			enemy = enemy_bases[0];
		}
				if( enemy == null)
				{
					enemy_state = false;
				}
				else
				{
					enemy_state = true;
				}
	}
}
