/*
 * Shows the rewards of either an ordinary quest or the current time order in a popup, with one
 * cloned slot per reward in a grid. A caller sets data, or sets isTimeOrder plus timeOrderBoxNo,
 * and optionally closeHandler, and then calls UpdateView. UpdateView binds the "Child" view and
 * expands the popup. The OnUpdateView override then clears the grid and refills it. Time-order
 * content comes from QuestManager and the blueprint tables rather than from data. OnClose and back
 * navigation return the UI to its basic state and then run closeHandler.
 */
using UnityEngine;

public class QuestRewardWidget : PopupBaseType1
{
    /// <summary>
    /// Prefab cloned once for each reward entry; its children named Grade, Value and Icon are
    /// looked up by path.
    /// </summary>
    public GameObject questRewardSlot;
    
    /// <summary>
    /// Quest whose rewards are listed; it is read only when isTimeOrder is false.
    /// </summary>
    public QuestData data;

    /// <summary>
    /// Run by OnClose after the UI has returned to basic state; it may be left null.
    /// </summary>
    public Core.Action closeHandler;

    public bool isTimeOrder = false;
    /// <summary>
    /// Box whose Exp and coin are shown once any box of the time order is open; it is ignored
    /// before that.
    /// </summary>
    public int timeOrderBoxNo = 0;

	public void UpdateView()
	{
		this.SetupViewTransform(this.transform.FindChild("Child"));
		
		Expand();
	}

    protected override void OnUpdateView()
    {
        var view = this.transform.FindChild("Child");
        var questGrid = view.FindChild("Reward/Grid");
        // Clearing first keeps repeated updates from stacking duplicate slots.
        questGrid.DestroyChildren();

        if(isTimeOrder == true)
        {
            var timeOrderData = ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder;
            // With no current time order there is nothing to show, so the popup closes and the
            // grid stays empty and is not repositioned.
            if( timeOrderData == null)
            {
                OnClose();
                return;
            }

            var timeorder = BlueprintStorage.Instance.Tables.TimeOrder[timeOrderData.TimeOrderRef];
            // Before any box is opened, the single slot shows the time order's equipment and
            // furniture rewards; afterwards the chosen box's contents are shown.
            if(timeOrderData.BoxList.Find( a => a.BoxState == QuavaRix.TimeOrderBoxState.Opened) == null)
            {
                var slot = NGUITools.AddChild(questGrid.gameObject, this.questRewardSlot);
                slot.GetComponent<TItemView>().SetItem(0,0,0,null, timeorder.EquipmentReward,timeorder.FurnitureReward,null,null,null);
            }
            else
            {
                var box = timeOrderData.BoxList.Find(a => a.BoxNo == timeOrderBoxNo);
                // A box number that is not in the list closes the popup, the same as when no time
                // order exists.
                if( box == null)
                {
                    OnClose();
                    return;
                }
                var stuff = BlueprintStorage.Instance.Tables.Stuff[box.ItemRef];
                var slot = NGUITools.AddChild(questGrid.gameObject, this.questRewardSlot);
                // Amounts scale with the box count: a stuff row with TimeOrderExp 50 and a box
                // ItemCount of 3 shows 150.
                slot.GetComponent<TItemView>().SetItem(stuff.TimeOrderExp * box.ItemCount,0,0,null, null,null,null,null,null);
                // The Exp icon is assigned after SetItem, so it replaces whatever texture SetItem
                // left there.
                slot.GetComponent<TItemView>().uiTexture.mainTexture = ResourceHelper.GetItemIconTextureByName("Exp");
                
                slot = NGUITools.AddChild(questGrid.gameObject, this.questRewardSlot);
                slot.GetComponent<TItemView>().SetItem(stuff.TimeOrderCoin * box.ItemCount,0,0,null, null,null,null,null,null);
            }
            
            this.SetNpcResource(view, timeorder.NpcID);
            this.transform.FindChild("Child/Text1").GetComponent<UILabel>().text = StringUtil.GetUIString("Quest_Rewards") + " : " + timeorder.L10N().Title;
        }
        else
        {
            // Currency slots appear only for positive amounts, in the fixed order Exp, Heart,
            // Coin, Crystal, Fame, and each one hides its grade sprite.
            if(this.data.Exp > 0)
            {
                var slot = NGUITools.AddChild(questGrid.gameObject, this.questRewardSlot);
                slot.name = "Exp";
                slot.transform.FindChild("Grade").gameObject.SetActive(false);
                slot.transform.FindChild("Value").GetComponent<UILabel>().text = NumberExternsions.ToNumberString(this.data.Exp);
                slot.transform.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Exp");
            }
            
            if(this.data.Heart > 0)
            {
                var slot = NGUITools.AddChild(questGrid.gameObject, this.questRewardSlot);
                slot.name = "Heart";
                slot.transform.FindChild("Grade").gameObject.SetActive(false);
                slot.transform.FindChild("Value").GetComponent<UILabel>().text = NumberExternsions.ToNumberString(this.data.Heart);
                slot.transform.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Heart");
            }
            
            if(this.data.Coin > 0)
            {
                var slot = NGUITools.AddChild(questGrid.gameObject, this.questRewardSlot);
                slot.name = "Coin";
                slot.transform.FindChild("Grade").gameObject.SetActive(false);
                slot.transform.FindChild("Value").GetComponent<UILabel>().text = NumberExternsions.ToNumberString(this.data.Coin);
                slot.transform.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Coin");
            }
            
            if(this.data.Crystal > 0)
            {
                var slot = NGUITools.AddChild(questGrid.gameObject, this.questRewardSlot);
                slot.name = "Crystal";
                slot.transform.FindChild("Grade").gameObject.SetActive(false);
                slot.transform.FindChild("Value").GetComponent<UILabel>().text = NumberExternsions.ToNumberString(this.data.Crystal);
                slot.transform.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Crystal");
            }
            
            if(this.data.Fame > 0)
            {
                var slot = NGUITools.AddChild(questGrid.gameObject, this.questRewardSlot);
                slot.name = "Fame";
                slot.transform.FindChild("Grade").gameObject.SetActive(false);
                slot.transform.FindChild("Value").GetComponent<UILabel>().text = NumberExternsions.ToNumberString(this.data.Fame);
                slot.transform.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Fame");
            }
            
            // Item lists may be null and are then skipped. Each entry becomes one slot via
            // setReward, which runs the texture lambda at once, so each lambda reads its own
            // reward.
            if(this.data.ArtifactReward != null)
            {
                foreach(var reward in this.data.ArtifactReward)
                {
                    setReward("FieldDeco", reward.Count, () => ResourceHelper.GetFieldDecoIconTextureById(reward.ItemRef));
                }
            }
            
            if(this.data.TicketReward != null)
            {
                foreach(var reward in this.data.TicketReward)
                {
                    // Ticket slots share the name "Stuff" with stuff rewards.
                    setReward("Stuff", reward.Count, () => ResourceHelper.GetTicketIconTextureById(reward.ItemRef));
                }
            }
            
            if(this.data.FurnitureReward != null)
            {
                foreach(var reward in this.data.FurnitureReward)
                {
                    setReward("Furniture", reward.Count, () => ResourceHelper.GetFurnitureIconTextureById(reward.ItemRef));
                }
            }
            
            if(this.data.StuffReward != null)
            {
                foreach(var reward in this.data.StuffReward)
                {
                    setReward("Stuff", reward.Count, () => ResourceHelper.GetStuffIconTextureById(reward.ItemRef));
                }
            }
            
            if(this.data.EquipmentReward != null)
            {
                foreach(var reward in this.data.EquipmentReward)
                {
                    setReward("Equip", reward.Count,
                              () => ResourceHelper.GetEquipmentIconTextureById(reward.ItemRef),
                              BlueprintStorage.Instance.Tables.Equipment[reward.ItemRef].Grade);
                }
            }
            
            this.SetNpcResource(view, this.data.OpenNpcID);
            
            var quest = BlueprintStorage.Instance.Tables.QuestGuide[this.data.refId];
            // If the guide lookup gives null, the title label keeps its previous text. A null
            // localized name becomes empty, and line breaks become spaces, so a multi-line name is
            // joined into one title.
            if (quest != null)
            {
                this.transform.FindChild("Child/Text1").GetComponent<UILabel>().text = StringUtil.GetUIString("Quest_Rewards") + " : " + (quest.L10N().Name ?? string.Empty).Replace("\n", " ");
            }
        }
        
        // Lays out the newly added slots; the early closes above return before reaching this.
        questGrid.GetComponent<UIGrid>().Reposition();
    }
    
    /// <summary>
    /// Adds one reward slot under the same grid that OnUpdateView cleared, then sets its name,
    /// count and grade sprite; non-equipment rewards keep the default Undefined grade.
    /// </summary>
    void setReward(string name,short count,Core.Func<Texture> getTexture,QuavaRix.Blueprint.EquipmentGrade grade = QuavaRix.Blueprint.EquipmentGrade.Undefined)
    {
        Transform rewardView = this.transform.FindChild("Child/Reward/Grid");
        var slot = NGUITools.AddChild(rewardView.gameObject, this.questRewardSlot);
        slot.name = name;
        slot.transform.FindChild("Value").GetComponent<UILabel>().text = NumberExternsions.ToNumberString(count);
        var texture = getTexture();
        // A null texture leaves the prefab's existing icon in place.
        if(texture != null)
        {
            slot.transform.FindChild("Icon").GetComponent<UITexture>().mainTexture = texture;
        }
        GUIUtil.SetEquipmentGrade(slot.transform.FindChild("Grade").GetComponent<UISprite>(), grade);
    }

    public void OnClose()
    {
        // Does nothing unless the popup is expanded, so neither the UI change nor closeHandler
        // happens in that case.
        if (!this.IsExpanded())
            return;
		
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
        if (this.closeHandler != null)
        {
            this.closeHandler();
        }
    }

    public void SetNpcResource(Transform view, int speakerRefID)
    {
        string speaker = string.Empty;
        
        // An id of 0 skips the NPC table lookup, which leaves speaker empty.
        if (speakerRefID != 0)
        {
            QuavaRix.Blueprint.Npc npcData = BlueprintStorage.Instance.Tables.Npc[speakerRefID];
            speaker = npcData.Name;
        }
        UITexture texture = view.FindChild("Face").GetComponent<UITexture>();
        texture.mainTexture = ResourceHelper.GetNpcIconTexture(speaker);
    }

    /// <summary>
    /// Back navigation goes through OnClose, so it obeys the same expanded check.
    /// </summary>
    void OnNavigateBack()
    {
        this.OnClose();
    }
}
