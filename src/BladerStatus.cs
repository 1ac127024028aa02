/*
 * Connects the inherited status logic to a Blader_Action on the same object. Once that component
 * is found, it receives up_point, and from then on every frame the inherited enable_flag is sent
 * to it as powerUp and to the object as setStatusUp. In networked play only the owner's copy sends
 * these messages and draws effects.
 */
using UnityEngine;

public class BladerStatus : StatusController {
	//ブレードタイプの時に扱うスクリプト

	//ブレードタイプのスクリプトの関数で上昇値を設定するために使用する処理
	private Blader_Action blader;

	//ネットかどうかを認識する変数
	public bool net_flag = false;

	void Start () {
		//継承したスクリプトの初期化処理を使用
		base.Start ();
		//ブレートタイプのスクリプトを取り出す処理
		blader = gameObject.GetComponent<Blader_Action> ();
		//次の処理でブレードスクリプトを取り出して代入できる状態になるまで決定を行う
		if (blader == null) {
			// This is assignment, not +=, so only setScript runs until Blader_Action appears;
			// setScript then removes itself and adds the two per-frame handlers.
			update = new delegateUpdate(setScript);
		} else {
			blader.SendMessage("setPower" , up_point);
			update += checkEnable;
			update += mainUpdate;
		}
	}
	
	void Update () {
		update ();
	}

	/*
	 * ぷれいやーのプレハブに配置されるのがタイミングが遅いので
	 * update で アニメーションスクリプトを立ち上げるのを毎フレーム調べて配置が成功警素は毎フレーム使われる関数は
	 * いくらもスクリプトを外す
	 */
	public override void setScript(){
		blader = gameObject.GetComponent<Blader_Action> ();

		if (blader != null) {
			blader.SendMessage("setPower" , up_point);
			update -= setScript;
			update += checkEnable;
			update += mainUpdate;
		}
	}

	//上昇値を渡して上昇させている
	public override void mainUpdate(){
		//オンラインプレイかどうか
		if (!net_flag) {
			blader.SendMessage ("powerUp" , enable_flag);
			gameObject.SendMessage("setStatusUp" , enable_flag);
		} else if (networkView.isMine) {
			blader.SendMessage ("powerUp" , enable_flag);
			gameObject.SendMessage("setStatusUp" , enable_flag);
		}
	}



	void OnGUI () {
		if (!net_flag) {
			effectDraw();	
		} else if (networkView.isMine) {
			effectDraw();
		}
	}
}
