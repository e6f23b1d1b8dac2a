/*
 * Handles the Escape key, which Android reports as the back button: an open high-score panel
 * closes first; otherwise the action depends on Globals.scene.
 */
using UnityEngine;

[System.Serializable]
public class AndroidBackButton : MonoBehaviour {

	public Globals gobal;
	public MyHighScore hs;

	public void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(Globals.hsActive)
			{
				StartCoroutine(hs.CloseHS());
			}
			else
			{	
				switch(Globals.scene)
				{
					case 0: 
						Application.Quit();
						print("QUITTING GAME");
					break;
					
					case 1: 
						StartCoroutine(gobal.BacktoMenu());
					break;
					
					// Scenes 2 and 3 ignore the key.
					case 2: 
					break;
					
					case 3: 
					break;

					default:
						Application.Quit();
						print("QUITTING GAME");
					break;
				}
			}
		}
	}
}
