/*
 * Sets up Android push notifications, AdMob banner and interstitial units, and a rate-us popup
 * through SA_Singleton service objects. Awake adds the cloud-message listeners before registration
 * starts, so OnRegistered can post the device's registration id to registerUrl. banner1 is static
 * and shared: HideBanner and DestroyBanner act on it, and DestroyBanner sets it to null until
 * Awake creates a new one.
 */
using System;
using UnityEngine;

public class GoogleNative : MonoBehaviour { 

    public static GoogleMobileAdBanner banner1;

    public string           MY_BANNERS_AD_UNIT_ID		    = string.Empty;
    public string           MY_INTERSTISIALS_AD_UNIT_ID     = string.Empty;
    public string           registerUrl                     = "http://www.evvario.com/register.php";

    string rateText = "If you enjoy playing Super Truck Driver, please take a moment to rate it. Thanks for your support!";
    string rateUrl = "market://details?id=com.evvario.supertruckdriver";


	void Awake() {
        //Catch cloud message registration success event       
        SA_Singleton<GoogleCloudMessageService>.instance.addEventListener("cloud_message_service_registration_recived", OnRegistered);

        //Catch cloud message received event
        SA_Singleton<GoogleCloudMessageService>.instance.addEventListener("cloud_message_loaded", OnMessageLoaded);

        // Listeners are added above first, so the registration and message events raised from here
        // are caught.
        SA_Singleton<GoogleCloudMessageService>.instance.InitPushNotifications();
        SA_Singleton<GoogleCloudMessageService>.instance.RgisterDevice();

        SA_Singleton<AndroidAdMobController>.instance.Init(MY_BANNERS_AD_UNIT_ID);
        SA_Singleton<AndroidAdMobController>.instance.AddKeyword("game");
        banner1 = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(MY_BANNERS_AD_UNIT_ID);

        // If the controller reports it is initialised, the interstitial unit is changed only when
        // it differs from MY_INTERSTISIALS_AD_UNIT_ID; otherwise Init is called again with that
        // id.
        if (SA_Singleton<AndroidAdMobController>.instance.IsInited)
        {
            if (!SA_Singleton<AndroidAdMobController>.instance.InterstisialUnitId.Equals(MY_INTERSTISIALS_AD_UNIT_ID))
            {
                SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
            }
        }
        else
        {
            SA_Singleton<AndroidAdMobController>.instance.Init(MY_INTERSTISIALS_AD_UNIT_ID);
        }
    }
       

	// Use this for initialization
	void Start () {
		
	}	
	


    private void ExitGame()
    {
        Application.Quit();
    }
    public void RateDialogPopUp()
    {
        AndroidRateUsPopUp popup = AndroidRateUsPopUp.Create("Rate Us", rateText, rateUrl);
        // The close handler is attached right after the popup is created, so the player's answer
        // reaches OnRatePopUpClose.
        popup.OnComplete += OnRatePopUpClose;
    }

    /// <summary>
    /// Each answer is only logged, and every result, including REMIND or one outside the three
    /// cases, ends by quitting the app.
    /// </summary>
    void OnRatePopUpClose(AndroidDialogResult result)
    {

        switch (result)
        {
            case AndroidDialogResult.RATED:
                Debug.Log("RATED button pressed");
                break;
            case AndroidDialogResult.REMIND:
                Debug.Log("REMIND button pressed");
                break;
            case AndroidDialogResult.DECLINED:
                Debug.Log("DECLINED button pressed");
                break;
        }
       
        ExitGame();

    }
  
    void OnMessageLoaded() {
        AN_PoupsProxy.showMessage("Message", "" + SA_Singleton<GoogleCloudMessageService>.instance.lastMessage);
    }

    void OnNotificationIdLoaded(int notificationid) {
        AN_PoupsProxy.showMessage("Message", "" + notificationid);
    }
           
	void OnRegistered() {
        // The string array alternates names and values: regId, AppName and SenderId, each followed
        // by its value.
        Web.GetPost(registerUrl,
                            new string[] { "regId" , SA_Singleton<GoogleCloudMessageService>.instance.registrationId,
                            "AppName", "SuperTruckDriver", "SenderId" , "YOUR_SENDER_ID"});

    }

    void LoadLastMessage() {
        SA_Singleton<GoogleCloudMessageService>.instance.LoadLastMessage();
    }



    public void HideBanner() {
      banner1.Hide();
    }

	/// <summary>
	/// Removes the banner by its id through the controller before dropping the shared reference.
	/// </summary>
	public void DestroyBanner() {
        SA_Singleton<AndroidAdMobController>.instance.DestroyBanner(banner1.id);
		banner1 = null;
	}


}
