/*
 * Shows a countdown on six digit renderers, selecting each digit by shifting its material's
 * texture offset. StartTimer stops any running countdown and starts a new one. The coroutine
 * redraws once per second from network time until the due time passes, then shows all zeros.
 */
using UnityEngine;
using System;
using System.Collections;

public class WallTimer : MonoBehaviour
{
	public Renderer hour1;
	public Renderer hour0;
	public Renderer min1;
	public Renderer min0;
	public Renderer sec1;
	public Renderer sec0;

	public void StartTimer(DateTime dueTime)
	{
		this.StopAllCoroutines();
		this.StartCoroutine(this.UpdateEverySec(dueTime));
	}

	IEnumerator UpdateEverySec(DateTime dueTime)
	{
		DateTime now = ManagerBase<NetworkManager>.Instance.Now;
		while (now <= dueTime)
		{
			TimeSpan diff = (dueTime - now);

			// Only the hours component is used, so whole days drop out: 25 hours left shows as 01.
			int hour = diff.Hours;
			int min = diff.Minutes;
			int sec = diff.Seconds;

			this.UpdateDigits(hour, min, sec);

			yield return new WaitForSeconds(1.0f);

			now = ManagerBase<NetworkManager>.Instance.Now;
		}

		this.UpdateDigits(0, 0, 0);
	}

	void UpdateDigits(int hour, int min, int sec)
	{
		// Each digit value shifts the texture by 0.1 vertically; 47 minutes gives tens offset 0.4
		// and ones offset 0.7.
		this.hour1.material.mainTextureOffset = new Vector2(0, hour / 10 * 0.1f);
		this.hour0.material.mainTextureOffset = new Vector2(0, hour % 10 * 0.1f);

		this.min1.material.mainTextureOffset = new Vector2(0, min / 10 * 0.1f);
		this.min0.material.mainTextureOffset = new Vector2(0, min % 10 * 0.1f);

		this.sec1.material.mainTextureOffset = new Vector2(0, sec / 10 * 0.1f);
		this.sec0.material.mainTextureOffset = new Vector2(0, sec % 10 * 0.1f);
	}
}
