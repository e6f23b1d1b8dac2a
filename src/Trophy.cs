/*
 * Reveals unlockable characters whose score thresholds the saved best score reaches. Outside the
 * menu it shows a reward screen for each one in turn. CheckTrophy sets trophyLock for each unlock
 * and waits. CloseUnlocks leads to HideRewardScreen, which clears the lock so the next unlock can
 * show.
 */
using UnityEngine;
using System.Collections;

public class Trophy : MonoBehaviour {
	public GameObject[] chara;
	public GameObject[] silh;
	private int num;
	public int[] threshold;
	public string[] charName;
	public Color[] charColor;
	public Color[] rayColor;
	public GameObject[] unlocks;
	public GameObject trophyResult;
	public GameObject youveUnlock;
	public GameObject charNameTxt;
	public GameObject charRoot;
	public GameObject rewardScreen;
	public GameObject rewardCollider;
	public GameObject ray;
	private bool trophyLock;
	private int trophyCount;
	private bool proLogo;
	public Renderer DABlogo;
	public Texture logo2;
	
	public void ResetNum () {
		num = 0;
		for(int x = 0; x<8; x++){
			chara[x].SetActive(false);
			silh[x].SetActive(true);
		}
	}
	
	public IEnumerator CheckTrophy (bool menu) {
		int best = PlayerPrefs.GetInt("BestScore");
		bool actives = true;
		if(best >= threshold[7] && proLogo == false){
			DABlogo.material.SetTexture("_MainTex", logo2);
			proLogo = true;
		}
		while(actives == true){
			// Unlocks go in order from num and stop at the first threshold not met. With
			// thresholds 10 and 20 and a best of 25, two characters unlock and num ends at 2.
			if(num < chara.Length && best >= threshold[num]){
				trophyLock = true;
				chara[num].SetActive(true);
				silh[num].SetActive(false);
				if(menu == false)
					StartCoroutine(UnlockChar(num));
				yield return null;
				trophyCount += 1;
				num += 1;
				if(menu == false){
					while(trophyLock == true){
						yield return new WaitForSeconds(0.1f);
					}
				}
			}
			else{
				actives = false;
				trophyCount = 0;
				trophyLock = false;
			}
			yield return null;
		}
	}
	
	public IEnumerator UnlockChar (int numb) {
		// UnlockChar runs up to this check before trophyCount is incremented, so only the first
		// unlock of a run gets the 1.3 second delay.
		if(trophyCount == 0)
			yield return new WaitForSeconds (1.3f);
		for(int u = 0; u < 8; u++)
			unlocks[u].SetActive(false);
		ray.renderer.material.color = rayColor[numb];
		unlocks[numb].SetActive(true);
		TextMesh nameText = charNameTxt.GetComponent<TextMesh>();
		nameText.text = charName[numb];
		nameText.color = charColor[numb];
		rewardScreen.SetActive(true);
		yield return new WaitForSeconds (3.5f);
		// The collider that closes the screen appears only after 3.5 seconds.
		rewardCollider.SetActive(true);
	}
	
	public void CloseUnlocks () {
		rewardCollider.SetActive(false);
		rewardScreen.animation.Play("UnockExit");
		StartCoroutine(HideRewardScreen());
	}
	
	public IEnumerator HideRewardScreen () {
		yield return new WaitForSeconds (0.4f);
		rewardScreen.SetActive(false);
		trophyLock = false;
	}
}
