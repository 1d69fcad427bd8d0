/*
 * Shows the outcome of the player's own chat proposal: either a blocked message with a close
 * button, or a waiting message with a countdown to the expiry time. The countdown checks the
 * network clock every 0.2 seconds and returns the UI to its basic state when time runs out.
 */
using UnityEngine;
using System.Collections;
using Core;
using QuavaRix.Blueprint;
using QuavaRix;

public class OneToOneWaitWidget : PopupBaseTooltip
{
    System.DateTime expireAt;

	protected override void Start ()
	{
		base.Start();
		SetupViewTransform(transform.Find("Child"));
	}

	protected override void OnUpdateView()
	{
	}

    public void SetProposeResult(bool isBlock, System.DateTime expireAt)
    {
        // Stops any running countdown so that the new result replaces it.
        StopAllCoroutines();

        if (isBlock)
        {
            transform.Find("Child/Close").gameObject.SetActive(true);
            transform.Find("Child/Timer").gameObject.SetActive(false);
            transform.Find("Child/Info").GetComponent<UILabel>().text = StringUtil.GetUIString("Alert_OneToOne_Block");
        }
        else
        {
            transform.Find("Child/Close").gameObject.SetActive(false);
            transform.Find("Child/Timer").gameObject.SetActive(true);
            transform.Find("Child/Info").GetComponent<UILabel>().text = StringUtil.GetUIString("Alert_OneToOne_Wait");

            this.expireAt = expireAt;
            StartCoroutine(CalcExpireTime());
        }
    }

    IEnumerator CalcExpireTime()
    {
        UILabel timerText = transform.Find("Child/Timer/Text").GetComponent<UILabel>();

        while (true)
        {
            System.TimeSpan remainTime = expireAt - ManagerBase<NetworkManager>.Instance.Now;

            // The label is updated before the expiry check, so its final text shows the zero or
            // negative remaining span.
            timerText.text = StringUtil.GetShortTimeSpanString(remainTime, false);

            if (remainTime <= System.TimeSpan.Zero)
            {
                ManagerBase<UIManager>.Instance.ChangeToBasicState();
                yield break;
            }
                
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void OnClickClose()
    {
        // Close is ignored while the popup is not expanded.
        if (!IsExpanded())
            return;

        StopAllCoroutines();

        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    /// <summary>
    /// This empty handler makes back navigation do nothing for this popup.
    /// </summary>
    void OnNavigateBack()
    {
    }
}
