using UnityEngine;

public class Tutorial_Statu : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
				
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Receives setAttackNumber and ignores the value.
	/// </summary>
	void setAttackNumber( int argNumber )
	{
	}

}
