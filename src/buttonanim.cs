/*
 * Clicked resumes time and car sound, clears gameStart, then hides this object one second later.
 */
using UnityEngine;

public class buttonanim : MonoBehaviour {

void OnEnable(){

}


public void Clicked(){

Time.timeScale=1;

SoundController.CarSoundOnOff(true);

GManager.instance.gameStart=false;

Invoke("DeactivateWindow",1);


}

void DeactivateWindow(){


gameObject.SetActive(false);

}

}
