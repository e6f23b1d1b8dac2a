// Stand-in for the RevMob ad SDK: no ads are fetched. It stands for a device; each ad that is
// shown or opened is logged, and each ad that is created sends AdDidReceive to the listener object.
using System.Collections.Generic;
using UnityEngine;

public class RevMob
{
	public enum Test { DISABLED, WITH_ADS, WITHOUT_ADS }

	string listener;

	public static RevMob Start(Dictionary<string, string> appIds, string listenerObjectName)
	{
		Debug.Log("RevMob: session started");
		return new RevMob { listener = listenerObjectName };
	}

	public bool IsDevice()
	{
		return true;
	}

	T Received<T>(T ad)
	{
		GameObject go = GameObject.Find(listener);
		if (go != null)
			go.SendMessage("AdDidReceive", typeof(T).Name);
		return ad;
	}

	public RevMobBanner CreateBanner() { return Received(new RevMobBanner()); }
	public RevMobFullscreen CreateFullscreen() { return Received(new RevMobFullscreen()); }
	public RevMobPopup CreatePopup() { return Received(new RevMobPopup()); }
	public RevMobLink CreateAdLink() { return Received(new RevMobLink()); }
	public void ShowBanner() { Debug.Log("RevMob: banner shown"); }
	public void HideBanner() { Debug.Log("RevMob: banner hidden"); }
	public void PrintEnvironmentInformation() { Debug.Log("RevMob: platform " + Application.platform); }
	public void SetTestingMode(Test mode) { Debug.Log("RevMob: testing mode " + mode); }
}

public class RevMobBanner
{
	public void Show() { Debug.Log("RevMob: banner shown"); }
	public void Hide() { Debug.Log("RevMob: banner hidden"); }
}

public class RevMobFullscreen
{
	public void Show() { Debug.Log("RevMob: fullscreen shown"); }
}

public class RevMobPopup
{
	public void Show() { Debug.Log("RevMob: popup shown"); }
}

public class RevMobLink
{
	public void Open() { Debug.Log("RevMob: ad link opened"); }
}
