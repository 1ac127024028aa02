using UnityEngine;

/// <summary>
/// Plays a sound effect through the AudioSource on its object. setInitPlay loads the clip at a
/// Resources path into that AudioSource (adding one if needed), so it works right after
/// AddComponent or Instantiate, before Start.
/// </summary>
public class UseAudio : MonoBehaviour {
	public void setInitPlay(string arg_path){
		AudioSource audio_source = gameObject.GetComponent<AudioSource>();
		if (audio_source == null) {
			audio_source = gameObject.AddComponent<AudioSource>();
		}
		audio_source.clip = Resources.Load(arg_path) as AudioClip;
	}

	public void sePlay(){
		gameObject.GetComponent<AudioSource>().Play();
	}
}
