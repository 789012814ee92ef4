/*
 * Shows a tilt hint on the first three enables, counted in PlayerPrefs as tiltPlayTimes; after
 * that the object destroys itself. Otherwise the description grows from zero after one second, and
 * the object is removed three seconds after Start.
 */
using UnityEngine;

public class MobileTiltIntro : MonoBehaviour {
	
	public GameObject description;
	public Vector3 originalScale;
	// Use this for initialization
	void OnEnable () {
        if (Application.isWebPlayer) 
		gameObject.SetActive(false);// webplayerda devre dışı
		if (PlayerPrefs.GetInt("tiltPlayTimes", 0) < 3)
		{
				transform.localScale = new Vector3(1,1,1);			
				PlayerPrefs.SetInt("tiltPlayTimes", PlayerPrefs.GetInt("tiltPlayTimes", 0) + 1);
		} else { 
		   Destroy(gameObject);
		   }
		
		// Read before zeroing, so iTween can grow the description back to this size.
		originalScale = description.transform.localScale;
		description.transform.localScale = Vector3.zero; //set the size to zero at first
		
		
	
	}
	
	void Start ()
	{
        Destroy(gameObject, 3f);
		iTween.ScaleTo(description,iTween.Hash("scale", originalScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad, "delay",1f));
	}
	void OnDisable() {
	}
}
