using UnityEngine;

/// <summary>
/// Shared fields for ClientPlayer and ServerPlayer; the subclasses own all per-frame logic.
/// </summary>
public class Player : MonoBehaviour
{
	public Player_Attack attack;	//攻撃スクリプト
	public Player_Attack_GUI attack_gui;	//攻撃UIスクリプト
	public Player_Status status;	//ステータス
	public p_Move pMove;	//プレイヤーの移動
	public PlayerUi player_ui;	//player_ui
	public bool attack_flag = true;
	public getCamera get_camera;	//カメラスクリプト

	protected bool clear_eable = false;	//クリアしたか
	private float clear_time;// クリアのテキストを表示する時間
	public float clear_add_time = 1f;	//クリア無事になるまでの時間


	public int entry_nubmer;	//エントリー番号
	/// <summary>
	/// Seconds of counting after death before the game-over flag is set.
	/// </summary>
	public float dead_move_max_size = 10f;	//死亡したフラグが立ってから移動する時間
	protected float dead_move_size;	//死亡したフラグが立ってから経過した時間(ステージ遷移のため)
	public GameData game_data;	//gameデータ

	protected bool name_change;	//名前が変更されたかどうか
	public int destoryNumber;	//キルした数

	private Vector3 befor_mouse_pos; // 前のフレームのマウスの位置
	private float rotation_spd = 5f; // 回転速度
	private Vector2 rotation_point = new Vector2 (0f, 0f);
	private float spd = 15f;	// 移動速度
	public bool debugMode;

	public bool job_type;
	protected GameObject bossObject;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

}
