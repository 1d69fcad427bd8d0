/*
 * Shows a single notice string in a popup that slides in and hides itself after five seconds.
 * SetNoticeString stores the text. It writes the text to the Info label at once only when the
 * popup is expanded and its view exists; otherwise ResetLayout applies it on the next view update.
 */
using UnityEngine;

public class Notice2Widget : PopupBaseSlideV
{
    string noticeInfo;
    protected override void OnSetupViewTransform()
    {
        base.OnSetupViewTransform();
        heightRange = -200.0f;
        // The view starts offset by the curve's starting value. For example, if
        // expandCurve.Evaluate(0) is 0, then y = -200 * (0 - 1) = 200.
        viewTransform.localPosition = new Vector3(0.0f, heightRange * (expandCurve.Evaluate(0.0f) - 1), 0);
    }
    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnUpdateView()
    {
        ResetLayout();
        // Each expand starts a new five-second timer, and an earlier timer is stopped first.
        StopCoroutine("CloseTimer");
        StartCoroutine("CloseTimer");
    }

    public void SetNoticeString(string noticeInfo)
    {
        this.noticeInfo = noticeInfo;

        // The view transform is set only once Start has found the Child, so an early call just
        // stores the text.
        if (IsExpanded() && viewTransform != null)
        {
            ResetLayout();
        }
    }

    void ResetLayout()
    {
        // Until a string has been set, the Info label keeps whatever text it already has.
        if (noticeInfo == null)
            return;

        viewTransform.FindChild("Info").GetComponent<UILabel>().text = noticeInfo;
    }

    System.Collections.IEnumerator CloseTimer()
    {
        yield return new WaitForSeconds(5);
        Hide();
    }
}
