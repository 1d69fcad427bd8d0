/*
 * Renders one row of the friend list's recycled scroll grid from a FriendCellData. UpdateData
 * chooses between two views: a player view for real entries and a fixed NPC-town view for the
 * entry whose AvatarId is -1. Each view switches the other view's root off. Each view fills its
 * labels and icons and rebinds the row's click delegates so the handler receives this cell's
 * GameObject. The player view also starts an asynchronous thumbnail download, and any download
 * still pending for this reused cell is cancelled before the new data is bound.
 */
using System.Text;

using UnityEngine;

using QuavaRix;
using QuavaRix.Blueprint;

public class FriendSlot : UIReuseScrollViewCell
{
    public GameObject friendView;
    public GameObject npcTown;

    public UITexture userTexture;
    public UILabel userNameLabel;
    public UILabel userLevelLabel;
    public Transform fameIcons;

    /// <summary>
    /// Last data bound to this cell; FriendWidget's click handlers read it back through
    /// GetComponent&lt;FriendSlot&gt;() on the clicked slot.
    /// </summary>
    public FriendCellData cellData;

    public override void UpdateData(IReuseCellData data)
    {
        // The as-cast gives null for any other cell data type, and every later step dereferences
        // cellData, so the grid must only hand this cell FriendCellData.
        cellData = data as FriendCellData;

        // Drops a thumbnail request keyed by friendView from an earlier binding, the same object
        // the download callback below is tied to, so an older avatar cannot land on the entry now
        // shown.
        GameManager.Tools.profileDownloader.Cancel(friendView);

        // An AvatarId of -1 marks the NPC-town placeholder that FriendWidget puts at the head of
        // the friend tab.
        if (cellData.Data.AvatarId == -1)
        {
            UpdateNpcTownView();
        }
        else
        {
            UpdateFriendView();
        }
    }

    void UpdateFriendView()
    {
        friendView.SetActive(true);
        npcTown.SetActive(false);

        FriendPaperItem friend = cellData.Data;

        userNameLabel.text = friend.Nickname;
        userLevelLabel.text = friend.LevelPoint.ToNumberString();

        UpdateFameIcon();

        friendView.transform.Find("Help").gameObject.SetActive(true);
        // FriendState is tested bit by bit, so one friend can show several help badges at once.
        bool hasRaftHelp = (friend.State & FriendState.RaftHelp) != 0;
        bool hasSpecialtyMakerHand = (friend.State & FriendState.SpecialtyMakerHand) != 0;
        bool hasBoatHelp = (friend.State & FriendState.BoatHelp) != 0;
        // Badge 1 shows boat help, 2 raft help and 3 specialty maker hand; badge 4 is always
        // hidden.
        friendView.transform.Find("Help/1").gameObject.SetActive(hasBoatHelp);
        friendView.transform.Find("Help/2").gameObject.SetActive(hasRaftHelp);
        friendView.transform.Find("Help/3").gameObject.SetActive(hasSpecialtyMakerHand);
        friendView.transform.Find("Help/4").gameObject.SetActive(false);
        // Asks the grid to lay the badges out again after their visibility changed.
        friendView.transform.Find("Help").GetComponent<UIGrid>().repositionNow = true;

        // Shown only when the cell was built with DormantSign, which the widget sets only on tab
        // 0, and the last login is over 30 days before server time; with Now at day 100, a login
        // on day 65 shows it and one on day 75 does not.
        friendView.transform.Find("Zzz").gameObject.SetActive((cellData.DormantSign) && (friend.LoginAt < ManagerBase<NetworkManager>.Instance.Now - System.TimeSpan.FromDays(30)));

        UIEventTrigger trigger = transform.Find("Frame").GetComponent<UIEventTrigger>();
        // The delegate object belongs to the cell data, but its first argument is re-pointed on
        // every bind so the click reports whichever cell currently shows this data.
        cellData.OnClickInfo.parameters[0] = new EventDelegate.Parameter { obj = this, field = "gameObject" };
        EventDelegate.Set(trigger.onClick, cellData.OnClickInfo);

        UIButton button = friendView.transform.Find("Button").GetComponent<UIButton>();
        cellData.OnClickVisit.parameters[0] = new EventDelegate.Parameter { obj = this, field = "gameObject" };
        EventDelegate.Set(button.onClick, cellData.OnClickVisit);
        // Visiting is disabled when the friend's town is the town currently loaded.
        friendView.transform.Find("Button").GetComponent<TButtonEnabler>().enableButton = (friend.TownId != ManagerBase<DataManager>.Instance.GetTown().ID);

        // The blank profile is set first so a reused cell never keeps the previous avatar while
        // the download runs; a null result leaves the blank in place.
        friendView.transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");

        GameManager.Tools.DownloadProfileThumbnail(friend.AvatarId,
            GOAction<Texture2D>.New(friendView).OnLive(
                delegate (Texture2D a)
                {
                    if (a != null)
                    {
                        friendView.transform.Find("Icon").GetComponent<UITexture>().mainTexture = a;
                    }
                }
            )
        );
    }

    void UpdateFameIcon()
    {
        // When the lookup yields null, the whole star group is hidden instead of showing stale
        // stars.
        Fame fame = BlueprintStorage.Instance.Tables.Fame[cellData.Data.FameRef];
        if (fame == null)
        {
            fameIcons.gameObject.SetActive(false);
        }
        else
        {
            fameIcons.gameObject.SetActive(true);
            // The sprite name is the fame's FameIcon followed by "_30".
            StringBuilder sb = new StringBuilder(fame.FameIcon);
            sb.Append("_30");

            // 별 갯수 세기
            int iconCount = 0;
            // IconCount is text; if it fails to parse, iconCount stays 0 and every star is hidden.
            // With "3" and five children, the first three show the sprite and the last two hide. A
            // count above childCount shows all the children.
            int.TryParse(fame.IconCount, out iconCount);

            for (int i = 0; i < fameIcons.childCount; ++i)
            {
                Transform currentIcon = fameIcons.GetChild(i);

                if (i < iconCount)
                {
                    currentIcon.gameObject.SetActive(true);

                    currentIcon.GetComponent<UISprite>().spriteName = sb.ToString();
                }
                else
                {
                    currentIcon.gameObject.SetActive(false);
                }
            }
        }
    }

    void UpdateNpcTownView()
    {
        // Friend-only parts are hidden, including the fame stars, which this row does not use.
        friendView.transform.Find("Help").gameObject.SetActive(false);
        friendView.SetActive(false);
        npcTown.SetActive(true);
        fameIcons.gameObject.SetActive(false);

        // Icon and localized name come from the fixed Npc row 2007; the star label is the constant
        // 60, the same LevelPoint the widget gives this placeholder.
        Npc npc = BlueprintStorage.Instance.Tables.Npc[2007];

        npcTown.transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetNpcIconTexture(npc.Name);
        npcTown.transform.Find("Star/Label").GetComponent<UILabel>().text = 60.ToString();
        npcTown.transform.Find("UserName").GetComponent<UILabel>().text = npc.L10N().ExtName;

        UIEventTrigger trigger = transform.Find("Frame").GetComponent<UIEventTrigger>();
        cellData.OnClickInfo.parameters[0] = new EventDelegate.Parameter { obj = this, field = "gameObject" };
        EventDelegate.Set(trigger.onClick, cellData.OnClickInfo);

        UIButton button = npcTown.transform.Find("Button").GetComponent<UIButton>();
        cellData.OnClickVisit.parameters[0] = new EventDelegate.Parameter { obj = this, field = "gameObject" };
        EventDelegate.Set(button.onClick, cellData.OnClickVisit);
        // Visit is enabled only while the current town's ID is not -1.
        npcTown.transform.Find("Button").GetComponent<TButtonEnabler>().enableButton = (ManagerBase<DataManager>.Instance.GetTown().ID != -1);
    }
}

/// <summary>
/// Per-row payload for the reuse grid. Index is the grid's item count when the row was added. The
/// two click delegates are set by the widget through an object initializer after construction.
/// </summary>
public class FriendCellData : IReuseCellData
{
    public FriendCellData(int index, FriendPaperItem data, bool dormantSign)
    {
        Index = index;
        Data = data;
        DormantSign = dormantSign;
    }

    #region IReuseCellData implementation

    public int Index { get; set; }
    public FriendPaperItem Data { get; set; }
    public bool DormantSign { get; set; }

    #endregion

    public EventDelegate OnClickVisit { get; set; }
    public EventDelegate OnClickInfo { get; set; }
}
