/*
 * Fills one pond listing entry with its nickname, thumbnail, a countdown to its close and a Visit
 * button that leaves for that town. UpdateSlot has to run before Start, since Start reads the
 * stored item to launch the countdown. Visit and the info button do nothing while the UI is in the
 * PondFishing state.
 */
using UnityEngine;
using System.Collections;

using QuavaRix;

public class PondFishingSlot : MonoBehaviour
{
    PondFishingPaperItem pondFishingPaperItem;

    void Start()
    {
        StartCoroutine(UpdateTime(pondFishingPaperItem.WillCloseAt, transform.Find("Profile/Time").GetComponent<UILabel>()));
    }

    public void UpdateSlot(PondFishingPaperItem pondFishing)
    {
        this.pondFishingPaperItem = pondFishing;

        transform.Find("Profile/Name").GetComponent<UILabel>().text = pondFishing.Nickname;
        transform.Find("Profile/User/Joined").gameObject.SetActive(false);

        UIEventTrigger trigger = transform.Find("Visit").GetComponent<UIEventTrigger>();
        // EventDelegate.Set replaces any earlier click handlers, so reusing the slot doesn't stack
        // OnVisit calls.
        EventDelegate.Set(trigger.onClick, new EventDelegate(this, "OnVisit"));
        TDoubleClickButton.CheckUpdate(trigger.gameObject);
        // Visit is enabled only for another town, and only outside the PondFishing state.
        transform.Find("Visit").GetComponent<TButtonEnabler>().enableButton = 
            ManagerBase<DataManager>.Instance.GetTown().ID != pondFishingPaperItem.TownId &&
            ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.PondFishing;

        Transform icon = transform.Find("Profile/User/Icon");
        icon.GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
        GameManager.Tools.DownloadProfileThumbnail(pondFishingPaperItem.OwnerId,
            GOAction<Texture2D>.New(icon.gameObject).OnLive(a =>
            {
                if (a != null)
                    icon.GetComponent<UITexture>().mainTexture = a;
            }));
    }

    IEnumerator UpdateTime(System.DateTime closeAt, UILabel timeLabel)
    {
        // Ticks once per real second while whole seconds remain; the int cast ends the loop with
        // under a second left.
        while ((int)(closeAt - ManagerBase<NetworkManager>.Instance.Now).TotalSeconds > 0)
        {
            timeLabel.text = StringUtil.GetShortTimeSpanString(closeAt - ManagerBase<NetworkManager>.Instance.Now);
            yield return new WaitForSecondsRealtime(1f);
        }

        // Waits out that fraction, e.g. 0.6 s, so the dash appears at the close time.
        var dt = (closeAt - ManagerBase<NetworkManager>.Instance.Now).TotalSeconds;
        if (dt > 0)
            yield return new WaitForSecondsRealtime((float)dt);

        timeLabel.text = "-";

        // Recomputes the button at close with the same rule as UpdateSlot and writes it only if it
        // changed.
        bool canVisit = ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.PondFishing &&
            pondFishingPaperItem.TownId != ManagerBase<DataManager>.Instance.GetTown().ID;

        if (transform.Find("Visit").GetComponent<TButtonEnabler>().enableButton != canVisit)
        {
            transform.Find("Visit").GetComponent<TButtonEnabler>().enableButton = canVisit;
        }
    }

    public void OnClickInfo()
    {
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.PondFishing)
            return;

        ManagerBase<UIManager>.Instance.ShowAvatarInfo(pondFishingPaperItem.OwnerId);
    }

    public void OnVisit()
    {
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.PondFishing)
            return;

        // Visiting one's own town is refused with an alert naming the resident.
        if (pondFishingPaperItem.TownId == ManagerBase<DataManager>.Instance.GetTown().ID)
        {
            ManagerBase<WidgetManager>.Instance.Alert(
                AlertMessageType.Info,
                StringUtil.GetUIString("Alert_Cannot_LeaveTown", ManagerBase<DataManager>.Instance.GetResident().Nickname));
            return;
        }

        SceneHelper.LeaveTown(pondFishingPaperItem.TownId);
    }
}
