/*
 * Plays one-shot sound effects and exposes the most recently started instance through Static.
 * Crash, click and pick-up clips go through a two-source rotation, while coin and money clips play
 * on this object's own AudioSource. In scenes with a build index below 2, BgSoundsObj is switched
 * off.
 */
using UnityEngine;

public class GameSoundController : MonoBehaviour
{

    public AudioClip Slider;
    public AudioClip clickSound;
    public AudioClip CarCrashSound;
    public AudioClip coinHitSound;
    public AudioClip pickUpSound;
    public AudioClip moneyPickupSound;


    public static GameSoundController Static;
    public AudioSource[] audioSources;

    public AudioSource boostAudioControl;
    public GameObject BgSoundsObj;


    void Start()
    {

        Static = this;
        if (Application.loadedLevel < 2 && BgSoundsObj)
        {
            BgSoundsObj.SetActive(false);
        }
    }

    public void PlayCarCrashSound()
    {
        SwitchAudioSources(CarCrashSound);
    }

    public void PlayClickSound()
    {
        SwitchAudioSources(clickSound);
    }

    public void playCoinHit()
    {

        audio.PlayOneShot(coinHitSound);

    }

    public void playMoneyPickup()
    {
        audio.PlayOneShot(moneyPickupSound);
    }

    public void PlayPowerPickUp()
    {
        SwitchAudioSources(pickUpSound);
    }
    public void PlaySlider()
    {

    }


    /// <summary>
    /// Source 1 is used only while source 0 is busy, so two clips can overlap; a third clip goes to
    /// source 1 again. Needs at least two entries.
    /// </summary>
    void SwitchAudioSources(AudioClip clip)
    {
        //Logic of changing the sources of the audio clips

        if (audioSources[0].isPlaying)
        {
            audioSources[1].PlayOneShot(clip);
        }
        else
        {
            audioSources[0].PlayOneShot(clip);
        }

    }
}
