// Stand-in for the Android native plugin: ads, push messages and native dialogs. Ads and push are services
// that can't be had here: these print what they are asked, and the start plays the device's part.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnionAssets.FLE;

namespace UnionAssets.FLE
{
	public delegate void EventHandlerFunction();
}

public class SA_Singleton<T> where T : new()
{
	public static readonly T instance = new T();
}

public class AndroidAdMobController
{
	int banners;
	public bool IsInited { get; private set; }
	public string InterstisialUnitId { get; private set; } = "";

	public void Init(string unitId)
	{
		IsInited = true;
		InterstisialUnitId = unitId;
		Console.WriteLine("ad: init " + unitId);
	}

	public void AddKeyword(string keyword) { Console.WriteLine("ad: keyword " + keyword); }

	public void SetInterstisialsUnitID(string unitId)
	{
		InterstisialUnitId = unitId;
		Console.WriteLine("ad: interstitial unit " + unitId);
	}

	public void StartInterstitialAd() { Console.WriteLine("ad: interstitial " + InterstisialUnitId); }

	public GoogleMobileAdBanner CreateAdBanner(string unitId)
	{
		var banner = new GoogleMobileAdBanner(++banners);
		Console.WriteLine("ad: banner " + banner.id + " " + unitId);
		return banner;
	}

	public void DestroyBanner(int id) { Console.WriteLine("ad: destroy banner " + id); }
}

public class GoogleMobileAdBanner
{
	public readonly int id;
	public GoogleMobileAdBanner(int id) { this.id = id; }
	public void Hide() { Console.WriteLine("ad: hide banner " + id); }
}

/// <summary>Issues a registration id when the device registers; Receive is a push message arriving.</summary>
public class GoogleCloudMessageService
{
	readonly Dictionary<string, EventHandlerFunction> listeners = new Dictionary<string, EventHandlerFunction>();
	public string registrationId, lastMessage;

	public void addEventListener(string name, EventHandlerFunction handler)
	{
		listeners.TryGetValue(name, out var before);
		listeners[name] = before + handler;
	}

	public void InitPushNotifications() { Console.WriteLine("push: init"); }

	public void RgisterDevice()
	{
		// The id is a random GUID made on the spot, not one issued by Google's messaging service,
		// and the registration event fires at once rather than when that service answers.
		registrationId = Guid.NewGuid().ToString("N");
		Console.WriteLine("push: registered " + registrationId);
		Dispatch("cloud_message_service_registration_recived");
	}

	public void LoadLastMessage() { Dispatch("cloud_message_loaded"); }

	public void Receive(string message)
	{
		lastMessage = message;
		Dispatch("cloud_message_loaded");
	}

	void Dispatch(string name)
	{
		if (listeners.TryGetValue(name, out var handler)) handler();
	}
}

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

/// <summary>The open dialog waits for the player's Answer; rating opens the store page.</summary>
public class AndroidRateUsPopUp
{
	public static AndroidRateUsPopUp open;
	public event Action<AndroidDialogResult> OnComplete;
	string url;

	public static AndroidRateUsPopUp Create(string title, string text, string url)
	{
		Console.WriteLine("dialog: " + title + " / " + text + " / " + url);
		return open = new AndroidRateUsPopUp { url = url };
	}

	public void Answer(AndroidDialogResult result)
	{
		open = null;
		if (result == AndroidDialogResult.RATED) Application.OpenURL(url);
		if (OnComplete != null) OnComplete(result);
	}
}

public static class AN_PoupsProxy
{
	public static void showMessage(string title, string text) { Console.WriteLine("popup: " + title + " / " + text); }
}
