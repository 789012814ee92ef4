/*
 * Loads build scene 1 asynchronously and shows its progress as a whole percentage on this object's
 * Text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour {
    AsyncOperation async;

	void Start () {
        StartCoroutine(LoadScene());
	}
	
	// Update is called once per frame
	void Update () {
        // The cast truncates, so a progress of 0.456 shows Loading 45%.
        GetComponent<Text>().text = string.Format("Loading {0}%", (int)(async.progress * 100)); 
	}

    IEnumerator LoadScene() {
        async = Application.LoadLevelAsync(1);
        yield return async; // text 100%
    }
}
