/*
 * Draws a RevMob test menu with IMGUI. Until a session exists it shows a single Start Session
 * button; afterwards it shows five buttons for a fullscreen ad, showing and hiding a banner, a
 * popup and an ad link. The ad callbacks below only log.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * Controller class for the JavaScript RevMob Unity SDK to show how to implement sample apps
 */ 
public class RevMobSampleAppJavaScript : MonoBehaviour { 

	Dictionary<string, string> APP_IDS = new Dictionary<string, string>();
	private RevMob revmob;
	private RevMobBanner banner;
		
	/// <summary>
	/// The keys name the platform. Awake fills this map before the first OnGUI passes it to
	/// RevMob.Start.
	/// </summary>
	public void Awake() {
		APP_IDS["Android"] = "YOUR_ANDROID_APP_ID";
		APP_IDS["IOS"] = "YOUR_IOS_APP_ID";
	}
	
	public void OnGUI() {

		if(revmob != null) {
			// GUI.Button is evaluated first, so each button is always drawn. IsDevice is checked
			// only on a click, and a click off device does nothing.
			if (GUI.Button(new Rect(20, 20, 300, 50), "Show Fullscreen") && revmob.IsDevice()){
				Debug.Log("[RevMob Sample App - JavaScript] Show Fullscreen");
				var fullscreen = revmob.CreateFullscreen();
				fullscreen.Show();
			}	
			if (GUI.Button(new Rect(20, 80, 300, 50), "Show Banner") && revmob.IsDevice()){
				Debug.Log("[RevMob Sample App - JavaScript] Show Banner");
				revmob.ShowBanner();
			}
			if (GUI.Button(new Rect(20, 140, 300, 50), "Remove Banner") && revmob.IsDevice()){
				Debug.Log("[RevMob Sample App - JavaScript] Remove Banner");
				revmob.HideBanner();
			}
			if (GUI.Button(new Rect(20, 200, 300, 50), "Show Popup")  && revmob.IsDevice()){
				Debug.Log("[RevMob Sample App - JavaScript] Show Popup");
				var popup = revmob.CreatePopup();
				popup.Show();
			}
			if (GUI.Button(new Rect(20, 260, 300, 50), "Open Link")  && revmob.IsDevice()){
				 Debug.Log("[RevMob Sample App - JavaScript] Open Link");
				 var link = revmob.CreateAdLink ();
				 link.Open();
			}
		}
		else {
			if (GUI.Button(new Rect(20, 20, 300, 50), "Start Session")) {
				Debug.Log("[RevMob Sample App - JavaScript] Starting Session");
				
				// A null result leaves the Start Session button in place for another try.
				revmob = RevMob.Start(APP_IDS, "GameObject");
	
				if(revmob != null) {
					revmob.PrintEnvironmentInformation();
					// Prints environment details and switches to WITH_ADS testing before any ad is
					// requested.
					revmob.SetTestingMode(RevMob.Test.WITH_ADS);
				}	
			}	
		}
	}
	
	public void AdDidReceive(object adUnitType) {
		Debug.Log("[RevMob Sample App - JavaScript] Ad did received");
	}

	public void AdDidFail(object adUnitType) {
		Debug.Log("[RevMob Sample App - JavaScript] Ad did fail");
	}
	
	public void AdDisplayed(object adUnitType) {
		Debug.Log("[RevMob Sample App - JavaScript] Ad displayed");
	}
		
	public void UserClickedInTheAd(object adUnitType) {
		Debug.Log("[RevMob Sample App - JavaScript] Ad clicked");
	}

	public void UserClosedTheAd(object adUnitType) {
		Debug.Log("[RevMob Sample App - JavaScript] Ad closed");
	}
}
