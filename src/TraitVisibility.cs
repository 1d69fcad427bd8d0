/*
 * Records whether this object's renderer is on screen and relays Unity's visibility callbacks to
 * the listed receiver objects via SendMessage. A receiver that lacks the method does not cause an
 * error.
 */
using UnityEngine;

public class TraitVisibility : MonoBehaviour
{
	public GameObject[] messageReceivers;

	public bool isVisible;

	private void OnBecameVisible()
	{
		this.isVisible = true;
		if (this.messageReceivers != null)
		{
			for (int i = 0; i < this.messageReceivers.Length; i++)
			{
				GameObject item = this.messageReceivers[i];
				// Skipping its own object keeps the message from re-entering this handler and
				// recursing.
				if (item != base.gameObject)
				{
					item.SendMessage("OnBecameVisible", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	private void OnBecameInvisible()
	{
		this.isVisible = false;
		if (this.messageReceivers != null)
		{
			for (int i = 0; i < this.messageReceivers.Length; i++)
			{
				GameObject item = this.messageReceivers[i];
				if (item != base.gameObject)
				{
					item.SendMessage("OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
