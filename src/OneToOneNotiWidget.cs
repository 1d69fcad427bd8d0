/*
 * Shows an incoming one-to-one chat proposal with the sender's nickname, and hides itself once the
 * proposal's expiry time passes on the network clock. SetSenderInfo should run before the view
 * updates, because ResetLayout reads the stored nickname and expiry. Accept and Deny both stop the
 * expiry check, send the reply to the sender and hide the popup; Accept also opens the chat
 * widget.
 */
using UnityEngine;
using System.Collections;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;

public class OneToOneNotiWidget : PopupBaseTooltip
{
    string nickName;
    System.DateTime expireAt;
    long senderId;

	protected override void Start ()
	{

		base.Start();
		SetupViewTransform(transform.Find("Child"));
	}

	protected override void OnUpdateView()
	{
        ResetLayout();
	}

    void ResetLayout()
    {
        // Stops any earlier expiry loop, so a popup shown again runs only one.
        StopAllCoroutines();

        viewTransform.FindChild("Info").GetComponent<UILabel>().text = StringUtil.GetUIString("Chat_OneToOne_Info", nickName);

        StartCoroutine(CalcExpireTime());
    }

    IEnumerator CalcExpireTime()
    {
        while (true)
        {
            // Checked every 0.2 seconds against NetworkManager's Now rather than the device clock.
            if (expireAt <= ManagerBase<NetworkManager>.Instance.Now)
            {
                Hide();
                yield break;
            }
                
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void SetSenderInfo(string nickName, System.DateTime expireAt, long senderId)
    {
        this.nickName = nickName;
        this.expireAt = expireAt;
        this.senderId = senderId;
    }

    public void OnClickAccept()
    {
        // The expiry loop is stopped first, so it cannot call Hide a second time after the reply.
        StopAllCoroutines();

        NetworkHelper.SendOneToOneChatProposeReply(senderId, OneToOneChatReplyType.Accept);

        Hide();

        ManagerBase<UIManager>.Instance.ChangeToGUIView(
            "OneToOneChat Widget",
            GUIViewOption.Default,
            null);
    }

    public void OnClickDeny()
    {
        StopAllCoroutines();

        NetworkHelper.SendOneToOneChatProposeReply(senderId, OneToOneChatReplyType.Deny);

        Hide();
    }
}
