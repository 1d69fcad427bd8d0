/*
 * A reusable scroll-view cell for one visitor avatar. UpdateData takes a VisitorCellData and
 * cancels any profile download tied to this cell's view from its earlier data. It then draws
 * either a blank placeholder when there is no avatar, or the avatar's name or "Me" badge, level
 * and new badge. For an avatar it also loads the thumbnail and binds the icon frame's click to the
 * cell data's OnClickInfo delegate.
 */
using UnityEngine;
using System;
using QuavaRix;
using Core;

public class VisitorSlot : UIReuseScrollViewCell
{
    public GameObject friendView;
    public UITexture userTexture;
    public UILabel userNameLabel;
    public UILabel userLevelLabel;

    public VisitorCellData cellData;

    public override void UpdateData(IReuseCellData data )
    {
        cellData = data as VisitorCellData;
        // Cells are reused, so a thumbnail requested for the avatar shown earlier must not land on
        // this cell.
        GameManager.Tools.profileDownloader.Cancel(friendView);

        if (cellData.Data != null)
        {
            UpdateFriendView();
        }
        else
        {
            UpdateInactiveView();
        }
    }

    /// <summary>
    /// The click binding from earlier data is left in place; VisitorView.OnClickVisitor returns
    /// early when Data is null.
    /// </summary>
    private void UpdateInactiveView()
    {
        friendView.SetActive(true);
        userNameLabel.gameObject.SetActive(false);
        friendView.transform.Find("Me").gameObject.SetActive(false);
        friendView.transform.Find("Master").gameObject.SetActive(false);
        friendView.transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
        friendView.transform.Find("Star").gameObject.SetActive(false);
        friendView.transform.Find("New").gameObject.SetActive(false);
    }

    private void UpdateFriendView()
    {
        var friend = cellData.Data;

        // Your own avatar shows the "Me" marker instead of a name.
        if (DataManager.Instance.GetMyAvatarID() == friend.ID)
        {
            friendView.transform.Find("Me").gameObject.SetActive(true);
            userNameLabel.gameObject.SetActive(false);
        }
        else
        {
            friendView.transform.Find("Me").gameObject.SetActive(false);
            userNameLabel.gameObject.SetActive(true);
            userNameLabel.text = friend.Nickname;
        }
    
        friendView.transform.Find("Star").gameObject.SetActive(true);
        userLevelLabel.text = friend.Level.ToNumberString();

        SetIsNew(friend.IsNew);

        // Reset to the blank picture first so the previous avatar's image is not shown while the
        // download runs.
        friendView.transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
        GameManager.Tools.DownloadProfileThumbnail(friend.ID, GOAction<Texture2D>.New(friendView).OnLive(a =>
        {
            if (a != null)
                friendView.transform.Find("Icon").GetComponent<UITexture>().mainTexture = a;
        }));
        
        // Fills the delegate's single argument with this slot's gameObject, which lets
        // VisitorView.OnClickVisitor call GetComponent<VisitorSlot> on it.
        cellData.OnClickInfo.parameters[0] = new EventDelegate.Parameter() { obj = this, field = "gameObject" };
        var trigger = friendView.transform.Find("Icon/BG/Frame").GetComponent<UIEventTrigger>();     
        // EventDelegate.Set replaces whatever handler the trigger had from earlier data.
        EventDelegate.Set(trigger.onClick, cellData.OnClickInfo);
    }

    /// <summary>
    /// Writes the flag back to the AvatarData so it survives cell reuse; needs Data to be non-null.
    /// </summary>
    public void SetIsNew(bool isNew)
    {
        var friend = cellData.Data;
        friend.IsNew = isNew;
        friendView.transform.Find("New").gameObject.SetActive(friend.IsNew);
    }
}

public class VisitorCellData : IReuseCellData
{
    /// <summary>
    /// Index is counted from 1 by VisitorView.UpdateVisitor.
    /// </summary>
    public VisitorCellData(int index, AvatarData data)
    {
        Index = index;
        Data = data;
    }

    public int Index { get; set; }
    public AvatarData Data { get; set; }
    
    public bool IsMasterView { get; set; }

    public EventDelegate OnClickInfo { get; set; }
}
