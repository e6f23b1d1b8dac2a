using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyFaceBook : MonoBehaviour {

	public void Start () {
		FB.Init();
	}

	/// <summary>
	/// Posts the best score to the wall, logging in first when needed.
	/// </summary>
	public void Feed () {
		if(FB.IsLoggedIn)
			Post();
		else
			FB.Login("publish_actions", Post);
	}

	void Post () {
		FB.Feed("Best Score: " + PlayerPrefs.GetInt("BestScore"));
	}

	public void Scoring (int score) {
		Dictionary<string, string> data = new Dictionary<string, string>();
		data["score"] = score.ToString();
		FB.API("/me/scores", "POST", data);
	}

	public IEnumerator CallFBLogout () {
		yield return null;
		FB.Logout();
	}
}
