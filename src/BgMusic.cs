/*
 * On Start, creates a child GameObject whose AudioSource plays bgClip looping at half volume, and
 * stores that source in a static field.
 */
using UnityEngine;

public class BgMusic : MonoBehaviour {

	public AudioClip bgClip;
	/// <summary>
	/// Shared across instances, so each Start overwrites it.
	/// </summary>
	public static AudioSource bgAudioSource;

	// Use this for initialization
	void Start () {
		bgAudioSource = CreateAudioSource (bgClip, true, true, Vector3.zero);
	}

	private AudioSource CreateAudioSource(AudioClip clip, bool loop, bool playImmediately, Vector3 position){
		//create gameobject
		var AudioObj = new GameObject("audioBgmusic");
		AudioObj.transform.parent = this.transform;
		AudioObj.transform.localPosition = position;
		AudioObj.transform.localRotation = Quaternion.identity;

		//attach audio component to object
		AudioObj.AddComponent ( typeof(AudioSource) );
		AudioObj.audio.clip = clip;
		AudioObj.audio.playOnAwake = false;

		//set loop
		if (loop) {
			// Only looping sources get the 0.5 volume.
			AudioObj.audio.volume = 0.5f;
			AudioObj.audio.loop = true;
		} else {
			AudioObj.audio.loop = false;
		}

		//start playing
		if (playImmediately) {
			AudioObj.audio.Play ();
		}

		return AudioObj.audio;
	}
}
