using UnityEngine;
using System.Collections;

public class MyHighScore : MonoBehaviour {
	public Globals gobal;
	public GameObject panel;
	public GameObject menuButtons;

	public void ShowHS () {
		panel.SetActive(true);
		gobal.SetHS(true);
	}

	/// <summary>
	/// Hides the best-score panel and brings the menu back; hsActive clears a frame later.
	/// </summary>
	public IEnumerator CloseHS () {
		panel.SetActive(false);
		menuButtons.SetActive(true);
		yield return null;
		gobal.SetHS(false);
	}
}
