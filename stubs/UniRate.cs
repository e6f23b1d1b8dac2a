// Stand-in for the UniRate plug-in: CheckRate only logs that it would ask the player to rate the game.
using UnityEngine;

public class UniRate : MonoBehaviour
{
	public void CheckRate()
	{
		Debug.Log("UniRate: asks the player to rate the game");
	}
}
