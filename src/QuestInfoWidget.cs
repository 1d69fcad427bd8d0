/*
 * Fills a quest tooltip popup from a QuestData. It shows the title, up to three chained action
 * rows with progress counts and icons, and a grid of reward slots, then clears the quest's new and
 * action flags. OnUpdateView drives the rendering: it calls SetAction for each visible row,
 * SetAction calls UpdateIcon and DisableViewIcon, and setReward builds the list-based reward
 * slots. The data field must be assigned before the view updates, because every row's state is
 * derived by comparing its action id with data.currentActionId. The click handlers close the
 * popup, finish or drop the quest, or follow shortcut tables toward the current step, and they act
 * only when the player is in their own town.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using Factory = QuavaRix.Blueprint.Factory;
using Facility = QuavaRix.Blueprint.Facility;
using Farm = QuavaRix.Blueprint.Farm;
using Ranch = QuavaRix.Blueprint.Ranch;




/// <summary>
/// Child nodes are found by path: Child, Actions/Grid/1 to 3, BackFrame/Frame, Complete and Drop.
/// Renaming any of them in the prefab makes Find return null, and the following member access then
/// fails.
/// </summary>
public class QuestInfoWidget : PopupBaseTooltip
{
    /// <summary>
    /// Prefab added once per reward under rewards; it needs Grade, Value and Icon children.
    /// </summary>
    public GameObject questRewardSlot;
    /// <summary>
    /// Quest being shown; it is read by every method and its isAction and isNew flags are reset on
    /// each view update.
    /// </summary>
    public QuestData data;

    public UILabel title;
    /// <summary>
    /// Parent of the reward slots; it must carry a UIGrid, and its children are destroyed and
    /// rebuilt on every update.
    /// </summary>
    public Transform rewards;

    /// <summary>
    /// Frame height chosen by how many action rows are visible: index 0 for one row, 1 for two, 2
    /// for three.
    /// </summary>
    int[] frameHeights = new int[] { 338, 400, 454 };

	protected override void Start() 
	{
		// Uses the same Child node that OnUpdateView searches for its sub-elements.
		SetupViewTransform(transform.Find("Child"));
	}

    protected override void OnUpdateView()
    {
        var v = transform.Find("Child");

        int refId;
        int count;
        string action;
        int param = 0;

        // The quest guide row is keyed by data.refId. If it is null, the action rows and frame
        // height keep whatever an earlier update left, but the rewards and buttons are still
        // refreshed.
        QuestGuide quest = BlueprintStorage.Instance.Tables.QuestGuide[data.refId];
        if (quest != null)
        {

            // Newlines in the localized name become spaces so the title stays on one line; a null
            // name gives an empty title.
            title.text = (quest.L10N().Name ?? string.Empty).Replace("\n", " ");

            var frameHeight = frameHeights[0];

            // Row 1 is filled whenever the quest row exists and is never hidden here.
            var actionView = v.Find("Actions/Grid/1");
            data.GetActionData(1, out action, out refId, out count, out param);
            SetAction(actionView, 1, quest.IconName, quest.L10N().Desc, refId, count, action);

            data.GetActionData(2, out action, out refId, out count, out param);
            // Row 2 appears only when its action string is non-empty and not Undefined, and
            // showing it also shows the arrow after row 1. For a quest with two actions, row 2 is
            // active, row 1's arrow is on, row 2's arrow and row 3 are off, and the frame height
            // is 400.
            if (!string.IsNullOrEmpty(action) && action != MainQuestActionType.Undefined.ToString())
            {
                actionView = v.Find("Actions/Grid/2");
                actionView.gameObject.SetActive(true);
                v.Find("Actions/Grid/1/Arrow").gameObject.SetActive(true);
                SetAction(actionView, 2, quest.IconName2, quest.L10N().Desc2, refId, count, action);
                frameHeight = frameHeights[1];

                // Action 3 is read only inside the row-2 branch, so a missing second action hides
                // the third even if it is defined.
                data.GetActionData(3, out action, out refId, out count, out param);
                if (!string.IsNullOrEmpty(action) && action != MainQuestActionType.Undefined.ToString())
                {
                    actionView = v.Find("Actions/Grid/3");
                    actionView.gameObject.SetActive(true);
                    v.Find("Actions/Grid/2/Arrow").gameObject.SetActive(true);
                    SetAction(actionView, 3, quest.IconName3, quest.L10N().Desc3, refId, count, action);
                    frameHeight = frameHeights[2];
                }
                else
                {
                    // The rows and arrows are switched off explicitly because the objects persist
                    // between updates and may still be active from a quest with more steps.
                    v.Find("Actions/Grid/2/Arrow").gameObject.SetActive(false);
                    v.Find("Actions/Grid/3").gameObject.SetActive(false);
                }
            }
            else
            {
                // With one action, both extra rows and the first arrow are hidden, leaving
                // frameHeights[0].
                v.Find("Actions/Grid/1/Arrow").gameObject.SetActive(false);
                v.Find("Actions/Grid/2").gameObject.SetActive(false);
                v.Find("Actions/Grid/3").gameObject.SetActive(false);
            }

            v.Find("BackFrame/Frame").GetComponent<UISprite>().height = frameHeight;
        }

        // Clearing the old slots first keeps repeated updates from stacking duplicate rewards.
        NGUITools.DestroyChildren(rewards);

        // Slots are created in a fixed order: Exp, Heart, Coin, Crystal, then the artifact,
        // ticket, furniture, stuff and equipment lists, and Fame last. Amounts of zero or less get
        // no slot, and the grade marker is hidden for these currency slots.
        if (data.Exp > 0)
        {
            var reward = NGUITools.AddChild(rewards.gameObject, questRewardSlot);
            reward.name = "Exp";
            reward.transform.Find("Grade").gameObject.SetActive(false);
            reward.transform.Find("Value").GetComponent<UILabel>().text = data.Exp.ToNumberString();
            reward.transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Exp");
        }
        if (data.Heart > 0)
        {
            var reward = NGUITools.AddChild(rewards.gameObject, questRewardSlot);
            reward.name = "Heart";
            reward.transform.Find("Grade").gameObject.SetActive(false);
            reward.transform.Find("Value").GetComponent<UILabel>().text = data.Heart.ToNumberString();
            reward.transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Heart");
        }
        if (data.Coin > 0)
        {
            var reward = NGUITools.AddChild(rewards.gameObject, questRewardSlot);
            reward.name = "Coin";
            reward.transform.Find("Grade").gameObject.SetActive(false);
            reward.transform.Find("Value").GetComponent<UILabel>().text = data.Coin.ToNumberString();
            reward.transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Coin");
        }
        if (data.Crystal > 0)
        {
            var crystal = NGUITools.AddChild(rewards.gameObject, questRewardSlot);
            crystal.name = "Crystal";
            crystal.transform.Find("Grade").gameObject.SetActive(false);
            crystal.transform.Find("Value").GetComponent<UILabel>().text = data.Crystal.ToNumberString();
            crystal.transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Crystal");
        }

        // A null list is skipped. Each entry becomes one slot through setReward, which calls the
        // texture lambda right away, so the captured loop variable is read before the next
        // iteration.
        if (data.ArtifactReward != null)
        {
            foreach (var reward in data.ArtifactReward)
            {
                setReward("FieldDeco", reward.Count, () => ResourceHelper.GetFieldDecoIconTextureById(reward.ItemRef));
            }
        }
        if (data.TicketReward != null)
        {
            foreach (var reward in data.TicketReward)
            {
                // Ticket rewards reuse the slot name "Stuff", the same as stuff rewards.
                setReward("Stuff", reward.Count, () => ResourceHelper.GetTicketIconTextureById(reward.ItemRef));
            }
        }
        if (data.FurnitureReward != null)
        {
            foreach (var reward in data.FurnitureReward)
            {
                setReward("Furniture", reward.Count, () => ResourceHelper.GetFurnitureIconTextureById(reward.ItemRef));
            }
        }
        if (data.StuffReward != null)
        {
            foreach (var reward in data.StuffReward)
            {
                setReward("Stuff", reward.Count, () => ResourceHelper.GetStuffIconTextureById(reward.ItemRef));
            }
        }
        if (data.EquipmentReward != null)
        {
            foreach (var reward in data.EquipmentReward)
            {
                // Only equipment passes a grade, read from the Equipment table by the same
                // ItemRef; the other lists leave it as Undefined.
                setReward("Equip", reward.Count, () => ResourceHelper.GetEquipmentIconTextureById(reward.ItemRef), BlueprintStorage.Instance.Tables.Equipment[reward.ItemRef].Grade);
            }
        }
        if (data.Fame > 0)
        {
            var reward = NGUITools.AddChild(rewards.gameObject, questRewardSlot);
            reward.name = "Fame";
            reward.transform.Find("Grade").gameObject.SetActive(false);
            reward.transform.Find("Value").GetComponent<UILabel>().text = data.Fame.ToNumberString();
            reward.transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Fame");
        }

        // Repositioning after every child is added lays the new slots out in the grid.
        rewards.GetComponent<UIGrid>().Reposition();

        // Complete shows when the quest can be closed. Drop shows only for event quests that
        // cannot be closed yet, so the two buttons are never visible together.
        v.Find("Complete").gameObject.SetActive(data.IsClosable());
        v.Find("Drop").gameObject.SetActive(data is EventQuestData && !data.IsClosable());

        // The flags are captured before being cleared, so the quest manager is notified only once,
        // on the first update after a flag was set.
        var updateNoti = data.isAction || data.isNew;
        data.isAction = false;
        data.isNew = false;
        if (updateNoti)
            ManagerBase<QuestManager>.Instance.UpdateQuestNotification(data);
    }

    /// <summary>
    /// Chooses the icon type and progress text from the action kind, then fills the icon, count,
    /// description and step markers. The param argument receives the action's refId, and this is
    /// what the storage and table lookups use.
    /// </summary>
    void SetAction(Transform view, int actionId, string iconName, string desc, int param, int count, string strAction)
    {
        GuideIconType type = GuideIconType.Unknown;
        string iconText = null;

        // The item-supply check comes first, so an action flagged as supply takes this branch
        // whatever its action string is.
        if (data.IsItemSupply(actionId))
        {
            type = GuideIconType.Stuff;
            // For dynamic supply in event quests, desc is a format string: {0} takes the stuff's
            // localized ExtName and {1} the required count.
            if (data is EventQuestData && (data as EventQuestData).IsDynamicItemSupply(actionId))
            {
                var stuff = BlueprintStorage.Instance.Tables.Stuff[param];
                desc = string.Format(desc, stuff.L10N().ExtName, count);
            }

            // Stuff storage is checked first and seed storage only when stuff reports 0. For
            // example, 0 stuff and 3 seeds against a count of 5 shows "3/5".
            var current = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(param);
            if (current == 0)
                current = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(param);
            iconText = string.Format("{0}/{1}", current, count);
        }
        else if (strAction.Equals(MainQuestActionType.NpcTalk.ToString()))
        {
            // NPC talk shows a localized label instead of a number.
            iconText = StringUtil.GetUIString("Quest_" + strAction);
            type = GuideIconType.Npc;
        }
        else if (strAction.Equals(MainQuestActionType.FieldPointPossess.ToString()))
        {
            // Point-possession actions show only the target count, with no current value.
            iconText = string.Format("{0}", count);
        }
        else if (strAction.Equals(MainQuestActionType.FarmPossess.ToString()))
        {
            var current = ManagerBase<DataManager>.Instance.GetFarmCount();
            iconText = string.Format("{0}/{1}", current, count);
            type = GuideIconType.Farm;
        }
        else if (strAction.Equals(MainQuestActionType.RanchCompletePossess.ToString()))
        {
            var current = ManagerBase<DataManager>.Instance.GetRanchCount(param, RanchState.Normal);
            iconText = string.Format("{0}/{1}", current, count);
            type = GuideIconType.Ranch;
        }
        else if (strAction.Equals(MainQuestActionType.LivestockPossess.ToString()))
        {
            var current = ManagerBase<DataManager>.Instance.GetLiveStockCount(param);
            iconText = string.Format("{0}/{1}", current, count);
            type = GuideIconType.Livestock;
        }
        else if (strAction.Equals(MainQuestActionType.FriendPossess.ToString()))
        {
            var current = ManagerBase<DataManager>.Instance.GetMyAvatar().GameFriendCount;
            // Friend possession keeps the Unknown icon type, so its icon comes from the quest's
            // own icon name.
            iconText = string.Format("{0}/{1}", current, count);
        }
        else if (strAction.Equals(MainQuestActionType.FactoryCompletePossess.ToString()))
        {
            var current = ManagerBase<DataManager>.Instance.GetFactoryCount(param, FactoryState.Normal);
            iconText = string.Format("{0}/{1}", current, count);
            type = GuideIconType.Factory;
        }
        else if (strAction.Equals(MainQuestActionType.InteriorPointPossess.ToString()))
        {
            iconText = string.Format("{0}", count);
        }
        else if (strAction.Equals(MainQuestActionType.FarmCropCollect.ToString()) ||
                 strAction.Equals(MainQuestActionType.FactoryProductCollect.ToString()) ||
                 strAction.Equals(MainQuestActionType.LivestockProductCollect.ToString()) ||
                 strAction.Equals(MainQuestActionType.FixedNpcOrderSupply.ToString()) ||
                 strAction.Equals(MainQuestActionType.TreeFruitCollect.ToString()))
        {
            // The collection kinds set only the icon type and leave iconText null, so their text
            // comes from the generic progress fallback below.
            type = GuideIconType.Stuff;
        }
        else if (strAction.Equals(MainQuestActionType.LivestockFeedPut.ToString()) || 
                 strAction.Equals(MainQuestActionType.LivestockPossess.ToString()))
        {
            type = GuideIconType.Livestock;
        }
        else if (strAction.Equals(MainQuestActionType.FacilityAction.ToString()) || 
                 strAction.Equals(MainQuestActionType.FacilityMove.ToString()) || 
                 strAction.Equals(MainQuestActionType.FacilityCompletePossess.ToString()))
        {
            type = GuideIconType.Facility;
        }

        // Rows before the current step count as fully done. With currentActionId 2, row 1 with a
        // count of 10 shows "10/10", while row 2 asks GetActionSuccessCount(2).
        if (string.IsNullOrEmpty(iconText))
        {
            int successCount = actionId < data.currentActionId ? count : data.GetActionSuccessCount(actionId);
            iconText = string.Format("{0}/{1}", successCount, count);
        }

        UpdateIcon(view.Find("Icon"), type, iconName, param);
        view.Find("Count").GetComponent<UILabel>().text = iconText;
        // The shortcut button appears only on the current step and the check mark only on earlier
        // steps; later steps are dimmed.
        view.Find("ShortCut").gameObject.SetActive(data.currentActionId == actionId);
        view.Find("Check").gameObject.SetActive(data.currentActionId > actionId);
        view.Find("Text").GetComponent<UILabel>().text = desc;

        DisableViewIcon(view, data.currentActionId < actionId);
    }

    /// <summary>
    /// Sets the icon, description and count alpha to 0.5 for future steps and back to 1 otherwise;
    /// the reset matters because rows are reused between updates.
    /// </summary>
    void DisableViewIcon(Transform actionView, bool isDisable)
    {
        UITexture addedIcon = actionView.Find("Icon").GetComponent<UITexture>();
        UILabel desc = actionView.Find("Text").GetComponent<UILabel>();
        UILabel progress = actionView.Find("Count").GetComponent<UILabel>();
        
        addedIcon.alpha = isDisable ? 0.5f : 1f;
        desc.alpha = isDisable ? 0.5f : 1f;
        progress.alpha = isDisable ? 0.5f : 1f;
    }
    /// <summary>
    /// Adds one list reward slot showing count as a number. The icon is replaced only when the
    /// lookup returns a texture, so a null lookup leaves the prefab's default. The grade sprite is
    /// always set, including for Undefined.
    /// </summary>
    void setReward(string name, short count, Func<Texture> getTexture, EquipmentGrade grade = EquipmentGrade.Undefined)
    {
        var item = NGUITools.AddChild(rewards.gameObject, questRewardSlot);
        item.name = name;
        item.transform.Find("Value").GetComponent<UILabel>().text = count.ToNumberString();

        var texture = getTexture();
        if (texture != null)
            item.transform.Find("Icon").GetComponent<UITexture>().mainTexture = texture;

        GUIUtil.SetEquipmentGrade(item.transform.Find("Grade").GetComponent<UISprite>(), grade);
    }

    /// <summary>
    /// Unknown icons come from the quest's icon name, and every other type looks up refId in its
    /// matching blueprint table. A null texture hides the icon object. A found texture reactivates
    /// the object and re-enables the UITexture, because an earlier update may have hidden it.
    /// </summary>
    void UpdateIcon(Transform icon, GuideIconType iconType, string iconName, int refId)
    {
        Texture texture = null;
        switch (iconType)
        {
            case GuideIconType.Unknown:
                texture = ResourceHelper.GetQuestInfoTexture(iconName);
                break;
            case GuideIconType.Npc:
                Npc npc = BlueprintStorage.Instance.Tables.Npc[refId];
                texture = ResourceHelper.GetNpcIconTexture(npc.Name);
                break;
            case GuideIconType.Stuff:
                Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[refId];
                texture = ResourceHelper.GetItemIconTextureByName(stuff.Name);
                break;
            case GuideIconType.Factory:
                Factory factory = BlueprintStorage.Instance.Tables.Factory[refId];
                texture = ResourceHelper.GetFactoryIconTextureByName(factory.BundleNumber, factory.Name);
                break;
            case GuideIconType.Facility:
                Facility facility = BlueprintStorage.Instance.Tables.Facility[refId];
                texture = ResourceHelper.GetFieldDecoIconTextureByName(facility.BundleNumber, facility.Exterior);
                break;
            case GuideIconType.Farm:
                // The inner break exits the loop after the first record enumerated, so the farm
                // icon comes from that record regardless of refId.
                foreach (KeyValuePair<int, Farm> p in BlueprintStorage.Instance.Tables.Farm.Records)
                {
                    Farm farm = p.Value;
                    texture = ResourceHelper.GetPropIconTextureByName(farm.BundleNumber, farm.Exterior);
                    break;
                }
                break;
            case GuideIconType.Ranch:
                Ranch ranch = BlueprintStorage.Instance.Tables.Ranch[refId];
                texture = ResourceHelper.GetPropIconTextureByName(ranch.BundleNumber, ranch.Exterior);
                break;
            case GuideIconType.Livestock:
                QuavaRix.Blueprint.Livestock livestock = BlueprintStorage.Instance.Tables.Livestock[refId];
                texture = ResourceHelper.GetItemIconTextureByName(livestock.Name);
                break;
            default:
                break;
        }

        if (texture != null)
        {
            icon.gameObject.SetActive(true);
            UITexture t = icon.GetComponent<UITexture>();
            t.mainTexture = texture;
            t.enabled = true;
        }
        else
        {
            icon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing while collapsed. The popup closes before the town check, so outside the
    /// player's town it closes and shows a prohibition alert without closing the quest.
    /// </summary>
    public void OnClickDone()
    {
        if (!IsExpanded())
            return;

        OnClickClose();

        if (!ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_AvailableInMyTown");
            return;
        }

        ManagerBase<QuestManager>.Instance.CloseQuest(data);
    }

    /// <summary>
    /// Unlike Done, the town check runs before anything closes. The popup closes and the event
    /// quest is removed only when the confirmation returns Yes, through a callback wrapped with
    /// GOAction bound to this widget's gameObject.
    /// </summary>
    public void OnClickDrop()
    {
        if (!IsExpanded())
            return;

        if (!ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_AvailableInMyTown");
            return;
        }

        var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Question Widget") as QuestionWidget;
        widget.questionText = StringUtil.GetUIString("Question_DropQuest");
        widget.resultCallback = GOAction<QuestionResult>.New(gameObject).OnLive(result => {
            if (result == QuestionResult.Yes)
            {
                OnClickClose();
                ManagerBase<QuestManager>.Instance.EventQuestRemove(data.refId);
            }
        });
    }

    public void OnClickClose()
    {
        if (!IsExpanded())
            return;
        // Returning the UI manager to a normal state is how the popup closes. The IsExpanded guard
        // turns every handler that routes through here into a no-op while the popup is collapsed.
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateNormal());
    }

    /// <summary>
    /// Back navigation closes the popup just like the close button.
    /// </summary>
    void OnNavigateBack()
    {
        OnClickClose();
    }

    /// <summary>
    /// The clicked object's name is parsed as the action id, so the row objects must keep numeric
    /// names such as "1"; int.Parse throws otherwise. The popup closes first, and outside the
    /// player's town nothing else happens and no alert is shown.
    /// </summary>
    public void OnClickShortCut(GameObject action)
    {
        OnClickClose();
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            int actionId = int.Parse(action.name);

            // For dynamic event supply, the data of the current step is used rather than the
            // clicked row's. Its refId keys both the event shortcut table and the storage lookups.
            if (data is EventQuestData && (data as EventQuestData).IsDynamicItemSupply(actionId))
            {
                string actionStr;
                int refId;
                int neededCount;
                int param;
                data.GetActionData(data.currentActionId, out actionStr, out refId, out neededCount, out param);
                var shortcut = BlueprintStorage.Instance.Tables.QuestShortCutEventOrder[refId];

                bool fireShortCut = false;

                // Stock is counted with the same stuff-then-seed order as SetAction. If the player
                // already holds enough, the shortcut goes straight to the quest's opening NPC.
                if (data.IsItemSupply(actionId))
                {
                    var storedCount = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(refId);
                    if (storedCount == 0)
                        storedCount = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(refId);
                    if (storedCount >= neededCount)
                        fireShortCut = true;
                }

                if (fireShortCut)
                {
                    ShortCutHelper.DoShortCut(QuestShortCutType.NPC, data.OpenNpcID.ToString());
                    return;
                }

                // The three configured shortcuts are tried in order until one returns true. If all
                // fail while indoors, the warp arrow is shown.
                if (!ShortCutHelper.DoShortCut(shortcut.ShortCut1, shortcut.ShortCutParam1) &&
                    !ShortCutHelper.DoShortCut(shortcut.ShortCut2, shortcut.ShortCutParam2) &&
                    !ShortCutHelper.DoShortCut(shortcut.ShortCut3, shortcut.ShortCutParam3) &&
                    !ManagerBase<DataManager>.Instance.IsOutdoor())
                {
                    ShortCutHelper.ShowArrowAtWarp();
                }
                return;
            }

            bool isLockedShortCut = false;
            // Marks the shortcut as locked when the quest is not openable and the current supply
            // step still lacks items. The flag is passed to every DoShortCut call below.
            if (!data.IsOpenable() && data.IsItemSupply(data.currentActionId))
            {
                string actionStr;
                int refId;
                int neededCount;
                int param;
                data.GetActionData(data.currentActionId, out actionStr, out refId, out neededCount, out param);
                var haveCount = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(refId);
                if (haveCount == 0)
                    haveCount = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(refId);

                isLockedShortCut = haveCount < neededCount;
            }
            // The shortcut row for the quest has three shortcut slots per action, A1 to A3. An
            // action id outside 1 to 3 matches no case and does nothing.
            var guide = BlueprintStorage.Instance.Tables.QuestShortCut[data.refId];
            switch (actionId)
            {
                case 1:
                    if (!ShortCutHelper.DoShortCut(guide.A1ShortCut1, guide.A1ShortCutParam1, isLockedShortCut) &&
                        !ShortCutHelper.DoShortCut(guide.A1ShortCut2, guide.A1ShortCutParam2, isLockedShortCut) &&
                        !ShortCutHelper.DoShortCut(guide.A1ShortCut3, guide.A1ShortCutParam3, isLockedShortCut))
                    {
                        // When no shortcut fires, indoors shows the warp arrow, and outdoors shows
                        // the guide's alert message at the widget's screen position if one is set.
                        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
                            ShortCutHelper.ShowArrowAtWarp();
                        else if (!string.IsNullOrEmpty(guide.AlertMessage))
                            ManagerBase<WidgetManager>.Instance.Alert(GUIUtil.UIWorldToUIScreenPoint(transform.position), AlertMessageType.Info, guide.AlertMessage);
                    }
                    break;
                case 2:
                    if (!ShortCutHelper.DoShortCut(guide.A2ShortCut1, guide.A2ShortCutParam1, isLockedShortCut) &&
                        !ShortCutHelper.DoShortCut(guide.A2ShortCut2, guide.A2ShortCutParam2, isLockedShortCut) &&
                        !ShortCutHelper.DoShortCut(guide.A2ShortCut3, guide.A2ShortCutParam3, isLockedShortCut))
                    {
                        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
                            ShortCutHelper.ShowArrowAtWarp();
                        else if (!string.IsNullOrEmpty(guide.AlertMessage))
                            ManagerBase<WidgetManager>.Instance.Alert(GUIUtil.UIWorldToUIScreenPoint(transform.position), AlertMessageType.Info, guide.AlertMessage);
                    }
                    break;
                case 3:
                    if (!ShortCutHelper.DoShortCut(guide.A3ShortCut1, guide.A3ShortCutParam1, isLockedShortCut) &&
                        !ShortCutHelper.DoShortCut(guide.A3ShortCut2, guide.A3ShortCutParam2, isLockedShortCut) &&
                        !ShortCutHelper.DoShortCut(guide.A3ShortCut3, guide.A3ShortCutParam3, isLockedShortCut))
                    {
                        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
                            ShortCutHelper.ShowArrowAtWarp();
                        else if (!string.IsNullOrEmpty(guide.AlertMessage))
                            ManagerBase<WidgetManager>.Instance.Alert(GUIUtil.UIWorldToUIScreenPoint(transform.position), AlertMessageType.Info, guide.AlertMessage);
                    }
                    break;
            }
        }
    }
}
