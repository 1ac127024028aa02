using UnityEngine;

/// <summary>
/// Base attack; subclasses override init and attackUpdate.
/// </summary>
public class Player_Attack : MonoBehaviour
{	
	public float attack_point = 10;	//攻撃力
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	//攻撃力のみ取得(サーバーだけ)
	public float getAttackPoint(){
		
		return attack_point;
	}
	
	//初期化
	public virtual void  init (){

	}

	//アタック関数
	public virtual void attackUpdate ()
	{

	}
	
}
