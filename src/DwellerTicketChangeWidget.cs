/*
 * Lets the player turn tickets of one dweller (dwellerRef) into tickets of another dweller picked
 * from a grid. The cell data records each row's index, blueprint, optional town data, whether it
 * is the source row and whether it is selected. On start the widget reads the exchange ratio from
 * the constant table. Plus and minus step the spent count by that ratio and the received count by
 * one, and UpdateArrowIcon recomputes the remaining tickets and the button states. Picking a
 * target resets the counts. Exchange blocks input, sends the request, and on success reloads the
 * counts and refreshes the dweller widget; otherwise it hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class DwellerTicketChangeCellData : IReuseCellData
{
    public DwellerTicketChangeCellData(int index, QuavaRix.Blueprint.Dweller dwellerRef, DwellerData dwellerData, bool isBaseTicket, bool isSelected)
    {
        this.Index = index;
        this.DwellerRef = dwellerRef;
        this.DwellerData = dwellerData;
        this.IsBaseTicket = isBaseTicket;
        this.IsSelected = isSelected;
    }

    public int Index { get; set; }

    /// <summary>
    /// True only for the row matching the widget's dwellerRef, as set in ResetDwellerView;
    /// UpdateDwellerView never changes the selection of such rows.
    /// </summary>
    public bool IsBaseTicket { get; set; }

    public bool IsSelected { get; set; }

    public QuavaRix.Blueprint.Dweller DwellerRef { get; set; }

    public DwellerData DwellerData { get; set; }
}

public class DwellerTicketChangeWidget : PopupBaseTooltip
{
    public DwellerData myDwellerData;
    public QuavaRix.Blueprint.Dweller dwellerRef;
    private QuavaRix.Blueprint.Dweller targetDwellerRef;

    public UIReuseGrid dwellerGrid;
    public UIButton BtnPlus;
    public UIButton BtnMinus;

    /// <summary>
    /// Source tickets spent for each ticket received.
    /// </summary>
    private int needChangeCount;
    private int totalTicketCount;
    /// <summary>
    /// Kept equal to totalTicketCount minus curSpendTicketCount by UpdateArrowIcon.
    /// </summary>
    private int remainTicketCount;
    /// <summary>
    /// Always changeTicketCount × needChangeCount, because plus and minus move both together and
    /// UpdateTargetDwellerInfo zeroes both.
    /// </summary>
    private int curSpendTicketCount;
    private int changeTicketCount;

    private bool isRequestLock = false;

    protected override void Start()
    {
        base.Start();
        // int.Parse throws if the constant's value is not an integer, which would stop Start
        // before the view transform is set up.
        this.needChangeCount = int.Parse(BlueprintStorage.Instance.Tables.Constant[QuavaRix.Blueprint.ConstantType.DwellerTicketExchangeRatio].Value);
        SetupViewTransform(this.transform.Find("Child"));
    }

    protected override void OnUpdateView()
    {
        isRequestLock = false;
        UpdateDetailView();
    }

    public void OnClickClose()
    {
        // Closing is ignored while an exchange request is pending. Otherwise the widget hands its
        // dweller back to the detail widget it returns to.
        if (this.isRequestLock)
        {
            return;
        }

        Hide();

        DwellerDetailWidget dwellerDetailWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Dweller Detail Widget") as DwellerDetailWidget;
        dwellerDetailWidget.myDwellerData = this.myDwellerData;
        dwellerDetailWidget.dwellerRef = this.dwellerRef;
    }

    private void OnNavigateBack()
    {
        OnClickClose();
    }

    public void OnClickPlus()
    {
        // Example with ratio 5 and 12 tickets: the first click spends 5 and remaining becomes 7,
        // the second spends 10 and remaining becomes 2, and a third click is refused because 2 <
        // 5.
        if (this.remainTicketCount < this.needChangeCount)
            return;

        this.curSpendTicketCount = this.curSpendTicketCount + this.needChangeCount;
        this.changeTicketCount++;

        UpdateArrowIcon();
    }

    public void OnClickMinus()
    {
        // Minus stops at zero received, so the spent count can never go negative.
        if (this.changeTicketCount <= 0)
            return;

        this.curSpendTicketCount = this.curSpendTicketCount - this.needChangeCount;
        this.changeTicketCount--;

        UpdateArrowIcon();
    }

    public void OnClickExchange()
    {
        if (this.isRequestLock)
        {
            return;
        }

        this.isRequestLock = true;
        UnityEngine.Vector2 screenPos = GUIUtil.UIWorldToUIScreenPoint(this.transform.Find("Child/Change/Right").position);
        // The request sends the number of source tickets spent, not the number of tickets
        // received.
        NetworkHelper.SendDwellerTicketExchange(screenPos, this.dwellerRef.TicketID, this.targetDwellerRef.TicketID, this.curSpendTicketCount, GOAction<QuavaRix.DwellerResult>.New(gameObject).OnLive(result =>
        {
            if (result == QuavaRix.DwellerResult.Success)
            {
                ChangeTargetDweller();
                DwellerWidget dwellerWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget");
                if (dwellerWidget != null)
                    dwellerWidget.ResetDwellerView();
            }
            else
            {
                // On failure the block stays set until OnUpdateView clears it the next time the
                // popup is shown.
                Hide();
            }
        }));
    }

    private void UpdateDetailView()
    {
        UpdateArrowIcon();
        UpdateSelectedDwellerInfo();
        ResetDwellerView();
    }

    private void UpdateArrowIcon()
    {
        // Exchange is enabled only when at least one ticket is queued to be received.
        this.transform.Find("Child/Button-Change").GetComponent<UIButton>().isEnabled = this.changeTicketCount > 0 ? true : false;

        // With no target chosen, both step buttons are disabled and the count labels are left as
        // they are.
        if (this.targetDwellerRef == null)
        {
            this.BtnPlus.isEnabled = false;
            this.BtnMinus.isEnabled = false;

            return;
        }

        Transform changeDetail = this.transform.Find("Child/Change");

        if (this.changeTicketCount <= 0)
        {
            changeDetail.FindChild("Right/Count").GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            changeDetail.FindChild("Right/Count").GetComponent<UILabel>().text = this.changeTicketCount.ToString();
        }

        // Recomputed here, so the check in OnClickPlus relies on this method having run after each
        // step.
        this.remainTicketCount = this.totalTicketCount - this.curSpendTicketCount;
        changeDetail.FindChild("Left/Count").GetComponent<UILabel>().text = this.remainTicketCount.ToString() + "/" + this.needChangeCount;

        this.BtnPlus.isEnabled = this.remainTicketCount < this.needChangeCount ? false : true;
        this.BtnMinus.isEnabled = this.changeTicketCount <= 0 ? false : true;
    }

    /// <summary>
    /// Order matters: UpdateTargetDwellerInfo zeroes the counts, UpdateSelectedDwellerInfo reloads
    /// the owned total, and UpdateArrowIcon then derives remaining as that total minus 0. After a
    /// successful exchange this also clears the request block.
    /// </summary>
    private void ChangeTargetDweller()
    {
        UpdateTargetDwellerInfo();
        UpdateSelectedDwellerInfo();
        UpdateArrowIcon();

        this.isRequestLock = false;
    }

    /// <summary>
    /// A null argument keeps the previous target. The grid selection is updated first, then the
    /// counts and labels are reset.
    /// </summary>
    public void ChangeTargetDweller(QuavaRix.Blueprint.Dweller dw)
    {
        if (dw != null)
        {
            this.targetDwellerRef = dw;
        }

        UpdateDwellerView();
        ChangeTargetDweller();
    }

    private void UpdateTargetDwellerInfo()
    {
        Transform changeDetail = this.transform.Find("Child/Change");
        // The Npc table is indexed by the dweller's ID to get its name, which also forms the icon
        // key name + "_" + grade.
        QuavaRix.Blueprint.Npc npcRef = BlueprintStorage.Instance.Tables.Npc[this.targetDwellerRef.ID];

        changeDetail.Find("Right").GetComponent<UITexture>().mainTexture = ResourceHelper.GetNpcIconTexture(npcRef.Name + "_" + this.targetDwellerRef.Grade.ToString());
        changeDetail.FindChild("Right/Name").GetComponent<UILabel>().text = npcRef.L10N().ExtName;
        changeDetail.FindChild("Right/Count").GetComponent<UILabel>().text = string.Empty;
        changeDetail.FindChild("Right/Info").gameObject.SetActive(false);

        this.curSpendTicketCount = 0;
        this.changeTicketCount = 0;
    }

    private void UpdateSelectedDwellerInfo()
    {
        Transform changeDetail = this.transform.Find("Child/Change");
        QuavaRix.Blueprint.Npc npcRef = BlueprintStorage.Instance.Tables.Npc[this.dwellerRef.ID];

        changeDetail.Find("Left").GetComponent<UITexture>().mainTexture = ResourceHelper.GetNpcIconTexture(npcRef.Name + "_" + this.dwellerRef.Grade.ToString());
        // Owned source tickets are read from the ticket storage by the source dweller's TicketID.
        this.totalTicketCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(this.dwellerRef.TicketID);
        this.remainTicketCount = this.totalTicketCount;
        changeDetail.FindChild("Left/Name").GetComponent<UILabel>().text = npcRef.L10N().ExtName;
        changeDetail.FindChild("Left/Count").GetComponent<UILabel>().text = this.totalTicketCount.ToString() + "/" + needChangeCount;
    }

    private void UpdateDwellerView()
    {
        foreach (DwellerTicketChangeCellData cellData in this.dwellerGrid.Items)
        {
            if (cellData.IsBaseTicket)
                continue;

            // Only one non-source row stays selected, the one whose ID matches the target.
            if (cellData.DwellerRef.ID == this.targetDwellerRef.ID)
            {
                cellData.IsSelected = true;
            }
            else
            {
                cellData.IsSelected = false;
            }
        }

        this.dwellerGrid.UpdateAll();
    }

    /// <summary>
    /// Builds the rows like the order widget does, but skips dwellers whose ticket cannot be
    /// exchanged and marks the source and target rows. baseIndex holds the Index given to the
    /// source row so the grid can be scrolled to it; it stays 0 when the source is not listed.
    /// </summary>
    private void ResetDwellerView()
    {
        this.dwellerGrid.ClearItem(false);

        int index = 0;
        int baseIndex = 0;
        TownData townData = ManagerBase<DataManager>.Instance.GetTown();

        List<int> existGroupIDs = new List<int>();
        List<int> addedGroupIDs = new List<int>();
        if (townData.Dwellers != null && townData.Dwellers.Count > 0)
        {
            for (index = 0; index < townData.Dwellers.Count; index++)
            {
                if (index < townData.Dwellers.Count)
                {
                    // A skipped town dweller also never adds its group ID to existGroupIDs.
                    if (!IsEnableExchangeTicket(townData.Dwellers[index].DwellerRef.TicketID))
                        continue;

                    if (this.dwellerRef.ID == townData.Dwellers[index].DwellerRef.ID)
                    {
                        baseIndex = index;
                        this.dwellerGrid.AddItem(new DwellerTicketChangeCellData(index, townData.Dwellers[index].DwellerRef, townData.Dwellers[index], true, true), false);
                    }
                    else if (this.targetDwellerRef != null && this.targetDwellerRef.ID == townData.Dwellers[index].DwellerRef.ID)
                    {
                        this.dwellerGrid.AddItem(new DwellerTicketChangeCellData(index, townData.Dwellers[index].DwellerRef, townData.Dwellers[index], false, true), false);
                    }
                    else
                    {
                        this.dwellerGrid.AddItem(new DwellerTicketChangeCellData(index, townData.Dwellers[index].DwellerRef, townData.Dwellers[index], false, false), false);
                    }

                    existGroupIDs.Add(townData.Dwellers[index].DwellerRef.GroupID);
                }
            }
        }

        foreach (var iter in BlueprintStorage.Instance.Tables.Dweller.Records)
        {
            if (existGroupIDs.Contains(iter.Value.GroupID))
                continue;

            if (addedGroupIDs.Contains(iter.Value.GroupID))
                continue;

            if (!IsEnableExchangeTicket(iter.Value.TicketID))
                continue;

            if (this.dwellerRef.ID == iter.Value.ID)
            {
                baseIndex = index;
                this.dwellerGrid.AddItem(new DwellerTicketChangeCellData(index, iter.Value, null, true, true), false);
            }
            else if (this.targetDwellerRef != null && this.targetDwellerRef.ID == iter.Value.ID)
            {
                this.dwellerGrid.AddItem(new DwellerTicketChangeCellData(index, iter.Value, null, false, true), false);
            }
            else
            {
                this.dwellerGrid.AddItem(new DwellerTicketChangeCellData(index, iter.Value, null, false, false), false);
            }

            // Numbering continues from the town loop's end value, the same as in the order widget.
            index++;
            addedGroupIDs.Add(iter.Value.GroupID);
        }

        this.dwellerGrid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
        this.dwellerGrid.UpdateAll();
        // The position is reset after UpdateAll and before SetPosition, so the scroll starts at
        // the source row.
        this.dwellerGrid.ResetPosition();
        this.dwellerGrid.SetPosition(baseIndex);
    }

    private bool IsEnableExchangeTicket(int refID)
    {
        // The Exchange flag is read from the ticket table entry for the given ticket ID.
        return BlueprintStorage.Instance.Tables.Ticket[refID].Exchange;
    }
}
