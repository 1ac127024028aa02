/*
 * Shows the disconnection notice. After the base drawing it places one image over 13%–87% of the
 * width and 28%–72% of the height.
 */
using UnityEngine;

public class DisconnectedScene : Scene2DBase
{
	private Texture2D	dis_img;
	
	void Start()
	{
		base.Start();
		
		dis_img = Resources.Load( "Texture/GUI/disconnected/dis_connect_UI" ) as Texture2D;
	}
	
	void Update()
	{
		sceneUpdate();
	}
	
    void OnGUI()
    {
		base.OnGUI();
		
		GUI.DrawTexture( new Rect( 13 * ( Screen.width / 100.0f ) , 28 * ( Screen.height / 100.0f ) , 74 * ( Screen.width / 100.0f ) , 44 * ( Screen.height / 100.0f ) ) , dis_img );
    }
	
}
