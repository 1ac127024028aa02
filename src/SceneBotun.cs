/*
 * Draws an icon button and a text button, and prints a different message when each one is clicked.
 */
using UnityEngine;

public class SceneBotun : MonoBehaviour {
	
	public Texture2D icon;
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	void OnGUI () {
		
		if(GUI.Button(new Rect(10,10,100,50),icon)){
			MonoBehaviour.print("アイコンをクリックしました");
		}
		
		if(GUI.Button(new Rect(10,70,100,20),"これはテキストです")){
			MonoBehaviour.print("テキスト ボタンをクリックしました");
		}
	}
}
