using UnityEngine;
using System.Collections;

[System.Serializable]
public class ButtonHiScore : MonoBehaviour {

	public MyHighScore hs;
	public UILabel myScore;
	public GameObject menuButtons;

	/// <summary>
	/// Enter adds 0.1; exit returns the button to unit scale, as a press does.
	/// </summary>
	public void OnMouseEnter () {
		transform.localScale += new Vector3(0.1f,0.1f,0.1f);
	}

	public void OnMouseExit () {
		transform.localScale = new Vector3(1,1,1);
	}

	public IEnumerator OnMouseUp () {
		if(!Globals.hsActive)
		{
			hs.ShowHS();
			// Shows 0 when no best score has been saved yet.
			myScore.text = PlayerPrefs.GetInt("BestScore").ToString();
			yield return new WaitForSeconds(0.1f);
			Globals.sfx.PlaySound(10);
			menuButtons.SetActive(false);

		}
	}

	public void OnMouseDown () {
		transform.localScale = new Vector3(1,1,1);
	}
}
