/*
 * One row of a notification settings list, bound to a local push, a server-side avatar preference,
 * or the system push group. Each Update...Slot call records which kind the row is, sets a
 * localized label key and sets the toggle state. OnClickCheckBox later reads that kind to send the
 * toggle value to the matching SettingWidget handler.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class NotificationSlot : MonoBehaviour
{
    /// <summary>
    /// Records the kind of setting this slot was last bound to. It stays NONE until an
    /// Update...Slot call, and a click in that state reaches no handler.
    /// </summary>
    enum PushType
    {
        NONE = 0,
        LOCAL = 1,
        SERVER = 2,
        SYSTEM =3,
    }

    private PushType pushtype = PushType.NONE;
    int localPushID;
    AvatarPreferenceType serverType;

    public void UpdateLocalPushSlot(LocalPush localPushRef, bool pushAll, UIScrollView scrollView)
    {
        pushtype = PushType.LOCAL;
        localPushID = localPushRef.ID;

        transform.Find("Label").GetComponent<TLocalizedString>().stringID = "Setting_Noti_" + localPushRef.Name;
        bool toggle = ManagerBase<DataManager>.Instance.GetLocal().GetData(localPushRef.Name, true);

        transform.Find("Box").GetComponent<UIToggle>().value = toggle;
        // When pushAll is false, Box and Check are hidden and the Disable object is shown in their
        // place.
        transform.Find("Box").gameObject.SetActive(pushAll);
        transform.Find("Check").gameObject.SetActive(pushAll);
        transform.Find("Disable").gameObject.SetActive(!pushAll);
    }

    public void UpdateServerPushSlot(AvatarPreferenceType type, bool pushAll, UIScrollView scrollView)
    {
        pushtype = PushType.SERVER;
        serverType = type;

        transform.Find("Label").GetComponent<TLocalizedString>().stringID = "Setting_Noti_" + type.ToString();
        // Reads the toggle state from the player's avatar preferences, keyed by the preference
        // type.
        transform.Find("Box").GetComponent<UIToggle>().value = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarPreferences[type];
        transform.Find("Box").gameObject.SetActive(pushAll);
        transform.Find("Check").gameObject.SetActive(pushAll);
        transform.Find("Disable").gameObject.SetActive(!pushAll);
    }

    public void UpdateSystemPushSlot(bool pushAll, UIScrollView scrollView)
    {
        pushtype = PushType.SYSTEM;

        // The label key uses the SystemNoti setting as a two-digit number; for example, 3 becomes
        // Setting_Noti_03.
        transform.Find("Label").GetComponent<TLocalizedString>().stringID = "Setting_Noti_" + GameConfig.CurrentSetting.SystemNoti.ToString("D2");
        // Unlike the other two kinds, this sets startsActive rather than value, and it leaves the
        // Box, Check and Disable objects unchanged.
        transform.Find("Box").GetComponent<UIToggle>().startsActive = CylarixHubPlugin.GetGroupPushOnOff(GameConfig.CurrentSetting.HubPushGroupId);
    }

    public void OnClickCheckBox()
    {
        bool b = transform.Find("Box").GetComponent<UIToggle>().value;
        SettingWidget parent = ManagerBase<WidgetManager>.Instance.GetWidget<SettingWidget>("Setting Widget");

        // Nothing happens when the Setting Widget cannot be found.
        if (parent != null)
        {
            if (pushtype == PushType.LOCAL)
            {
                parent.OnClickToggleLocal(localPushID, b);
            }
            else if (pushtype == PushType.SERVER)
            {
                parent.OnClickToggleServer(serverType, b);
            }
            else if (pushtype == PushType.SYSTEM)
            {
                parent.OnClickToggleSystem(b);
            }
        }
    }
}
