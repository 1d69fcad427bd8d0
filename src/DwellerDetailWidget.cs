/*
 * Shows the detail popup for one dweller, owned or not, with its grade, description, ticket
 * progress toward the next grade and the boost granted by each grade in its group. OnUpdateView
 * rebuilds all labels from myDwellerData and dwellerRef, which the shown callers set right after
 * ShowWidget, and hands the NPC appearance to DwellerLookView. The 3D preview starts only after
 * the expand animation ends and stops when shrinking begins. The invite button either adds an
 * unowned dweller or upgrades an owned one to the next grade of its group, and isRequestLock
 * blocks repeat requests until the view updates again.
 */
using System.Collections.Generic;
using UnityEngine;
using Blueprint=QuavaRix.Blueprint;

public class DwellerDetailWidget : PopupBaseTooltip {
    public GameObject ticketTooltip;

    /// <summary>
    /// Null when the dweller is not owned; this decides whether the view shows the upgrade path or
    /// the invite path.
    /// </summary>
    public DwellerData myDwellerData;

    /// <summary>
    /// Static dweller entry on display. It must be set before the view updates, because every
    /// update step reads it.
    /// </summary>
    public Blueprint.Dweller dwellerRef;

    private const string normalBar = "Bar_Inbg3";
    private const string grayBar = "Bar_Inbg5";
    private const string redBar = "Bar_Inbg6";

    private const string coinIcon = "Main_BgWealth_IcGoldB2";
    private const string expIcon = "Main_BgWealth_IcStarB2";

    /// <summary>
    /// Set once a request is sent and cleared in OnUpdateView, so a second Invite tap before the
    /// view refreshes sends nothing.
    /// </summary>
    private bool isRequestLock = false;

    protected override void Start() {
        base.Start();
        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnUpdateView() {
        // A fresh view unlocks the invite button again.
        isRequestLock = false;
        UpdateDetailView();
        Blueprint.Npc npcRef = BlueprintStorage.Instance.Tables.Npc[dwellerRef.ID];
        // Builds a temporary NpcData from the NPC table entry only to get its appearance for the
        // 3D preview.
        NpcData data = new NpcData(new InstanceID(IdentifierType.Npc, npcRef.ID), npcRef);
        transform.Find("Child/3DLook").GetComponent<DwellerLookView>().npcAppearence = data.appearence;
        ticketTooltip.gameObject.SetActive(false);
    }

    /// <summary>
    /// The preview starts only after the expand animation and draws into the UI manager's dweller
    /// render texture, which is shown on Mask.
    /// </summary>
    protected override void OnEndExpand() {
        transform.Find("Child/3DLook").GetComponent<DwellerLookView>().ShowAppearence();
        transform.Find("Child/3DLook/Mask").GetComponent<UITexture>().mainTexture = ManagerBase<UIManager>.Instance.dwellerViewRT;
    }

    /// <summary>
    /// Stops the preview and detaches the render texture before the popup shrinks.
    /// </summary>
    protected override void OnBeginShrink() {
        transform.Find("Child/3DLook").GetComponent<DwellerLookView>().HideAppearence();
        transform.Find("Child/3DLook/Mask").GetComponent<UITexture>().mainTexture = null;
    }
    
    public void OnClickClose() {
        // When the dweller list or order widget is still open, the popup just hides. When it was
        // opened from elsewhere, closing also returns the UI to its basic state.
        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Widget") || ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Order Widget")) {
            Hide();
        } else {
            Hide();
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
        }
    }

    /// <summary>
    /// Back closes the ticket tooltip first, and closes the popup only on a second press.
    /// </summary>
    private void OnNavigateBack() {
        if (ticketTooltip.activeSelf) {
            OnHideTooltip();
        } else {
            OnClickClose();
        }
    }

    /// <summary>
    /// ForceUpdateView rebuilds the labels, but OnUpdateView does not start the preview, so the
    /// preview and render texture are restored here.
    /// </summary>
    public void RefreshView() {
        ForceUpdateView();
        transform.Find("Child/3DLook").GetComponent<DwellerLookView>().ShowAppearence();
        transform.Find("Child/3DLook/Mask").GetComponent<UITexture>().mainTexture = ManagerBase<UIManager>.Instance.dwellerViewRT; 
    }

    private void UpdateDetailView() {
        UpdateGradeView();
        UpdateDwellerDesc();
        UpdateDwellerDetail();
        // Owned dwellers measure tickets toward the next grade and label the button as upgrade.
        // Unowned ones measure toward the entry's own ticket amount and label it as invite.
        if (myDwellerData != null) {
            UpdateOwnedTicketView();
            viewTransform.Find("Invite/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("Npc_Upgrade");
        } else {
            UpdateLockTicketView();
            viewTransform.Find("Invite/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("Npc_Invite");
        }
        ResetAbilityBuff();
    }

    private void UpdateGradeView() {
        // Unowned dwellers use the B background, "BgB", and show the Locked marker in place of the
        // grade stars.
        string gradeString = myDwellerData == null ? "B" : myDwellerData.DwellerRef.Grade.ToString();
        viewTransform.Find("3DLook/BG").GetComponent<UITexture>().mainTexture = ResourceHelper.Get3DCharacterBGTexture("Bg" + gradeString);
        transform.Find("Child/Grade").gameObject.SetActive(myDwellerData != null);
        transform.Find("Child/Locked").gameObject.SetActive(myDwellerData == null);
        if (myDwellerData == null) {
            return;
        }
        Transform gradeStar = transform.Find("Child/Grade");
        // For the S, A and B grades, exactly one of the matching stars is active.
        gradeStar.FindChild("S").gameObject.SetActive(myDwellerData.DwellerRef.Grade == Blueprint.DwellerGradeType.S);
        gradeStar.FindChild("A").gameObject.SetActive(myDwellerData.DwellerRef.Grade == Blueprint.DwellerGradeType.A);
        gradeStar.FindChild("B").gameObject.SetActive(myDwellerData.DwellerRef.Grade == Blueprint.DwellerGradeType.B);
    }

    private void UpdateDwellerDesc() {
        Transform descTransform = transform.Find("Child/Desc");
        Blueprint.Npc npcRef = BlueprintStorage.Instance.Tables.Npc[dwellerRef.ID];
        // The face follows dwellerRef's grade, while the background and stars in UpdateGradeView
        // follow the owned record's grade.
        descTransform.Find("Face").GetComponent<UITexture>().mainTexture = ResourceHelper.GetNpcIconTexture(npcRef.Name + "_" + dwellerRef.Grade.ToString());
        string genderText = npcRef.Gender == Blueprint.Gender.Male ? StringUtil.GetUIString("Gender_Man") : StringUtil.GetUIString("Gender_Woman");
        descTransform.Find("Gender/Label").GetComponent<UILabel>().text = genderText;
        descTransform.Find("Hobby/Label").GetComponent<UILabel>().text = dwellerRef.L10N().Hobby;
        descTransform.Find("StarSign/Label").GetComponent<UILabel>().text = dwellerRef.L10N().Constellation;
    }
    
    private void UpdateDwellerDetail() {
        Transform detailTransform = transform.Find("Child/Details");
        // The boost label names coin for BoardOrderCoin boosts and experience for any other boost
        // type.
        string typeString = dwellerRef.BoostType == Blueprint.DwellerBoostType.BoardOrderCoin ? StringUtil.GetUIString("Coin") : StringUtil.GetUIString("MyInfo_Exp");
        detailTransform.Find("Ability/Desc").GetComponent<UILabel>().text = StringUtil.GetUIString("Dweller_Owned_Buff_Desc", typeString);
    }
    
    private void UpdateOwnedTicketView() {
        Transform ticketTransform = transform.Find("Child/Details");
        // Ticket count held for this dweller's ticket item in the player's avatar inventory.
        int myTicketCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(dwellerRef.TicketID);
        Blueprint.Dweller nextUpgradeDwellerRef = null;
        // The next grade is the record in the same group whose grade value is one above this
        // entry's. When several match, the last one enumerated wins; when none match, there is no
        // higher grade.
        foreach (KeyValuePair<int, Blueprint.Dweller> pair in BlueprintStorage.Instance.Tables.Dweller.Records) {
            if (pair.Value.GroupID == dwellerRef.GroupID && (int)(dwellerRef.Grade) + 1 == (int)(pair.Value.Grade)) {
                nextUpgradeDwellerRef = pair.Value;
            }
        }
        bool couldUpgrade = false;
        Debug.Log("MyTicket Count : " + myTicketCount);
        // Nine or fewer tickets label the button as acquire, and ten or more as change, matching
        // the branch in OnClickTicketInfo.
        ticketTransform.Find("Ticket/Button/Label").GetComponent<UILabel>().text = myTicketCount <= 9
                                                                     ? StringUtil.GetUIString("Npc_Ticket_Acquire")
                                                                     : StringUtil.GetUIString("Npc_Ticket_Change");
        // The ticket button is usable only when the ticket table marks this ticket as
        // exchangeable.
        ticketTransform.Find("Ticket/Button").GetComponent<UIButton>().isEnabled = BlueprintStorage.Instance.Tables.Ticket[dwellerRef.TicketID].Exchange;
        if (nextUpgradeDwellerRef != null) {
            // For example, 3 tickets toward an upgrade costing 10 fill the bar to 0.3 with the
            // label "3/10". At 10 or more the bar turns red and Invite appears.
            ticketTransform.Find("Ticket/Rate").GetComponent<UIProgressBar>().value = (float)myTicketCount/(float)nextUpgradeDwellerRef.TicketAmount;
            ticketTransform.Find("Ticket/Rate/Label").GetComponent<UILabel>().text = myTicketCount.ToString() + "/" + nextUpgradeDwellerRef.TicketAmount.ToString();
            if (myTicketCount >= nextUpgradeDwellerRef.TicketAmount) {
                ticketTransform.Find("Ticket/Rate/FG").GetComponent<UISprite>().spriteName = redBar;
                couldUpgrade = true;
            } else {
                ticketTransform.Find("Ticket/Rate/FG").GetComponent<UISprite>().spriteName = normalBar;
            }
        } else {
            // With no higher grade, the bar is drawn full with the label "n/0" and Invite stays
            // hidden.
            ticketTransform.Find("Ticket/Rate").GetComponent<UIProgressBar>().value = 1;
            ticketTransform.Find("Ticket/Rate/Label").GetComponent<UILabel>().text = myTicketCount.ToString() + "/0";
            ticketTransform.Find("Ticket/Rate/FG").GetComponent<UISprite>().spriteName = normalBar;
        }
        transform.Find("Child/Invite").gameObject.SetActive(couldUpgrade);
    }

    /// <summary>
    /// Unowned dwellers compare held tickets with the entry's own TicketAmount, which is the cost
    /// to invite it.
    /// </summary>
    private void UpdateLockTicketView() {
        Transform ticketTransform = transform.Find("Child/Details");
        int myTicketCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(dwellerRef.TicketID);
        ticketTransform.Find("Ticket/Button/Label").GetComponent<UILabel>().text = myTicketCount <= 9
                                                                     ? StringUtil.GetUIString("Npc_Ticket_Acquire")
                                                                     : StringUtil.GetUIString("Npc_Ticket_Change");
        ticketTransform.Find("Ticket/Button").GetComponent<UIButton>().isEnabled = BlueprintStorage.Instance.Tables.Ticket[dwellerRef.TicketID].Exchange;
        ticketTransform.Find("Ticket/Rate").GetComponent<UIProgressBar>().value = (float)myTicketCount/(float)dwellerRef.TicketAmount;
        ticketTransform.Find("Ticket/Rate/Label").GetComponent<UILabel>().text = myTicketCount.ToString() + "/" + dwellerRef.TicketAmount.ToString();
        bool couldUpgrade = false;
        if (myTicketCount >= dwellerRef.TicketAmount) {
            ticketTransform.Find("Ticket/Rate/FG").GetComponent<UISprite>().spriteName = redBar;
            couldUpgrade = true;
        } else {
            ticketTransform.Find("Ticket/Rate/FG").GetComponent<UISprite>().spriteName = normalBar;
        }
        transform.Find("Child/Invite").gameObject.SetActive(couldUpgrade);
    }

    /// <summary>
    /// Collects every record in this dweller's group, so the S, A and B labels show each grade's
    /// boost whichever grade is being viewed.
    /// </summary>
    private void ResetAbilityBuff() {
        Transform abilityTransform = transform.Find("Child/Details/Ability");
        string typeString = dwellerRef.BoostType == Blueprint.DwellerBoostType.BoardOrderCoin ? StringUtil.GetUIString("Coin") : StringUtil.GetUIString("MyInfo_Exp");
        abilityTransform.Find("Desc").GetComponent<UILabel>().text = StringUtil.GetUIString("Dweller_Owned_Buff_Desc", typeString);
        List<Blueprint.Dweller> dwellerNextRefList = new List<Blueprint.Dweller>();
        foreach (KeyValuePair<int, Blueprint.Dweller> pair in BlueprintStorage.Instance.Tables.Dweller.Records) {
            if (pair.Value.GroupID == dwellerRef.GroupID) {
                dwellerNextRefList.Add(pair.Value);
            }
        }
        foreach (Blueprint.Dweller groupDwellerRef in dwellerNextRefList) {
            if (groupDwellerRef.Grade == Blueprint.DwellerGradeType.S) {
                // BoostPml is divided by ten to give a percent: for example, 25 becomes "+2.5%".
                abilityTransform.Find("Grade/S/Label").GetComponent<UILabel>().text = "+" + (groupDwellerRef.BoostPml/10f) + "%";
            } else if (groupDwellerRef.Grade == Blueprint.DwellerGradeType.A) {
                abilityTransform.Find("Grade/A/Label").GetComponent<UILabel>().text = "+" + (groupDwellerRef.BoostPml/10f) + "%";
            } else if (groupDwellerRef.Grade == Blueprint.DwellerGradeType.B) {
                abilityTransform.Find("Grade/B/Label").GetComponent<UILabel>().text = "+" + (groupDwellerRef.BoostPml/10f) + "%";
            }
        }
    }

    /// <summary>
    /// Any open tooltip is closed first. With nine or fewer tickets, the tooltip offering ways to
    /// get tickets opens; with more, this popup hides and the exchange widget opens for the same
    /// dweller.
    /// </summary>
    public void OnClickTicketInfo() {
        OnHideTooltip();
        int myTicketCount = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(dwellerRef.TicketID);
        if (myTicketCount <= 9) {
            ticketTooltip.SetActive(true);
            // The theme option appears only once the avatar reaches the level that permits the
            // lucky shop, and the Gacha entry moves from y 80 to y 140 to make room for it.
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= BlueprintStorage.Instance.GetActionPermitLevel(Blueprint.PermitActionType.LuckyShop)) {
                ticketTooltip.transform.Find("Theme").gameObject.SetActive(true);
                ticketTooltip.transform.Find("Gacha").localPosition = new Vector3(0, 140, 0);
            } else {
                ticketTooltip.transform.Find("Theme").gameObject.SetActive(false);
                ticketTooltip.transform.Find("Gacha").localPosition = new Vector3(0, 80, 0);
            }
        } else {
            Hide();
            DwellerTicketChangeWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Dweller Ticket Change Widget") as DwellerTicketChangeWidget;
            widget.myDwellerData = myDwellerData;
            widget.dwellerRef = dwellerRef;
        }
    }

    public void OnOpenGacha() {
        Hide();
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Gacha Widget", GUIViewOption.Default, null));
    }

    public void OnOpenThemeShop() {
        Hide();
        ManagerBase<UIManager>.Instance.ChangeToGUIView("Prop Store Widget", GUIViewOption.Default, null);
    }

    public void OnHideTooltip() {
        if (ticketTooltip.activeSelf) {
            ticketTooltip.SetActive(false);
        }
    }

    /// <summary>
    /// Taps are ignored while a request is outstanding.
    /// </summary>
    public void OnClickInvite() {
        if (isRequestLock) {
            return;
        }
        // An unowned dweller is added by its id, and the upgrade animation plays.
        if (myDwellerData == null) {
            transform.Find("Child/3DLook").GetComponent<DwellerLookView>().StartDwellerUpgradeAnim();
            NetworkHelper.SendDwellerAdd(dwellerRef.ID);
            isRequestLock = true;
            return;
        }
        int nextRefId = 0;
        // Uses the same next-grade lookup as the ticket view, keeping the last matching record's
        // id.
        foreach (KeyValuePair<int, Blueprint.Dweller> pair in BlueprintStorage.Instance.Tables.Dweller.Records) {
            if (pair.Value.GroupID == dwellerRef.GroupID && (int)(pair.Value.Grade) == (int)(dwellerRef.Grade) + 1) {
                nextRefId = pair.Value.ID;
            }
        }
        transform.Find("Child/3DLook").GetComponent<DwellerLookView>().StartDwellerUpgradeAnim();
        // A running action is stopped first. The upgrade request is sent from the callback given
        // to the stop request, so it follows the stop.
        if (myDwellerData.ActionState == QuavaRix.DwellerActionState.Running) {
            NetworkHelper.SendDwellerActionStop(
                myDwellerData.GroupID,
                myDwellerData.DwellerRef.ID,
                GOAction.New().OnAlways(() => {
                    NetworkHelper.SendDwellerUpgrade(myDwellerData.GroupID, nextRefId);
                }),
                false
            );
            isRequestLock = true;
        } else {
            NetworkHelper.SendDwellerUpgrade(myDwellerData.GroupID, nextRefId);
            isRequestLock = true;
        }
    }
}
