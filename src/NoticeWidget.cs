/*
 * Shows the current real-time notice from DataManager as a tooltip popup, with the title and
 * content chosen by the configured language. The popup hides itself 15 seconds after each view
 * update.
 */
using UnityEngine;

public class NoticeWidget : PopupBaseTooltip
{
    QuavaRix.RealTimeNotice noticeInfo;
    Coroutine closeTimer;
    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnUpdateView()
    {
        ResetLayout();
        // The Coroutine handle lets a repeated update restart the 15-second countdown, so two
        // timers never run at once and hide the popup early.
        if (closeTimer != null)
            StopCoroutine(closeTimer);
        closeTimer = StartCoroutine(CloseTimer());
    }

    void ResetLayout()
    {
        QuavaRix.RealTimeNotice info = ManagerBase<DataManager>.Instance.GetRealtimeNotice();
        // With no notice available, the labels keep their previous text.
        if (info == null)
            return;

        viewTransform.FindChild("Title").GetComponent<UILabel>().text = info.Title[GameConfig.GetLanguage()];
        viewTransform.FindChild("Info").GetComponent<UILabel>().text = info.Content[GameConfig.GetLanguage()];
    }

    System.Collections.IEnumerator CloseTimer()
    {
        yield return new WaitForSeconds(15);
        Hide();
    }
}
