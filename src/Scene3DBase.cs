using UnityEngine;

/// <summary>
/// Empty Start and Update hide SceneBase's own, so a derived 3D scene gets none of the delegate
/// setup unless it calls init.
/// </summary>
public class Scene3DBase : SceneBase 
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
