/*
 * Enlarges the object on hover, resets it to unit scale on exit, press or release, and on release
 * sends Restart to master unless Globals.hsActive is set.
 */
using System;
using UnityEngine;

[Serializable]
public class RetryButton : MonoBehaviour
{
	public GameObject master;

	public virtual void OnMouseEnter()
	{
		// Adds 0.1 to the current scale instead of setting it, so the size grows with each entry
		// until exit resets it.
		transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
	}

	public virtual void OnMouseExit()
	{
		transform.localScale = new Vector3(1, 1, 1);
	}

	public virtual void OnMouseUp()
	{
		transform.localScale = new Vector3(1, 1, 1);
		if (!Globals.hsActive)
		{
			// SendMessage calls Restart on every script attached to master's GameObject.
			master.SendMessage("Restart");
		}
	}

	public virtual void OnMouseDown()
	{
		transform.localScale = new Vector3(1, 1, 1);
	}

	public virtual void Main()
	{
	}
}
