/*
 * Locks or unlocks a level button each time it is enabled, reading the level number from the
 * GameObject's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockLevel : MonoBehaviour {
    public GameObject kilit;

    void OnEnable() {

        int oyunOynanilanMaxLevel = PlayerPrefs.GetInt("Gameplayed") + 1;


        // Gameplayed 2 gives 3, so buttons named 1 to 3 unlock and those named 4 and up show
        // kilit.
        if (oyunOynanilanMaxLevel >= int.Parse(name))
        {
            kilit.SetActive(false);
            GetComponent<Button>().interactable = true;

        }
        else { 
            kilit.SetActive(true);
            GetComponent<Button>().interactable = false;
        }
    
    
    
    }
    
}
