/*
 * Shared base for enemy AI. Update runs the virtual AI_Update only while the Enemy_StatusKeeper
 * reports hp above zero, and subclasses override AI_Update. Players are found by the "MainCamera"
 * tag. Each targeting helper refreshes that array and writes one choice into targets by its own
 * rule: the furthest non-blade player, the nearest low-health player, or the player holding heat.
 * Teleporte puts the enemy on a circle around a random player and arms oneInstantiate so the warp
 * effect spawns once.
 */
using UnityEngine;

public class AI_Base : MonoBehaviour {
	public GameObject[] player;
	public GameObject targets;
	public int player_count;
	public Enemy_StatusKeeper enemy_status;

	protected float tele_theta;
	public float less_hp_point = 0.3f;
	protected GameObject teleporte_object;	// エフェクト保存用
	private bool teleporte_flug = true;		// エフェクト生成フラグ

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// enemy_status must be set before the first frame, either in the inspector or by init.
		if (enemy_status.hp > 0) {
			AI_Update();
		}
	}

	public virtual void AI_Update(){
	}

	/// <summary>
	/// init also loads the warp effect prefab that oneInstantiate spawns, so it should run before
	/// the first teleport effect.
	/// </summary>
	public void init(){
		player = GameObject.FindGameObjectsWithTag ("MainCamera");
		if (enemy_status == null) {
			enemy_status = gameObject.GetComponent<Enemy_StatusKeeper>();
		}
		teleporte_object = Resources.Load ("PreFab/Enemy/WarpParticles") as GameObject;
	}

	public void playerSet(){
		player = GameObject.FindGameObjectsWithTag ("MainCamera");
	}
	// player登録処理
	protected bool  setShotPlayer(){
		player = GameObject.FindGameObjectsWithTag ("MainCamera");
		// The returned value is the job_type of the last player looped over, not of the chosen
		// target, and it stays true when no players are found. For example, players [false, true]
		// pick the first but return true.
		bool blade_team = true;
		float furthest_distance = 0;
		foreach( GameObject temp in player ){
			blade_team = temp.GetComponent<Player>().job_type;
			// Only players whose job_type is false are candidates. The first one beats the
			// starting distance of 0, and any farther one replaces it. targets is left unchanged
			// if there are none.
			if (!blade_team) {
				if( furthest_distance < Vector3.Distance( gameObject.transform.position, temp.transform.position ) ){
					furthest_distance = Vector3.Distance( gameObject.transform.position, temp.transform.position );
					targets = temp;
				}
			}
		}
		return blade_team;
	}

	// 体力が少ないplayer登録処理
	protected void setLessHpPlayer(){
		player = GameObject.FindGameObjectsWithTag ("MainCamera");
		float most_friends_hp = 1000;
		// A player qualifies only if closer than 20 units and hp/max_hp is below less_hp_point.
		// For example, 25 of 100 gives 0.25, which is under the default 0.3, so a player 12 units
		// away becomes targets.
		float nearest_distance = 20;
		foreach( GameObject temp in player ){
			if( temp.GetComponent<Player_Status>().hp / temp.GetComponent<Player_Status>().max_hp < less_hp_point ){ 
				if( nearest_distance > Vector3.Distance( gameObject.transform.position, temp.transform.position ) ){
					nearest_distance = Vector3.Distance( gameObject.transform.position, temp.transform.position );
					targets = temp;
				}
			}
		}
	}

	protected void setHeat(){
		if (enemy_status.enableHeatOverPoint()) {	
			player = GameObject.FindGameObjectsWithTag ("MainCamera");
			for(int i=0; i<player.Length; i++){
				// Runs only while enableHeatOverPoint is true, and picks the player whose
				// entry_nubmer equals the status keeper's heat object number.
				if(enemy_status.getHeatObjectNumber() == player[i].GetComponent<Player>().entry_nubmer){
					targets = player[i];
					Debug.Log("setHeat!!!" + player[i].GetComponent<Player>().entry_nubmer);
				}
			}
		}
	}
	
	public void Teleporte(){
		if (player.Length != 0) {
			int PlayerNumber = 0;
			// Integer Random.Range excludes its upper bound, so the index is always 0 to Length-1.
			PlayerNumber = Random.Range (0, player.Length );
			// Random.Range(-3, 0) yields -3, -2 or -1, so tele_theta falls by 80, 160 or 240. Cos
			// and Sin read it as radians, placing the enemy 40 units from the player on XZ at its
			// current height.
			tele_theta += 80 * Random.Range ( -3, 0 );
			gameObject.transform.position = new Vector3( player[PlayerNumber].transform.position.x + 40.0f * Mathf.Cos ( tele_theta ), gameObject.transform.position.y, player[PlayerNumber].transform.position.z + 40.0f * Mathf.Sin ( tele_theta ));
		
			// Re-arms oneInstantiate so the next call spawns the warp effect at the new position.
			teleporte_flug = true;
		}
	}

	// Teleporteで出すエフェクトの一回目のみのｲﾝｽﾀﾝｼｪｲﾄ
	protected void oneInstantiate(){
		if (teleporte_flug) {
			//	出現時エフェクト
			Instantiate ( teleporte_object, gameObject.transform.position, gameObject.transform.rotation );
			teleporte_flug = false;
		}
	}
}
