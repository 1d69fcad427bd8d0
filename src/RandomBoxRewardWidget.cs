/*
 * Shows the rewards of a collected random box as up to three icon-and-quantity cells, then hands
 * the server's change lists to the job system when the popup is closed. ResetLayout must run
 * before the view updates, because it stores the reward and acknowledgement objects that
 * UpdateRayout and OnClickClose read. UpdateRayout fills grid cells in a fixed category order and
 * stops at three. Closing queues the asset, mail, achievement and box-change jobs. It also
 * refreshes the "RandomBox Widget" if that widget is open, which releases its request lock and
 * redraws its slots.
 */
using QuavaRix;
using UnityEngine;

public class RandomBoxRewardWidget : PopupBaseType1
{
    public UIGrid uiGrid;

    private RandomBoxReward boxReward = null;
    RandomBoxRewardCollectAck payloadObj = null;

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnBeginExpand()
    {
        // Pairs with HideBackscreen in OnBeginShrink, so every expand that shows the backscreen is
        // matched by a hide on shrink.
        ManagerBase<WidgetManager>.Instance.ShowBackscreen(GetComponent<UIPanel>(), null, true, false);
    }

    protected override void OnBeginShrink()
    {
        ManagerBase<WidgetManager>.Instance.HideBackscreen();
    }

    protected override void OnUpdateView()
    {
        UpdateRayout();
    }

    /// <summary>
    /// The title comes from the avatar's current RandomBox record, not from the boxReward argument,
    /// so the avatar's RandomBox must be non-null here. The two payloads are only stored; the cells
    /// are drawn later by OnUpdateView.
    /// </summary>
    public void ResetLayout(RandomBoxReward boxReward, RandomBoxRewardCollectAck payloadObj)
    {
        RandomBox box = ManagerBase<DataManager>.Instance.GetMyAvatar().RandomBox;
        transform.Find("Child/Title/Label").GetComponent<UILabel>().text = BlueprintStorage.Instance.Tables.RandomBox[box.RandomBoxRef].L10N().ExtName;

        this.boxReward = boxReward;
        this.payloadObj = payloadObj;
    }

    /// <summary>
    /// Hides every cell first, so cells left over from an earlier reward never stay visible. Then
    /// it walks the categories in this order: Exp, Coin, Heart, Crystal, Stuff, Equipment,
    /// Furniture, Artifact, Ticket. orderIndex is shared across all loops, so the total shown is
    /// capped at three. For example, with 2 Exp and 2 Coin entries, cells 0 and 1 show Exp, cell 2
    /// shows the first Coin, and the second Coin is not shown. The grid needs at least as many
    /// children as cells used, or GetChild fails.
    /// </summary>
    void UpdateRayout()
    {
        for (int i = 0; i < uiGrid.transform.childCount; i++)
        {
            uiGrid.transform.GetChild(i).gameObject.SetActive(false);
        }

        // With no stored reward, the grid is left with every cell hidden.
        if (boxReward == null)
            return;

        int orderIndex = 0;

        /// default reward
        if (boxReward.Exp != null)
        {
            for (int i = 0; i < boxReward.Exp.Count; i++)
            {
                // The three-cell cap is checked before each cell is taken, in this loop and every
                // one below.
                if (orderIndex >= 3)
                    break;

                Transform child = uiGrid.transform.GetChild(orderIndex);
                child.gameObject.SetActive(true);
                child.Find("Grade").gameObject.SetActive(false);
                // Currency-type rewards (Exp, Coin, Heart, Crystal) use a fixed named icon and
                // show the raw list value as the quantity. The item rewards further down look up
                // their icons by ItemRef and show the entry's Count.
                child.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Exp");
                child.FindChild("Qtys").GetComponent<UILabel>().text = boxReward.Exp[i].ToString();
                ++orderIndex;
            }
        }

        if (boxReward.Coin != null)
        {
            for (int i = 0; i < boxReward.Coin.Count; i++)
            {
                if (orderIndex >= 3)
                    break;

                Transform child = uiGrid.transform.GetChild(orderIndex);
                child.gameObject.SetActive(true);
                child.Find("Grade").gameObject.SetActive(false);
                child.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Coin");
                child.FindChild("Qtys").GetComponent<UILabel>().text = boxReward.Coin[i].ToString();
                ++orderIndex;
            }
        }
        
        if (boxReward.Heart != null)
        {
            for (int i = 0; i < boxReward.Heart.Count; i++)
            {
                if (orderIndex >= 3)
                    break;

                Transform child = uiGrid.transform.GetChild(orderIndex);
                child.gameObject.SetActive(true);
                child.Find("Grade").gameObject.SetActive(false);
                child.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Heart");
                child.FindChild("Qtys").GetComponent<UILabel>().text = boxReward.Heart[i].ToString();
                ++orderIndex;
            }
        }

        if (boxReward.Crystal != null)
        {
            for (int i = 0; i < boxReward.Crystal.Count; i++)
            {
                if (orderIndex >= 3)
                    break;

                Transform child = uiGrid.transform.GetChild(orderIndex);
                child.gameObject.SetActive(true);
                child.Find("Grade").gameObject.SetActive(false);
                child.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Crystal");
                child.FindChild("Qtys").GetComponent<UILabel>().text = boxReward.Crystal[i].ToString();
                ++orderIndex;
            }
        }

        if (boxReward.StuffReward != null)
        {
            for (int i = 0; i < boxReward.StuffReward.Count; i++)
            {
                if (orderIndex >= 3)
                    break;

                Transform child = uiGrid.transform.GetChild(orderIndex);
                child.gameObject.SetActive(true);
                child.Find("Grade").gameObject.SetActive(false);
                child.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(boxReward.StuffReward[i].ItemRef);                
                child.FindChild("Qtys").GetComponent<UILabel>().text = boxReward.StuffReward[i].Count.ToString();
                ++orderIndex;
            }
        }

        if (boxReward.EquipmentReward != null)
        {
            for (int i = 0; i < boxReward.EquipmentReward.Count; i++)
            {
                if (orderIndex >= 3)
                    break;

                Transform child = uiGrid.transform.GetChild(orderIndex);
                child.gameObject.SetActive(true);
                child.Find("Grade").gameObject.SetActive(false);
                // The grade sprite is set from the Equipment table's Grade for this ItemRef. The
                // ItemRef must exist in that table, or the indexer lookup fails.
                GUIUtil.SetEquipmentGrade(child.Find("Grade").GetComponent<UISprite>(), BlueprintStorage.Instance.Tables.Equipment[boxReward.EquipmentReward[i].ItemRef].Grade);
                child.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetEquipmentIconTextureById(boxReward.EquipmentReward[i].ItemRef);
                child.FindChild("Qtys").GetComponent<UILabel>().text = boxReward.EquipmentReward[i].Count.ToString();
                ++orderIndex;
            }
        }

        if (boxReward.FurnitureReward != null)
        {
            for (int i = 0; i < boxReward.FurnitureReward.Count; i++)
            {
                if (orderIndex >= 3)
                    break;

                Transform child = uiGrid.transform.GetChild(orderIndex);
                child.gameObject.SetActive(true);
                child.Find("Grade").gameObject.SetActive(false);
                child.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetFurnitureIconTextureById(boxReward.FurnitureReward[i].ItemRef);
                child.FindChild("Qtys").GetComponent<UILabel>().text = boxReward.FurnitureReward[i].Count.ToString();                
                ++orderIndex;
            }
        }

        if (boxReward.ArtifactReward != null)
        {
            for (int i = 0; i < boxReward.ArtifactReward.Count; i++)
            {
                if (orderIndex >= 3)
                    break;

                Transform child = uiGrid.transform.GetChild(orderIndex);
                child.gameObject.SetActive(true);
                child.Find("Grade").gameObject.SetActive(false);
                child.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetFieldDecoIconTextureById(boxReward.ArtifactReward[i].ItemRef);
                child.FindChild("Qtys").GetComponent<UILabel>().text = boxReward.ArtifactReward[i].Count.ToString();
                ++orderIndex;
            }
        }

        if (boxReward.TicketReward != null)
        {
            for (int i = 0; i < boxReward.TicketReward.Count; i++)
            {
                if (orderIndex >= 3)
                    break;

                Transform child = uiGrid.transform.GetChild(orderIndex);
                child.gameObject.SetActive(true);
                child.Find("Grade").gameObject.SetActive(false);
                child.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetTicketIconTextureById(boxReward.TicketReward[i].ItemRef);                
                child.FindChild("Qtys").GetComponent<UILabel>().text = boxReward.TicketReward[i].Count.ToString();
                ++orderIndex;
            }
        }

        // Repositions once after all cells are toggled, so the grid lays out only the active
        // cells.
        uiGrid.Reposition();
    }
    
    /// <summary>
    /// Ignored unless the popup is fully expanded, so repeated close clicks or back navigation
    /// during an animation do nothing.
    /// </summary>
    public void OnClickClose()
    {
        if (!IsExpanded())
            return;

        if (payloadObj != null)
        {
            var iconScreenPos = GUIUtil.UIWorldToUIScreenPoint(transform.Find("Child/Icon").position);            
            // Collects the money, silo, barn, cloth bag, furniture, level, ticket and artifact
            // change lists into one argument for the asset-acquire job. Mail, achievement and
            // random-box changes are handled as separate jobs below.
            var arg = AssetArgs.New().Set(payloadObj.MoneyChangeList).Set(payloadObj.SiloChangeList).Set(payloadObj.BarnChangeList)
                .Set(payloadObj.ClothBagChangeList).Set(payloadObj.FurnitureChangeList).Set(payloadObj.LevelChangeList)
                .Set(payloadObj.TicketChangeList).Set(payloadObj.ArtifactChangeList);
            // The asset job is skipped when none of those lists yields anything. It goes through
            // JobHelper.Run, while the later jobs are added with JobHelper.Push.
            if (!arg.IsEmpty())
            {
                JobHelper.Run(Jobs.AcquireAssets(iconScreenPos, arg, false));
            }
            if (payloadObj.MailChangeList != null)
            {
                JobHelper.Push(Jobs.AcquireMail(iconScreenPos, payloadObj.MailChangeList));
            }
            if (payloadObj.AchievementChangeList != null)
            {
                JobHelper.Push(Jobs.ApplyAchievementChange(payloadObj.AchievementChangeList));
            }
            if (payloadObj.RandomBoxChangeList != null)
            {
                JobHelper.Push(Jobs.ApplyRandomBoxChanges(payloadObj.RandomBoxChangeList));
            }

            // The event log entry gets the same combined asset argument that was built above.
            JobHelper.Push(() =>
            {
                ManagerBase<EventLogManager>.Instance.OnRandomBoxOpenCollect(arg);
            });
        }

        // Queued whether or not a payload was stored. RandomBoxWidget.ResetLayout clears that
        // widget's request lock, which OnClickReward left set, and rebuilds its slots from the
        // updated avatar data.
        JobHelper.Push(() =>
        {
            if(ManagerBase<WidgetManager>.Instance.IsWidgetActive("RandomBox Widget"))
            {
                var randomBoxWidget = ManagerBase<WidgetManager>.Instance.GetWidget<RandomBoxWidget>("RandomBox Widget");
                randomBoxWidget.ResetLayout();
            }
        });
        Hide();
    }

    /// <summary>
    /// Back navigation follows the same path as the close button, including the expanded check.
    /// </summary>
    void OnNavigateBack()
    {
        OnClickClose();
    }
}
