/*
 * Shows one chat channel as a button and asks the server to switch to it when clicked.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class ChatChannelSlot : MonoBehaviour {
    const string Region0 = "BtBgH60Cyan";
    const string RegionLocal = "BtBgH60Green";
    const string Selectd = "BtBgH60Red";

    ChatChannel channel;

    public void UpdateView(ChatChannel channel) {
        this.channel = channel;

        // The slot for the current channel is disabled and uses the Selectd sprite; every other
        // slot uses RegionLocal.
        transform.FindChild("BG").GetComponent<TButtonEnabler>().enableButton = !(channel.ID == ManagerBase<DataManager>.Instance.chatChannel);

        if (channel.ID == ManagerBase<DataManager>.Instance.chatChannel) {
            transform.FindChild("BG").GetComponent<UISprite>().spriteName = Selectd;
        }
        else {
            transform.FindChild("BG").GetComponent<UISprite>().spriteName = RegionLocal;
        }

        transform.FindChild("Label").GetComponent<UILabel>().text = channel.L10N().ChannelName;
    }

    public void OnClickChannel() {
        ChatWidget chatWg = ManagerBase<WidgetManager>.Instance.GetWidget<ChatWidget>("Chat Widget");

		// channelLock is set after a switch request, so clicks on any slot are ignored while it
		// stays set; this class never clears it.
		if (chatWg != null && chatWg.channelLock == false) {
            NetworkHelper.SendChatChannelSwitch(channel.ID);
            chatWg.OnHideChannelTooltip();

			chatWg.channelLock = true;
		}
    }
}
