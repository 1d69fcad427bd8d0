/*
 * Shows a chat notification tooltip with the speaker's name and message. It is placed further
 * right when the player is in their own town, and it hides five seconds after the latest message.
 */
using System.Collections;
using UnityEngine;

public class LineSpecialNotiChatWidget : PopupBaseTooltip
{
	private long speakerID;

	protected override void Start()
	{
		base.Start();
		SetupViewTransform(base.transform.Find("Child"));
		if(ManagerBase<DataManager>.Instance.IsInMyTown()){
			base.transform.localPosition = new Vector3(180f, 60f, 0f);
		}
		else{
			base.transform.localPosition = new Vector3(25f, 60f, 0f);
		}
	}


	protected override void OnUpdateView()
	{
	}

	public void SetChatInfo(long userID, string userName, string msg)
	{
		speakerID = userID;
		// Stopping running coroutines makes each new message restart the five-second countdown, so
		// an earlier timer cannot hide it early.
		StopAllCoroutines();
		transform.Find("Child/PhotoFrame/AvatarPic").GetComponent<UITexture>().mainTexture = ManagerBase<UIManager>.Instance.specialMegaphoneAvatarRT;
		transform.Find("Child/NickName").GetComponent<UILabel>().text = userName + " :";
		transform.Find("Child/Msg").GetComponent<UILabel>().text = msg;
		StartCoroutine(SetHideTimer());
	}

	private IEnumerator SetHideTimer()
	{
		yield return new WaitForSeconds(5f);
		Hide();
	}

	public void OnClickInfo()
	{
		// A zero ID means no message has been set yet, and clicks on the player's own avatar are
		// ignored.
		if(speakerID != 0L && speakerID != ManagerBase<DataManager>.Instance.GetMyAvatarID())
			ManagerBase<UIManager>.Instance.ShowAvatarInfo(speakerID);
	}
}
