/*
 * Reveals a sequence of explanation steps, each split on full-width spaces into lines that a
 * StringAnimation types out one after another into expression_string. init must be called first
 * with the step array, and update is then driven each frame by its owner. When a step's lines are
 * done, the next step starts after one second or on a left click, and endFlag turns true after the
 * last step.
 */
using UnityEngine;

public class TutorialString : MonoBehaviour {
	public	StringAnimation	string_animation;

	private string[]	explanatio_string;			//	表示するテキスト

	private int now_state;							//	説明のステップカウンタ
	protected int string_count;						//	1ステップ内のテキスト行数

	private float next_state_add_time = 1.0f;		//	ステップカウンタを加算する時間
	private float next_state_time;					//	ステップカウンタを加算するタイミング。

	private bool next_falg;							//	次の行の説明に移行できるかのフラグ。
	private bool end_falg;							//	すべての行の説明が終わったらtrue

	public 	string[]	expression_string = new string[3];		//	説明する言葉

	protected string[]	set_string = new string[3];		//	説明する言葉


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}




	public void update(){
	//	説明を次に進める。
		if( ! next_falg ){
		//	表示されるアニメーションが起動中かどうか
			if( string_animation.enableStinrg() ){
				expression_string[string_count] += string_animation.getString();
			}
		//	終わったら次の行にする。
			if( string_animation.endString() ){
				// When the count reaches the number of lines, the step is complete and the
				// one-second wait begins; finishing at time 10.0 advances on the first frame after
				// 11.0.
				string_count ++;
			//	1ステップが終わったら
				if( string_count == set_string.Length ){
					next_falg = true;
					next_state_time = Time.time + next_state_add_time;
				}else{
				//	次の行に進める
					string_animation.init(set_string[string_count]);
				}
			}
		}else{
		//	マウスの左クリックでstate加算
			if( Input.GetMouseButtonDown(0) ){
				initString();
				now_state ++;
				// Reaching the array length means the last step is past, so end_falg is set
				// instead of loading another step.
				if( now_state != explanatio_string.Length ){
					setString(explanatio_string[now_state]);
					string_animation.init(set_string[0]);
				}else{
					end_falg = true;
				}
				next_falg = false;
				// One click advances one step: neither the timer below nor the reveal-all block runs
				// in the same frame.
				return;
			}
			
			if( Time.time > next_state_time ){
				initString();
				now_state ++;
				if( now_state != explanatio_string.Length ){
					setString(explanatio_string[now_state]);
					string_animation.init(set_string[0]);
				}else{
					end_falg = true;
				}
				next_falg = false;
			}
		}

	//	クリックしたらすべて表示させる。
		if( Input.GetMouseButtonDown(0) ){
			next_falg = true;
			next_state_time = Time.time + next_state_add_time;
			for(int i = 0; i < set_string.Length; i++){
				expression_string[i] = set_string[i];
			}
		}
	}

	public bool endFlag(){
		return end_falg;
	}

	public void init(ref  string[] argStrings){
		explanatio_string =  argStrings;
		setString(explanatio_string[0]);
		string_animation.init(set_string[0]);
		end_falg = false;
		next_falg = false;
		now_state = 0;
		string_count = 0;
	}

	public void setString(string arg_string){
		for( int i = 0; i < arg_string.Split(char.Parse("　")).Length; i++ ){
			set_string = arg_string.Split(char.Parse("　"));
		}
	}

	public void initString(){
		for(int i = 0; i < set_string.Length; i++){
			set_string[i] = string.Empty;
		}

		// expression_string has three slots, so exactly three are cleared whatever the line count.
		for(int i = 0; i < 3; i++){
			expression_string[i] = string.Empty;
		}

		string_count = 0;
	}
}
