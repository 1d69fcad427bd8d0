/*
 * Fills one row of the friend recommendation list from a FriendRecommendation. It remembers the
 * avatar ID and nickname for the owning widget's add handler and for the info button.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;

public class FriendRecommendSlot : MonoBehaviour
{
	public long avatarId;
	public string friendName;
	
	public void UpdateView(FriendRecommendation friend, EventDelegate onAddFriend, bool existFriend)
	{
		avatarId = friend.AvatarId;
		friendName = friend.Nickname;
		
		Transform view = transform.FindChild("FriendView");
		view.FindChild("UserName").GetComponent<UILabel>().text = friend.Nickname;
		view.Find("Star/Label").GetComponent<UILabel>().text = friend.LevelPoint.ToNumberString();
		
		// Time since the last login is measured against the network manager's current time and
		// shown as a short "ago" string.
		TimeSpan diffTime = ManagerBase<NetworkManager>.Instance.Now - friend.LastLoginAt;
		view.FindChild("ConnectAt").GetComponent<UILabel>().text = StringUtil.GetUIString("Time_Ago", StringUtil.GetShortTimeSpanString(diffTime), null, null, null);
		
		Transform addButton = transform.Find("Add");
		UIButton uiAddButton = addButton.GetComponent<UIButton>();
		// The Add button is hidden for existing friends. Its enabler and wait sprite are reset
		// because a row object may already have been used for another request.
		uiAddButton.gameObject.SetActive(!existFriend);
		addButton.GetComponent<TButtonEnabler>().enableButton = true;
		addButton.GetComponent<TWaitSprite>().Stop();
		if (!existFriend)
		{
			// The handler's first parameter is rebound to this row's gameObject, so OnAddFriend
			// receives the row that was clicked.
			onAddFriend.parameters[0] = new EventDelegate.Parameter() { obj = this, field = "gameObject" };
			EventDelegate.Set(uiAddButton.onClick, onAddFriend);
		}
		
		// A blank profile image is shown first and replaced only when the download delivers a
		// non-null texture.
		view.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
		GameManager.Tools.DownloadProfileThumbnail(friend.AvatarId, GOAction<Texture2D>.New(view.gameObject).OnLive(delegate(Texture2D a) {
			if (a != null)
				view.transform.Find("Icon").GetComponent<UITexture>().mainTexture = a;
		}));
	}
	
	public void OnClickInfo()
	{
		WidgetManager.Instance.ShowAvatarInfo(avatarId);
	}
}
