using System.Collections.Generic;
using QuavaRix.Blueprint;

/// <summary>
/// The town's local notifications, shown while the game is in the background. SetAllPush prepares
/// one reminder for each kind of the LocalPush table that the player left on in the settings, with
/// its text from the LocalPushString table: the first comes LocalPushIgnoreTimeMinute minutes
/// after the game left the foreground and each next one an interval later, LocalPushTotalCount at
/// most. SendLocalPush schedules the prepared reminders while push is on; CancelAllLocalPush
/// drops every scheduled one.
/// </summary>
public class LocalPushHelper
{
    private readonly List<AndroidPushOption> pushes = new List<AndroidPushOption>();

    public void SetAllPush()
    {
        pushes.Clear();
        if (!BlueprintStorage.Instance.IsLoaded() || BlueprintStorage.Instance.Tables.LocalPush.Records == null)
        {
            return;
        }

        int intervalSeconds = BlueprintStorage.Instance.GetConstantInt(ConstantType.LocalPushIgnoreTimeMinute) * 60;
        int totalCount = BlueprintStorage.Instance.GetConstantInt(ConstantType.LocalPushTotalCount);
        foreach (KeyValuePair<int, LocalPush> entry in BlueprintStorage.Instance.Tables.LocalPush.Records)
        {
            if (pushes.Count >= totalCount)
            {
                break;
            }
            QuavaRix.Blueprint.L10N.LocalPushStringTable texts = BlueprintStorage.Instance.Tables.L10N.LocalPushString;
            QuavaRix.Blueprint.L10N.LocalPushString text = texts == null || texts.Records == null ? null : texts[entry.Value.Name];
            if (text == null || !DataManager.Instance.GetLocal().GetData(entry.Value.Name, true))
            {
                continue;
            }
            pushes.Add(new AndroidPushOption
            {
                AfterTimeSecond = intervalSeconds * (pushes.Count + 1),
                Content = text.Text01,
                Category = entry.Value.ID,
            });
        }
    }

    public void SendLocalPush()
    {
        CancelAllLocalPush();
        if (!CylarixHubPlugin.IsPushOnOff())
        {
            return;
        }
        foreach (AndroidPushOption push in pushes)
        {
            CylarixHubPlugin.SetAndroidLocalPush(push);
        }
    }

    /// <summary>
    /// Prepares the reminders again and schedules them at once.
    /// </summary>
    public void SendLocalPushEx()
    {
        SetAllPush();
        SendLocalPush();
    }

    public void CancelAllLocalPush()
    {
        CylarixHubPlugin.CancelAllLocalPush();
    }
}
