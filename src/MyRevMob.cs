/*
 * Wraps the RevMob ad SDK. When running is set, Start creates the session and then a banner after
 * short delays, and ShowBanner may only be called once that has happened. Each ShowBanner call
 * advances counter: most calls show the banner, the call just before fullBannerTrigger also
 * prepares a fullscreen ad, and the call at the trigger runs FullScreenTime. FullScreenTime pans
 * theCam to adPos, waits until YellowPanelClose or UserClosedTheAd clears showingAd, then pans
 * back to gamePos.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class MyRevMob : MonoBehaviour{
	public bool running;
	
	private Dictionary<string, string> APP_IDS = new Dictionary<string, string>();
	private RevMob revmob;
	private RevMobBanner banner;
	private string stage;
	private int counter;
	private RevMobFullscreen fullscreen;
	private bool showingAd;

	public Transform theCam, gamePos, adPos;
	private float h, w;
	private bool bannerShowing;

	private int fullBannerTrigger;

	// Use this for initialization
	public IEnumerator Start() {

		yield return new WaitForSeconds(.2f);
		
		counter = 0;
		// In the first cycle a banner shows on calls 1 to 5, with the fullscreen ad prepared on
		// call 5, and the fullscreen ad runs on call 6.
		fullBannerTrigger = 6;
		
		yield return new WaitForSeconds(.5f);
		
		if(running){
			revmob = RevMob.Start (APP_IDS, "Main Camera");
			
			yield return null;
			banner = revmob.CreateBanner();
		}
	}//start
	
	
	
	public void ShowBanner(){ 
		if(running && revmob.IsDevice()) {
		counter ++;
			if(counter == fullBannerTrigger -1 ){
				fullscreen = this.revmob.CreateFullscreen();
				banner.Show();
				bannerShowing = true;
			}else if (counter == fullBannerTrigger){
				StartCoroutine(FullScreenTime());
			}else{
			stage = "SHOWING ADD!";
			banner.Show();
			bannerShowing = true;
			stage = "Ended";
			}
		}
	}//banner
	
	public IEnumerator HideBanner(){
		if(running&&bannerShowing){
			banner.Hide();
			bannerShowing = false;
			yield return null;
		}
	}//banner
	
	
	public IEnumerator FullScreenTime(){
		showingAd = true;
		bannerShowing = true;
		float t = 0;
		float startY = theCam.position.y;
		Vector3 camPos;
		fullscreen.Show();
		
		while(t <= 1f){
			// t grows by three times the frame time, so each pan takes about a third of a second,
			// eased by SmoothStep; the assignment after the loop snaps the whole position, not
			// only y.
			t += Time.deltaTime*3;
			camPos = theCam.position;
			camPos.y = Mathf.Lerp(startY, adPos.position.y, Mathf.SmoothStep(0,1,t));
			theCam.position = camPos;
			yield return null;
		}
		
		theCam.position = adPos.position;
		
		// In later cycles banners show on calls 1 to 9, the ad is prepared on call 9, and the
		// fullscreen ad runs on call 10.
		counter = 0;
		fullBannerTrigger = 10;
		

		while(showingAd)
			yield return new WaitForSeconds(.2f);
		
		t = 0;
		startY = theCam.position.y;
		while(t <= 1f){
			t += Time.deltaTime*3;
			camPos = theCam.position;
			camPos.y = Mathf.Lerp(startY, gamePos.position.y, Mathf.SmoothStep(0,1,t));
			theCam.position = camPos;
			yield return null;
		}
		theCam.position = gamePos.position;
		
	}//
	
	public IEnumerator YellowPanelClose(){
		
		print ("TAPPED YELLOW");
		if(showingAd){
			
			showingAd = false;
			bannerShowing = false;
			yield return null;
			
			// Replaces the closed fullscreen ad with a new one before the next trigger.
			fullscreen = revmob.CreateFullscreen();
			
		}
		
	}//
	
		
	public IEnumerator UserClosedTheAd(object adUnitType){
        Debug.Log("[RevMob Sample App - JavaScript] Ad closed");
        
		showingAd = false;
		bannerShowing = false;
		yield return null;
		
		fullscreen = revmob.CreateFullscreen();
    }
	
    public void AdDidReceive(object adUnitType) {
        Debug.Log("[RevMob Sample App - JavaScript] Ad did received");
    }
	
    public void AdDidFail(object adUnitType) {
        Debug.Log("[RevMob Sample App - JavaScript] Ad did fail");
    }
	
    public void UserClickedInTheAd(object adUnitType) {
        Debug.Log("[RevMob Sample App - JavaScript] Ad clicked");
    }
	
	public void Main() {
		APP_IDS["Android"] = "YOUR_ANDROID_APP_ID";
		APP_IDS["IOS"] = "YOUR_IOS_APP_ID";
	}
}
