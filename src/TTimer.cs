using System;
using UnityEngine;

/// <summary>
/// Counts down to a time in the label of its object, refreshed once a second, and runs onExpired
/// when the time is reached.
/// </summary>
public class TTimer : MonoBehaviour
{
	public UILabel label;
	public Core.Action onExpired;

	DateTime expireAt;
	bool isOverCheck;
	bool running = false;
	float nextRefresh = 0f;

	public void StartTimer(DateTime expireAt, bool isOverCheck = false)
	{
		this.expireAt = expireAt;
		this.isOverCheck = isOverCheck;
		running = true;
		Refresh();
	}

	public void StopTimer()
	{
		running = false;
	}

	void Update()
	{
		if (running && RealTime.time >= nextRefresh)
			Refresh();
	}

	void Refresh()
	{
		nextRefresh = RealTime.time + 1f;
		if (label == null)
			label = GetComponent<UILabel>();
		bool expired = expireAt <= ManagerBase<NetworkManager>.Instance.Now;
		if (label != null)
			label.text = expired ? StringUtil.GetColonTimeSpanString(TimeSpan.Zero) : StringUtil.GetStringRemainTime(expireAt, isOverCheck);
		if (expired)
		{
			running = false;
			if (onExpired != null)
				onExpired();
		}
	}
}
