/*
 * Reveals a string one character at a time. init stores the string and sets the start position.
 * enableStinrg reports true once return_add_time has passed and characters remain, getString
 * returns the next character and restarts the timer, allStrings jumps to the end, and endString
 * reports completion. getString does not check bounds itself, so callers check enableStinrg first.
 */
using UnityEngine;

public class StringAnimation : MonoBehaviour {

    string base_string;
    //---今何文字目かを入れる---
    int now_number;
    //---文字ごとに時間を空けるための処理---
    float return_time;
    public float return_add_time = 0.1f;
    

    void Start () {
	
	}

    void Update () {
	
	}

    public void init(string arg_string){

        base_string = arg_string;
        //---１文字ずつ格納するため最初は-１に設定---
        now_number = -1;
        //---格納しだす時間を設定---
        return_time = Time.time + return_add_time;
    }

    //---文字が取得できるかどうか---
    public bool enableStinrg(){
        // For an empty string, Length − 1 is −1, which equals now_number after init, so no
        // character is ever offered and endString is true at once.
        if (return_time < Time.time && now_number != base_string.Length-1)
        {
            return true;
        }
        else { 
            return false;
        }
    }

    //---一文字ずつ取得---
    public string getString(){

        now_number++;
        return_time = Time.time + return_add_time;
        return base_string.Substring(now_number,1);

    }

    //---全ての文字取得---
    public string allStrings(){
        now_number = base_string.Length - 1;
        return base_string;
    }

    //---文字を総て取得したかどうか---
    public bool endString(){
        if (now_number == base_string.Length - 1)
        {
            return true;
        }
        else {
            return false;
        }
    
    }
}
