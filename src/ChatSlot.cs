/*
 * Draws one chat message row and styles its text by chat type. Tapping the row opens the sender's
 * avatar info, using the sender id that UpdateView stores for OnClickInfo.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

public class ChatSlot : MonoBehaviour {

	long avatarID;

	Color32 defaultColor = new Color32(0x4D, 0x2D, 0x00, 0xFF);
	Color32 mineColor = new Color32(0x00, 0x73, 0x0F, 0xFF);
	Color32 megaphoneColor = new Color32(0xFF, 0x00, 0xFF, 0xFF);
	Color32 specMegaphoneColor = new Color32(0xff, 0xff, 0x00, 0xff);
	Color32 specMegaphoneOutlineColor = new Color32(0x4d, 0x2d, 0x00, 0xff);

	public void UpdateView(ChatMessage msg, UIScrollView scrollView) {
		avatarID = msg.senderID;

		// The background is shown only for town and global system messages.
		transform.FindChild("Child/BG").gameObject.SetActive(msg.chatType == ChatType.TOWN_SYSTEM || msg.chatType == ChatType.GLOBAL_SYSTEM);

		transform.FindChild("Child/User/Name").GetComponent<UILabel>().text = msg.nickname;
		// A level of 0 or less leaves the level label empty.
		transform.FindChild("Child/User/Level/Label").GetComponent<UILabel>().text = msg.level > 0 ? msg.level.ToString() : string.Empty;
		transform.FindChild("Child/Time").GetComponent<UILabel>().text = StringUtil.GetPastTimeSpanString(ManagerBase<NetworkManager>.Instance.Now, msg.chatAddAt);
		transform.FindChild("Child/Text").GetComponent<UILabel>().text = msg.message;

		if (msg.chatType == ChatType.MEGAPHONE) {
			UILabel l = transform.FindChild("Child/Text").GetComponent<UILabel>();
			l.color = megaphoneColor;
			l.effectStyle = UILabel.Effect.None;
		}
		else if (msg.chatType == ChatType.SPECIALMEGAPHONE) {
			UILabel l = transform.FindChild("Child/Text").GetComponent<UILabel>();
			l.color = specMegaphoneColor;
			l.effectStyle = UILabel.Effect.Outline8;
			l.effectColor = specMegaphoneOutlineColor;
			l.effectDistance = new Vector2(1.5f, 1.5f);
		}
		else if (msg.chatType == ChatType.TOWN_SYSTEM || msg.chatType == ChatType.GLOBAL_SYSTEM) {
			UILabel l = transform.FindChild("Child/Text").GetComponent<UILabel>();
			l.effectStyle = UILabel.Effect.Outline8;
			l.color = Color.white;
			l.effectColor = Color.white;
			l.effectDistance = new Vector2(1.5f, 1.5f);
		}
		else {
			UILabel l = transform.FindChild("Child/Text").GetComponent<UILabel>();
			// Ordinary messages use mineColor when the sender is the local avatar and defaultColor
			// otherwise. Resetting the effect clears any outline set by an earlier UpdateView on
			// this slot.
			l.color = ManagerBase<DataManager>.Instance.GetMyAvatarID() == msg.senderID ? mineColor : defaultColor;
			l.effectStyle = UILabel.Effect.None;
		}

		// Both the slot and its level child get the scroll view, so a drag that starts on either
		// scrolls the chat list.
		this.GetComponent<UIDragScrollView>().scrollView = scrollView;
		transform.Find("Child/User/Level").GetComponent<UIDragScrollView>().scrollView = scrollView;
	}

	public void OnClickInfo() {
		// Avatar info is refused with an alert during pond fishing, and a sender id of 0 opens
		// nothing.
		if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.PondFishing) {
			ManagerBase<WidgetManager>.Instance.Alert(Vector3.zero, AlertMessageType.Info, "PondFishing_Alert_ChangeState");
			return;
		}
		if (avatarID != 0) {
			ManagerBase<UIManager>.Instance.ShowAvatarInfo(avatarID);
		}
	}
}
