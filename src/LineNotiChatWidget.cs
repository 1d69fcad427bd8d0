/*
 * Tooltip that shows a sender's name and chat message, placed further right when the player is in
 * their own town, and hides itself five seconds after the latest message.
 */
using UnityEngine;
using System.Collections;

public class LineNotiChatWidget : PopupBaseTooltip 
{
	protected override void Start()
	{
		base.Start();
		
		SetupViewTransform(transform.Find("Child"));
		
		if (ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			transform.localPosition = new Vector3(160.0f, 40.0f, 0f);
		}
		else
		{
			transform.localPosition = new Vector3(25.0f, 40.0f, 0f);
		}
	}
	
	protected override void OnUpdateView()
	{	
	}
	
	public void SetChatInfo(string userName, string msg)
	{
		// Stops any earlier hide timer, so each new message gets a full five seconds.
		StopAllCoroutines();
		transform.Find("Child/NickName").GetComponent<UILabel>().text =string.Format("{0} :", userName);
		transform.Find("Child/Msg").GetComponent<UILabel>().text = msg;
		
		StartCoroutine(SetHideTimer());
	}
	
	private IEnumerator SetHideTimer()
	{
		yield return new WaitForSeconds(5.0f);
		this.Hide();
	}
}
