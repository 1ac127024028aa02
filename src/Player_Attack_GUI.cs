using UnityEngine;

/// <summary>
/// Base attack UI with empty hooks for subclasses.
/// </summary>
public class Player_Attack_GUI : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public virtual void mainUpdate ()
	{

	}

	public virtual void guiUpdate ()
	{

	}

}
