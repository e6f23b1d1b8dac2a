/*
 * A click stops the reward background, then closes the trophy unlocks.
 */
using UnityEngine;

[System.Serializable]
public class CloseReward : MonoBehaviour {
	public Trophy myTrophy;
	public RewardScript myReward;

	public void OnMouseDown () {
		myReward.StopBG();
		myTrophy.CloseUnlocks();
	}
}
