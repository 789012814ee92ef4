/*
 * Runs the level loop of a truck-and-cargo driving game: level choice, start, restart, a
 * per-second countdown, the damage HUD, pause, and the win or lose window. A level begins through
 * LevelClicked or NextLevelClicked into LevelStart, or through TryAgain for a replay. Either path
 * clears old cargo, starts the countdown with InvokeRepeating and runs the MovePos coroutine,
 * which zeroes, repositions and unfreezes the truck and kasa and spawns that level's cargo prefab.
 * Update watches the shared flags levelFailed and levelCompleted, set by the timer, the damage
 * check or other scripts, and calls GameOverFn to freeze everything and show the result.
 * Time.timeScale is the main pause switch, so the countdown and every WaitForSeconds stop while it
 * is 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first GManager to run Awake; any later one leaves it unchanged.
    /// </summary>
    public static GManager instance;
    public GameObject messageWindowPanel;//level tamamlandi penceresi
    public GameObject karanlik;
    public GameObject truck;
    public GameObject kasa; //kasa olayi
    public GameObject levelWindow;
    public GameObject pausePanel;
    public GameObject showLevelNoPanel;
    public Button pauseBtn;
    public Button nextLevelButton;
    public Button moreGamesButton;
    /// <summary>
    /// Indexed by currentLevelNumber - 1, so levels 1 to 8 need at least eight prefabs.
    /// </summary>
    public GameObject[] cargoPrefab; //kasa prefableri
    [HideInInspector]public bool gameStart;
    /// <summary>
    /// Once either flag is true while gameStart is set, the next Update calls GameOverFn;
    /// LevelStart and TryAgain clear both.
    /// </summary>
    [HideInInspector]public bool levelFailed;
    /// <summary>
    /// Set true to ask for one redraw of the damage text; Update redraws and clears it only while
    /// gameStart is true.
    /// </summary>
    [HideInInspector]public bool updateHud;
    [HideInInspector]public bool levelCompleted;
    public Transform cargoPos;

    // RESET
    GameObject cloneCargo;
    /// <summary>
    /// Captured once in Start, before any driving, so every restart puts the truck and kasa back at
    /// the same pose.
    /// </summary>
    Vector3 initialTruckPos;
    Vector3 initialKasaPos;
    Vector3 initialCargoPos;
    
    Quaternion originalTruckRotation;
    Quaternion originalKasaRotation;
    Quaternion originalCargoRotation;
    /// <summary>
    /// Damage percentage: above 50 the HUD text turns red, above 100 the level fails and the text
    /// stays at %100.
    /// </summary>
    [HideInInspector] public int carDmgValue;
    /// <summary>
    /// One-based; arrays such as levelTimer and levelCompStr are read at currentLevelNumber - 1.
    /// </summary>
    [HideInInspector]public int currentLevelNumber;

    // HUD
    public Text dialogText;
    public Text dialogLevelCompTextMesh;
    public Text carDmgValueText;
    public Text timeValueText;
    public string[] levelCompStr;
    /// <summary>
    /// Seconds per level; the countdown subtracts one per second and GetTimeString splits it into
    /// minutes and seconds.
    /// </summary>
    public int[] levelTimer;

    /// <summary>
    /// Failure message written by the timer or the damage check and shown by GameOverFn.
    /// </summary>
    [HideInInspector] public string dialogAciklama = string.Empty;
    /// <summary>
    /// Fixed to 8 in Start; completing level 8 shows the final congratulations instead of a
    /// next-level button.
    /// </summary>
    int totalLevel;

    //Time Bombs Variables
    [HideInInspector] public int timeRemaining;
    public AudioClip checkpointClip;
    /// <summary>
    /// Static, so other scripts can play the checkpoint clip through it; created in Start.
    /// </summary>
    public static AudioSource checkpointAudioSource;
    public GameObject dialog; // bunu camara basili tut aktif pasif yapmak yerine
    public CarCamerasController carCamera;
    /// <summary>
    /// When true, MovePos switches carCamera to view 3 around the cargo spawn and back to view 1
    /// afterwards.
    /// </summary>
    [HideInInspector]
    public bool vincentOturdu = false;
    // Pausing menü variables
    bool pause = false;
    void Awake()
    {
        CreateInstance();                
    }
    void Start()
    {
        vincentOturdu = false;
        totalLevel = 8;
        karanlik.SetActive(true);
        levelWindow.SetActive(true);
        levelWindow.GetComponent<GEAnim>().MoveIn();
        // With timeScale 0, physics, the countdown and coroutine waits stay still until LevelStart
        // sets it back to 1.
        Time.timeScale = 0;// hile bu oyun her an pause olabilir

        initialTruckPos = truck.transform.position;
        originalTruckRotation = truck.transform.rotation;
        initialKasaPos = kasa.transform.position;
        originalKasaRotation = kasa.transform.rotation;
       
        checkpointAudioSource = CreateAudioSource(checkpointClip, false, false, Vector3.zero);
        // Clearing first leaves a single TogglePauseMenu listener, even if listeners were also
        // wired in the editor.
        pauseBtn.onClick.RemoveAllListeners();
        pauseBtn.onClick.AddListener(() => TogglePauseMenu());
    }

    void CreateInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Update()
    {
        // GetKey fires every frame the key is held: F5 completes the level, F6 fails it, and F10
        // wipes all PlayerPrefs, including the Gameplayed unlock progress.
        if (Input.GetKey(KeyCode.F5) )
        {
            levelCompleted = true;
        }
        if (Input.GetKey(KeyCode.F6) )
        {
            levelFailed = true;
        }
        if ( Input.GetKey(KeyCode.F10) )
        {
            PlayerPrefs.DeleteAll();
            Debug.Log("Silindi.");
        }
        // gameStart is cleared by GameOverFn, so the end of a level is handled once and the flags
        // cannot retrigger it between levels.
        if (gameStart)
        {            
            if (updateHud)
            {
                UpdateHud();
                updateHud = false;
            }

            // Strictly above 100: a value of 100 still plays on, 101 fails the level.
            if (carDmgValue > 100)
            {
                dialogAciklama = "!!! Level Failed !!! \n Truck Damaged.";
                levelFailed = true;
            }
            if (levelFailed || levelCompleted)
            {
                GameOverFn();
            }

        }
    }
    /// <summary>
    /// Order matters: old cargo is destroyed first, the countdown and MovePos start, and timeScale
    /// goes to 1 last so the coroutine's waits begin counting.
    /// </summary>
    public void LevelStart()
    {
        DestroyAllCargo();
        karanlik.SetActive(false);
        levelFailed = levelCompleted = false;
        gameStart = true;
        truck.GetComponent<CarDamage>().repair = true;
        carDmgValue = 0;
        // Level 3, for example, reads levelTimer[2].
        timeRemaining = levelTimer[currentLevelNumber-1];
        updateHud = true;
        // First tick after one second, then every second; callers cancel any earlier repeat first
        // (GameOverFn, DestroyOldCargoCancelInvoke), so a single countdown runs.
        InvokeRepeating("decreaseTimeRemaining", 1.0f, 1.0f);

        StartCoroutine(MovePos());
        truck.GetComponent<FollowPath>().StartWayPoint();

        BgMusic.bgAudioSource.mute = false;
        Time.timeScale = 1;

        showLevelNoPanel.GetComponentInChildren<Text>().text = "Level: " + currentLevelNumber;
        showLevelNoPanel.GetComponent<GEAnim>().MoveIn();
    }
    /// <summary>
    /// Replays the current level like LevelStart, but cancels the countdown itself and leaves the
    /// music and the level-number panel alone.
    /// </summary>
    public void TryAgain()
    {
        DestroyAllCargo();

        if (karanlik.activeSelf)
        {
            karanlik.SetActive(false);
        }

        karanlik.SetActive(false);
        levelFailed = levelCompleted = false;
        CancelInvoke("decreaseTimeRemaining");
        InvokeRepeating("decreaseTimeRemaining", 1.0f, 1.0f);
        gameStart = true;
        truck.GetComponent<CarDamage>().repair = true;


        carDmgValue = 0;
        timeRemaining = levelTimer[currentLevelNumber - 1];
        updateHud = true;

        StartCoroutine(MovePos());
        truck.GetComponent<FollowPath>().StartWayPoint();
        Time.timeScale = 1;
    }
    /// <summary>
    /// Freezing first keeps the truck and cargo still until MovePos has moved them back to the
    /// start.
    /// </summary>
    public void ReplayGameClicked()
    {
        messageWindowPanel.GetComponent<GEAnim>().MoveOut();

        MoveOutRandomGamesButton();
        // MAKE OLD LEVEL AGAIN!
        FreezeRigidbodyAgain();
        TryAgain();
    }

    /// <summary>
    /// The colour is chosen before the decrement: at 60 the text stays white and shows 0:59, and
    /// the next tick turns it red. A value of 1 becomes 0 and fails the level.
    /// </summary>
    void decreaseTimeRemaining()
    {
        if (timeRemaining < 60)
        {           
            timeValueText.color = Color.red;
        }
        else
        {
            timeValueText.color = Color.white;
        }

        timeRemaining--;
        timeValueText.text = GetTimeString(timeRemaining);
        if (timeRemaining == 0)
        {
            dialogAciklama = "!!! Level Failed !!! \n Time Finished.";
            levelFailed = true;
        }
    }
    /// <summary>
    /// For example, 51 shows a red %51, and 120 shows a red %100.
    /// </summary>
    void UpdateHud()
    {
        if (carDmgValue > 50)
        {
            
            carDmgValueText.color = Color.red;
        }
        else
        {
            
            carDmgValueText.color = Color.white;
        }

        if (carDmgValue > 100)
        {
            carDmgValueText.text = "%100";
        }
        else
        {
            carDmgValueText.text = "%" + carDmgValue.ToString();
        }
    }
    /// <summary>
    /// Stops time, physics and the countdown first, then shows the failure or completion window
    /// depending on which flag is set.
    /// </summary>
    void GameOverFn()
    {
        //Freeze all rigidbodys
        Time.timeScale = 0;    
        FreezeRigidbodyAgain();
        CancelInvoke("decreaseTimeRemaining");
        // Clearing gameStart stops Update from calling this again for the same ending.
        gameStart = false;

        SoundController.CarSoundOnOff(false);
        karanlik.SetActive(true);
        if (levelFailed)
        {
            //animation
            dialogLevelCompTextMesh.color = Color.red;
            dialogLevelCompTextMesh.text = dialogAciklama;
            messageWindowPanel.SetActive(true);
            messageWindowPanel.GetComponent<GEAnim>().MoveIn();
            // A failed level offers no next-level button, only replay or the level menu.
            nextLevelButton.gameObject.SetActive(false);
            moreGamesButton.GetComponent<GEAnim>().MoveIn();
        }
        if (levelCompleted)
        {
            // The interstitial ad is requested on completion only.
            SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
            dialogLevelCompTextMesh.color = Color.green;
            dialogLevelCompTextMesh.text = levelCompStr[currentLevelNumber - 1];

            // Gameplayed holds the highest completed level and grows by one only when the current
            // level is above it: stored 2, finishing level 3 saves 3, while replaying level 1
            // changes nothing. Finishing level 8 saves nothing.
            if (currentLevelNumber < totalLevel)
            {
                int oyun_oynanilanLevel = PlayerPrefs.GetInt("Gameplayed");

                if (currentLevelNumber > oyun_oynanilanLevel)
                {
                    oyun_oynanilanLevel++;
                    PlayerPrefs.SetInt("Gameplayed", oyun_oynanilanLevel);
                }
                nextLevelButton.gameObject.SetActive(true);
            }
            else
            {
                dialogLevelCompTextMesh.text = "!!! Congratulations !!! \n You Successfully Finished Game. Thank you for play.";
                messageWindowPanel.SetActive(true);
                nextLevelButton.gameObject.SetActive(false);
            }
            //animation
            messageWindowPanel.SetActive(true);
            messageWindowPanel.GetComponent<GEAnim>().MoveIn();
            moreGamesButton.GetComponent<GEAnim>().MoveIn();
        }
    }

    /// <summary>
    /// Puts the truck, kasa and cargo to sleep and locks all position and rotation axes, so nothing
    /// drifts while the game is paused.
    /// </summary>
    public void FreezeRigidbodyAgain()
    {
        truck.rigidbody.Sleep();
        kasa.rigidbody.Sleep();

        truck.rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        kasa.rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;

        if (cloneCargo)
        {
            // Iterating a Transform visits direct children only, so only cargo pieces one level
            // deep are frozen.
            foreach (Transform cargoElement in cloneCargo.transform)
            {
                if (cargoElement.gameObject.rigidbody != null)
                {
                    cargoElement.gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
                    cargoElement.gameObject.rigidbody.Sleep();
                }
            }
        }

    }

    /// <summary>
    /// Zeroes motion, waits, restores the start pose and gear, then unfreezes the truck and later
    /// the cargo, each step half a second apart in scaled time.
    /// </summary>
    IEnumerator ResetPos()
    {
        truck.rigidbody.velocity = Vector3.zero;
        kasa.rigidbody.velocity = Vector3.zero;
        truck.rigidbody.angularVelocity = Vector3.zero;
        kasa.rigidbody.angularVelocity = Vector3.zero;

        yield return new WaitForSeconds(0.5f);

        truck.transform.position = initialTruckPos;
        truck.transform.rotation = originalTruckRotation;
        kasa.transform.position = initialKasaPos;
        kasa.transform.rotation = originalKasaRotation;

        truck.GetComponent<Drivetrain>().gear = 1;
        truck.GetComponent<Drivetrain>().rpm = 0;
        
        CargoCheck.cargoCheck = true;

        yield return new WaitForSeconds(0.5f);

        //rigidbody yeniden aktif hale getiriliyor, daha normal
        truck.rigidbody.WakeUp();
        kasa.rigidbody.WakeUp();

        truck.rigidbody.constraints = RigidbodyConstraints.None;
        kasa.rigidbody.constraints = RigidbodyConstraints.None;

        yield return new WaitForSeconds(0.5f);

        CargoRigidbodyNone();

    }
    /// <summary>
    /// At scaled time 0 motion is zeroed, at 0.5 the truck is moved to the start and cargo spawns
    /// at 1.0, and everything is unfrozen at 1.5. With vincentOturdu true, two extra one-second
    /// camera waits move the spawn to 2.0 and the unfreeze to 3.5.
    /// </summary>
    IEnumerator MovePos()
    {
        // Setting a position does not clear rigidbody velocity, so speed is zeroed first, before
        // the move.
        TruckVelZero();
     
        yield return new WaitForSeconds(0.5f);

        TruckGoStartPos();

        yield return new WaitForSeconds(0.5f);

        if (vincentOturdu)
        {
            carCamera.CameraDegistir(3);
            yield return new WaitForSeconds(1f);
        }


        CargoOlustur();

        yield return new WaitForSeconds(0.5f);

        if (vincentOturdu)
        {
            yield return new WaitForSeconds(1f);
            carCamera.CameraDegistir(1);
        }
        CargoRigidbodyNone();
        TruckRigidbodyNone();    
    }
    void TruckVelZero()
    {
        truck.rigidbody.velocity = Vector3.zero;
        kasa.rigidbody.velocity = Vector3.zero;
        truck.rigidbody.angularVelocity = Vector3.zero;
        kasa.rigidbody.angularVelocity = Vector3.zero;
    }
    void TruckGoStartPos()
    {
        truck.transform.position = initialTruckPos;
        truck.transform.rotation = originalTruckRotation;
        kasa.transform.position = initialKasaPos;
        kasa.transform.rotation = originalKasaRotation;

        truck.GetComponent<Drivetrain>().gear = 1;
        truck.GetComponent<Drivetrain>().rpm = 0;
    }
    /// <summary>
    /// Spawns only when cloneCargo is null or destroyed (Unity's null check treats a destroyed
    /// object as null), and records the spawn pose.
    /// </summary>
    void CargoOlustur()
    {
        if (cloneCargo == null)
        {
            cloneCargo = Instantiate(cargoPrefab[currentLevelNumber - 1], cargoPos.position, Quaternion.identity) as GameObject;
            initialCargoPos = cloneCargo.transform.position;
            originalCargoRotation = cloneCargo.transform.rotation;
            
        }
    }
    void TruckRigidbodyNone()
    {
        truck.rigidbody.WakeUp();
        kasa.rigidbody.WakeUp();

        truck.rigidbody.constraints = RigidbodyConstraints.None;
        kasa.rigidbody.constraints = RigidbodyConstraints.None;
        
    }
    
    /// <summary>
    /// CargoCheck.cargoCheck is raised only when cargo exists to be unfrozen.
    /// </summary>
    public void CargoRigidbodyNone()
    {
        if (cloneCargo)
        {
            foreach (Transform cargoElement in cloneCargo.transform)
            {
                if (cargoElement.gameObject.rigidbody != null)
                {
                    cargoElement.gameObject.rigidbody.constraints = RigidbodyConstraints.None;
                    cargoElement.gameObject.rigidbody.WakeUp();
                }
            }
       
            CargoCheck.cargoCheck = true;
        }
    }
    public void DestroyOldCargoCancelInvoke()
        { 
         DestroyAllCargo();
         CancelInvoke("decreaseTimeRemaining");
    }

    /// <summary>
    /// Destroys every object in the scene tagged "cargo", but only when a cloneCargo exists;
    /// Destroy takes effect at the end of the frame.
    /// </summary>
    void DestroyAllCargo()
    {
        if (cloneCargo)
        {
            GameObject[] eskiCargo = GameObject.FindGameObjectsWithTag("cargo");

            foreach (GameObject cargo in eskiCargo)
            {
                Destroy(cargo);
            }
        }

    }
    /// <summary>
    /// 125 gives 2:05, 5 gives 0:05, 600 gives 10:00; only the seconds are zero-padded.
    /// </summary>
    string GetTimeString(int timeRemain)
    {
        string timeMin = (timeRemain / 60).ToString();
        string timeSec = (timeRemain % 60).ToString();

        if (timeSec.Length == 1)
        {
            timeSec = "0" + timeSec;
        }

        return timeMin + ":" + timeSec;
    }

    /// <summary>
    /// Builds a child object holding an AudioSource that never plays on awake; looping sources also
    /// get volume 0.5.
    /// </summary>
    AudioSource CreateAudioSource(AudioClip clip, bool loop, bool playImmediately, Vector3 position)
    {
        GameObject go = new GameObject("audioBgmusic");
        go.transform.parent = transform;
        go.transform.localPosition = position;
        go.transform.localRotation = Quaternion.identity;
        go.AddComponent(typeof(AudioSource));
        go.audio.clip = clip;
        go.audio.playOnAwake = false;

        if (loop)
        {
            go.audio.volume = 0.5f;
            go.audio.loop = true;
        }
        else
        {
            go.audio.loop = false;
        }

        if (playImmediately)
        {
            go.audio.Play();
        }

        return go.audio;
    }

    /// <summary>
    /// TogglePauseMenu runs first and sets timeScale to 1, so LevelMenuCall must follow to set it
    /// back to 0.
    /// </summary>
    public void LevelMenu()
    {
        TogglePauseMenu();
        LevelMenuCall();
    }
    /// <summary>
    /// whichLevel is the one-based number from the pressed level button.
    /// </summary>
    public void LevelClicked(int whichLevel)
    {

        DestroyOldCargoCancelInvoke();
        currentLevelNumber = whichLevel;
        levelWindow.GetComponent<GEAnim>().MoveOut();
        pauseBtn.gameObject.GetComponent<GEAnim>().MoveIn();

        LevelStart();
        // Waits one scaled second so the level window's MoveOut can play before it is hidden;
        // LevelStart has already set timeScale to 1.
        StartCoroutine(LevelMenuPasif());
    }

    IEnumerator LevelMenuPasif()
    {
        yield return new WaitForSeconds(1f);
        levelWindow.SetActive(false);
    }

    /// <summary>
    /// Pauses everything, stops the countdown and clears the cargo, so picking a level afterwards
    /// starts clean.
    /// </summary>
    void LevelMenuCall()
    {
        Time.timeScale = 0; // freeze the time, everuthing is stil.
        karanlik.SetActive(true);
        levelWindow.SetActive(true);
        levelWindow.GetComponent<GEAnim>().MoveIn();
        CancelInvoke("decreaseTimeRemaining"); // geri sayım durdu
        FreezeRigidbodyAgain();
        DestroyAllCargo();
    }
    /// <summary>
    /// The next-level button is shown only below level 8, so currentLevelNumber stays within the
    /// arrays: level 3 becomes 4 and reads levelTimer[3].
    /// </summary>
    public void NextLevelClicked()
    {
        currentLevelNumber++;
        karanlik.SetActive(false);
        SoundController.CarSoundOnOff(true);
        LevelStart();  // start the level
        messageWindowPanel.GetComponent<GEAnim>().MoveOut();

        MoveOutRandomGamesButton();
    }

    /// <summary>
    /// Picks a new random game so the button shows a different one next time.
    /// </summary>
    void MoveOutRandomGamesButton()
    {
        moreGamesButton.GetComponent<GEAnim>().MoveOut();
        // find random game again
        LoadXML.instance.FindRandomGame();
    }

    public void LevelMenuClicked()
    {
        messageWindowPanel.GetComponent<GEAnim>().MoveOut();

        MoveOutRandomGamesButton();
        
        LevelMenuCall();
    }

    /// <summary>
    /// timeScale carries across scene loads, so it is reset before going back to the menu.
    /// </summary>
    public void MainMenu()
    {
        Time.timeScale = 1;
        Application.LoadLevel("Menu");
    }
    /// <summary>
    /// Unpausing first restores timeScale, sound and the pause button before the level restarts.
    /// </summary>
    public void RestartGame()
    {

        TogglePauseMenu();
        FreezeRigidbodyAgain();
        TryAgain();
    }
    void DeactivateWindow()
    {
        dialog.SetActive(false);
    }
    /// <summary>
    /// The dialog is hidden one scaled second later, after TryAgain has set timeScale to 1.
    /// </summary>
    public void RestartClicked()
    {
        
       
        karanlik.SetActive(false);
        Invoke("DeactivateWindow",1f);
        SoundController.CarSoundOnOff(true);
       
        TryAgain();
    }
    /// <summary>
    /// Entering pause hides the pause button, mutes car sound and music, and stops time; leaving
    /// pause reverses each step.
    /// </summary>
    public void TogglePauseMenu()
    {
        pause = !pause;
        karanlik.SetActive(pause);
        if (pause)
        {
            pauseBtn.gameObject.GetComponent<GEAnim>().MoveOut();
            pausePanel.GetComponent<GEAnim>().MoveIn();
            SoundController.CarSoundOnOff(false);
            BgMusic.bgAudioSource.mute = true;
           
           
            Time.timeScale = 0;
        }
        else // when Unpause
        {
            pausePanel.GetComponent<GEAnim>().MoveOut();
            pauseBtn.gameObject.GetComponent<GEAnim>().MoveIn();
            Time.timeScale = 1;
            SoundController.CarSoundOnOff(true);
            BgMusic.bgAudioSource.mute = false;
        }
        
    }
    public void MoreCloseClicked()
    {
        moreGamesButton.GetComponent<GEAnim>().MoveOut();
    }

    
}
