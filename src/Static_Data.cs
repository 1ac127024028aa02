/*
 * Keeps player name, count, job and boss type on an object that persists across scene loads. On
 * Start, when two GameData-tagged objects exist the running copy destroys itself; the fields then
 * reset to an empty name, NONJOB and count 1.
 */
using UnityEngine;

public class Static_Data : MonoBehaviour{
    public enum JOBLIST{
        NONJOB = -1,
        GUNNER,
        BLADER
    }
    public string Player_Name;
    public int Player_Count;
    public JOBLIST Player_Job;
    public int boss_type;

    // Use this for initialization
    void Start() {
        
        GameObject[] objs = GameObject.FindGameObjectsWithTag("GameData");
        if( objs.Length == 2){
            Debug.Log("kowasita");
            Destroy(gameObject);
        }
        Player_Name = string.Empty;
        Player_Job = JOBLIST.NONJOB;
        Player_Count = 1;
    }

    // Update is called once per frame
    void Update () {
        DontDestroyOnLoad(gameObject);
    }

    void setBoss( int argInt){
        boss_type = argInt;
	}

    /// <summary>
    /// true selects GUNNER, false BLADER.
    /// </summary>
    void setJob(bool argJob){
        if ( argJob == true){
            Player_Job = JOBLIST.GUNNER;
        }
        else{
            Player_Job = JOBLIST.BLADER;
        }
    }


}
