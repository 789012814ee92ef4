/*
 * Toggles a looping song and a tape light when this object is multi-tapped. Start builds a child
 * AudioSource holding the clip, looping at full volume and not playing yet. The tap handler casts
 * a ray from the main camera through the tap position. Only when the hit collider's transform is
 * this object's transform does it flip the playing state, then start or stop the song and show or
 * hide the light to match.
 */
using UnityEngine;

public class touchcheck : MonoBehaviour {

	public AudioClip sarki1;
	public GameObject teyplight;
	/// <summary>
	/// Static, so every instance shares it and the last Start to run sets it.
	/// </summary>
	public static AudioSource sarkiSource;
	bool caliyor;

	void OnEnable()
	{
		
		teyplight.SetActive(false);//teyp ışıkları
		// Subscribed on enable and removed on disable, so a disabled object receives no taps.
		Gesture.onMultiTapE += OnMultiTap;
	}
	
	void OnDisable()
	{
		Gesture.onMultiTapE -= OnMultiTap;
	}


	void Start () {
	
		sarkiSource=CreateAudioSource(sarki1,true,false,Vector3.zero);



	
	}

	
	AudioSource CreateAudioSource(AudioClip clip, bool loop, bool playImmediately,Vector3 position) {
		GameObject go=new GameObject("audioSarki");
		go.transform.parent=transform;
		go.transform.localPosition=position;
		go.transform.localRotation=Quaternion.identity;
		go.AddComponent(typeof(AudioSource));
		
		go.audio.clip = clip;
		go.audio.playOnAwake=false;
		if (loop)
		{
			go.audio.volume=1f;
			go.audio.loop = true;
		}
		
		else{
			go.audio.loop = false;
		}
		
		if (playImmediately) {
			go.audio.Play();
		}
		return go.audio;
	}

	
	void OnMultiTap(Tap tap)
	{
		
		Ray ray = Camera.main.ScreenPointToRay(tap.pos);
		RaycastHit hit;
		
		if(Physics.Raycast(ray,out hit, Mathf.Infinity)) //RAYCAST OLAYI...
		{
			if (hit.collider.transform==gameObject.transform)
			{
				caliyor=!caliyor;
				
				
				
				if (caliyor) {
					teyplight.SetActive(true);
					sarkiSource.volume=1;

					sarkiSource.Play();
					
				}
				else{
					teyplight.SetActive(false);
					sarkiSource.Stop();
					
				}
				
			}
		}
	}
}
