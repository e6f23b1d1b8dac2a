using UnityEngine;

public class SpriteAnimator : MonoBehaviour {
	public Vector2[] frames;

	/// <summary>
	/// Shows frame n of the sheet; frames holds each frame's texture offset.
	/// </summary>
	public void UpdateTally (int n) {
		renderer.material.SetTextureOffset("_MainTex",frames[n]);
	}
}
