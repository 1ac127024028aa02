/*
 * Pulses the alpha of a blue GUIText between 0 and 1 at one unit per second, a two-second cycle,
 * as long as its owner calls update each frame.
 */
using UnityEngine;

public class UIText : MonoBehaviour {
	public GUIText text;

	private bool alpha_rising; 
	private float alpha = 1;				//	透明度を0.0 ~ 1.0に制御する変数

	private bool firstFlag;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void update(){
		// After setText, the first update resets alpha to 1 and rising, which the upper clamp
		// immediately flips to falling, so new text fades out from full.
		if( ! firstFlag ){
			init();
			firstFlag = true;
		}

	//	加算減算の判定
		if(! alpha_rising){
		//	countを減らす
			alpha -= 1.0f * Time.deltaTime;
		//	色を変える
			text.color = new Color(0.00f, 0.62f, 0.98f, alpha);

			if( alpha < 0.0f ){
				alpha = 0.0f;
				alpha_rising =! alpha_rising;
			}
		}else{
		//	countを増やす
			alpha += 1.0f * Time.deltaTime;
		//	色を変える
			text.color = new Color(0.00f, 0.62f, 0.98f, alpha);
            if (alpha > 1.0f)
            {
                alpha = 1.0f;
				alpha_rising =! alpha_rising;
			}
		}
	}

	public void setText(string argText){
		text.text = argText;
		firstFlag = false;
		alpha = 0.0f;
	//	色を変える
		text.color = new Color(0.00f, 0.62f, 0.98f, alpha);
	}

	private void init(){
		alpha_rising = true;
		alpha = 1;
	}
}
