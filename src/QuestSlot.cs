/*
 * Drives one icon in the quest list, which can stand for an ordinary quest, the current time order
 * or the dweller-order entry; each kind is set up by its own Update*View method. The setups fill
 * the icon and background and choose which status badges (New, Complete, Action, Expired, Time,
 * Dot) are active. They also wire the icon's click to the expansion delegate and its drags to the
 * list's scroll view. For a time order, Update polls every frame to show the remaining-time badge,
 * and it re-runs the time-order setup once the order expires. The OnClick methods act on the
 * stored quest, or on QuestManager's current time order, by opening dialogs or widgets or by
 * navigating to NPCs.
 */
using System;
using UnityEngine;

public class QuestSlot : MonoBehaviour
{
    /// <summary>
    /// Stored by UpdateView for OnClickSlot; the other setups leave it unchanged.
    /// </summary>
    QuestData questData;
    /// <summary>
    /// Set true only by UpdateTimeOrderView; Update polls the time order only while it is true.
    /// </summary>
    bool isTimeOrder = false;
	
    public void UpdateView(UIScrollView scrollView, QuestData data, EventDelegate onToggleExpansion)
    {
        // Only the dweller-order entry turns the Dot badge on, so quest slots clear it.
        this.transform.FindChild("Dot").gameObject.SetActive(false);
        
        questData = data;
        isTimeOrder = false;
		var npc = BlueprintStorage.Instance.Tables.Npc[data.OpenNpcID];
		// An unknown NPC leaves the icon, material and background as they were.
		if (npc != null)
		{
			UITexture texture = this.transform.FindChild("Icon").GetComponent<UITexture>();
			texture.mainTexture = ResourceHelper.GetNpcIconTexture(npc.Name);

            // Locked quests get the DwellerFaceOff material and all others get DwellerFaceOn.
            if(this.questData.isLock == true)
            {
                texture.material = Resources.Load("Materials/DwellerFaceOff") as Material;
            }
            else
            {
                texture.material = Resources.Load("Materials/DwellerFaceOn") as Material;
            }

            if(texture.gameObject.activeSelf == false)
            {
                this.transform.FindChild("FX").gameObject.SetActive(false);
                this.transform.FindChild("Icon").gameObject.SetActive(true);
                this.transform.FindChild("BG").gameObject.SetActive(true);
            }

            this.transform.FindChild("Icon").gameObject.SetActive(true);
            this.transform.FindChild("BG").gameObject.SetActive(true);

            // Main quests use a different background sprite from other quests.
            if(data is MainQuestData)
            {
                this.transform.FindChild("BG").GetComponent<UISprite>().spriteName = "ActionIcon_NBg1QuestBg0";
            }
            else
            {
                this.transform.FindChild("BG").GetComponent<UISprite>().spriteName = "ActionIcon_NBg1QuestBg";
            }
		}

        // At most one of New, Complete and Action shows, checked in priority order: a quest that
        // is both openable and marked isAction shows only New.
        if (questData.IsOpenable())
        {
            this.transform.FindChild("Complete").gameObject.SetActive(false);
            this.transform.FindChild("Action").gameObject.SetActive(false);
            this.transform.FindChild("New").gameObject.SetActive(true);
        }
        else if (questData.IsClosable())
        {
            this.transform.FindChild("Complete").gameObject.SetActive(true);
            this.transform.FindChild("Action").gameObject.SetActive(false);
            this.transform.FindChild("New").gameObject.SetActive(false);
        }
        else if (questData.isAction)
        {
            this.transform.FindChild("Complete").gameObject.SetActive(false);
            this.transform.FindChild("Action").gameObject.SetActive(true);
            this.transform.FindChild("New").gameObject.SetActive(false);
        }
        else
        {
            this.transform.FindChild("Complete").gameObject.SetActive(false);
            this.transform.FindChild("Action").gameObject.SetActive(false);
            this.transform.FindChild("New").gameObject.SetActive(false);
        }
        
        this.transform.FindChild("Expired").gameObject.SetActive(false);
        
        this.transform.FindChild("Time").gameObject.SetActive(false);
        
        this.transform.FindChild("FX").gameObject.SetActive(false);
        
        // Points the delegate's first parameter at this slot's gameObject, so the expansion
        // handler receives this slot. This overwrites the instance passed in, so the delegate
        // needs at least one parameter and each slot needs its own delegate instance.
        onToggleExpansion.parameters[0] = new EventDelegate.Parameter()
        {
            obj = this,
            field = "gameObject",
        };
        
        // EventDelegate.Set replaces any earlier click handlers, so re-running setup on a reused
        // slot does not stack them.
        EventDelegate.Set(this.transform.FindChild("Icon").GetComponent<UIEventTrigger>().onClick, onToggleExpansion);
        
        // 드래그 스크롤 처리.
		this.transform.FindChild("Icon").GetComponent<UIDragScrollView>().scrollView = scrollView;
    }
	
	public void UpdateTimeOrderView(UIScrollView scrollView, EventDelegate onToggleExpansion)
	{
        isTimeOrder = true;
        // Reads the single current time order from QuestManager; its table entry supplies the NPC.
        var timeorder = ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder;
        var data = BlueprintStorage.Instance.Tables.TimeOrder[timeorder.TimeOrderRef];
        var npc = BlueprintStorage.Instance.Tables.Npc[data.NpcID];
        if (npc != null)
        {
            UITexture texture = this.transform.FindChild("Icon").GetComponent<UITexture>();
            texture.mainTexture = ResourceHelper.GetNpcIconTexture(npc.Name);
            // No lock check applies here; the face always uses the DwellerFaceOn material.
            texture.material = Resources.Load("Materials/DwellerFaceOn") as Material;

            if(texture.gameObject.activeSelf == false)
            {
                this.transform.FindChild("FX").gameObject.SetActive(false);
                this.transform.FindChild("Icon").gameObject.SetActive(true);
                this.transform.FindChild("BG").gameObject.SetActive(true);
            }

            this.transform.FindChild("Icon").gameObject.SetActive(true);
            this.transform.FindChild("BG").gameObject.SetActive(true);

            this.transform.FindChild("BG").GetComponent<UISprite>().spriteName = "ActionIcon_NBg1QuestBg01";
        }

        // Complete shows while the order is unexpired and accepted and no box is open yet, which
        // is the case where OnClickTimeOrder opens the reward popup.
        this.transform.FindChild("Complete").gameObject.SetActive(timeorder.ExpireAt > ManagerBase<NetworkManager>.Instance.Now 
                                                                    && timeorder.TimeOrderState == QuavaRix.TimeOrderState.Accepted
                                                                    && !timeorder.BoxList.Exists(a => a.BoxState == QuavaRix.TimeOrderBoxState.Opened));
        // Action depends on QuestManager's supply check and can show together with Complete.
        this.transform.FindChild("Action").gameObject.SetActive(timeorder.ExpireAt > ManagerBase<NetworkManager>.Instance.Now 
                                                                && timeorder.TimeOrderState == QuavaRix.TimeOrderState.Accepted 
                                                                && ManagerBase<QuestManager>.Instance.CanTimeOrderSupply(timeorder));
        this.transform.FindChild("New").gameObject.SetActive(timeorder.TimeOrderState == QuavaRix.TimeOrderState.Added);
        this.transform.FindChild("FX").gameObject.SetActive(false);
        
        // Only an expiry strictly before Now counts as expired; at exactly Now, none of Expired,
        // Complete or Action shows.
        this.transform.FindChild("Expired").gameObject.SetActive(timeorder.ExpireAt < ManagerBase<NetworkManager>.Instance.Now);
        // Expiry overrides the badges set above.
        if(timeorder.ExpireAt < ManagerBase<NetworkManager>.Instance.Now)
        {
            this.transform.FindChild("Complete").gameObject.SetActive(false);
            this.transform.FindChild("Action").gameObject.SetActive(false);
            this.transform.FindChild("New").gameObject.SetActive(false);
        }
        this.transform.FindChild("Time").gameObject.SetActive(false);
        
        // Update passes null for both arguments to refresh only the badges, which keeps the click
        // handler and scroll view from the first setup.
        if (onToggleExpansion != null)
        {
            onToggleExpansion.parameters[0] = new EventDelegate.Parameter()
            {
                obj = this,
                field = "gameObject",
            };
            
            EventDelegate.Set(this.transform.FindChild("Icon").GetComponent<UIEventTrigger>().onClick, onToggleExpansion);
        }
        
        // 드래그 스크롤 처리.
        if (scrollView != null) {
            this.transform.FindChild("Icon").GetComponent<UIDragScrollView>().scrollView = scrollView;
        }
	}
	
	/// <summary>
	/// Sets up the dweller-order entry with a fixed icon and all status badges off; clicks still go
	/// to the expansion delegate.
	/// </summary>
	public void UpdateSpecialtyView(UIScrollView scrollView, EventDelegate onToggleExpansion)
	{
        // Clearing the flag stops Update from treating a reused slot as a time order.
        isTimeOrder = false;
		this.transform.FindChild("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetNpcIconTexture("DwellerOrder");
        this.transform.FindChild("BG").GetComponent<UISprite>().spriteName = "ActionIcon_NBg1QuestBg0";
        
        this.transform.FindChild("Complete").gameObject.SetActive(false);
        this.transform.FindChild("Action").gameObject.SetActive(false);
        this.transform.FindChild("New").gameObject.SetActive(false);
        this.transform.FindChild("FX").gameObject.SetActive(false);
        this.transform.FindChild("Expired").gameObject.SetActive(false);
        this.transform.FindChild("Time").gameObject.SetActive(false);
        
        // The same per-instance parameter rule as in UpdateView applies here.
        onToggleExpansion.parameters[0] = new EventDelegate.Parameter()
        {
            obj = this,
            field = "gameObject",
        };
        
        EventDelegate.Set(this.transform.FindChild("Icon").GetComponent<UIEventTrigger>().onClick, onToggleExpansion);
        
        // 드래그 스크롤 처리.
        this.transform.FindChild("Icon").GetComponent<UIDragScrollView>().scrollView = scrollView;
        
        this.transform.FindChild("Dot").gameObject.SetActive(ManagerBase<UIManager>.Instance.IsNewOrderReward() || ManagerBase<UIManager>.Instance.IsNewDwellerOrderSign());
	}

	void Update() {
        // Runs every frame, but does work only for a time-order slot.
        if(isTimeOrder == true)
        {
            var timeorder = ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder;
            // An order that is not Accepted hides the countdown and returns before the expiry
            // check. Otherwise the badge shows only near a mark: 9 to 11 minutes left shows
            // TimeOrder_Time10, 54 to 66 minutes shows TimeOrder_Time1, and 174 to 186 minutes
            // shows TimeOrder_Time3. The windows do not overlap.
            if(timeorder.TimeOrderState != QuavaRix.TimeOrderState.Accepted)
            {
                this.transform.FindChild("Time").gameObject.SetActive(false);
                return;
            }
            else if(timeorder.ExpireAt < ManagerBase<NetworkManager>.Instance.Now.AddMinutes(10+1) &&
                    timeorder.ExpireAt > ManagerBase<NetworkManager>.Instance.Now.AddMinutes(10-1) )
			{
                this.transform.FindChild("Time").gameObject.SetActive(true);
                this.transform.FindChild("Time/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("TimeOrder_Time10");
			}
            else if(timeorder.ExpireAt < ManagerBase<NetworkManager>.Instance.Now.AddHours(1+0.1) &&
                    timeorder.ExpireAt > ManagerBase<NetworkManager>.Instance.Now.AddHours(1-0.1) )
			{
                this.transform.FindChild("Time").gameObject.SetActive(true);
                this.transform.FindChild("Time/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("TimeOrder_Time1");
			}
            else if(timeorder.ExpireAt < ManagerBase<NetworkManager>.Instance.Now.AddHours(3+0.1) &&
                    timeorder.ExpireAt > ManagerBase<NetworkManager>.Instance.Now.AddHours(3-0.1) )
			{

                this.transform.FindChild("Time").gameObject.SetActive(true);
                this.transform.FindChild("Time/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("TimeOrder_Time3");
			}
			else
			{
                // Outside every window, for example with 30 minutes or two hours left, the badge
                // hides.
                this.transform.FindChild("Time").gameObject.SetActive(false);
			}

            // Checking that Expired is still hidden makes the refresh run once at expiry rather
            // than every frame, because UpdateTimeOrderView turns Expired on.
            if( timeorder.ExpireAt < ManagerBase<NetworkManager>.Instance.Now &&
                this.transform.FindChild("Expired").gameObject.activeSelf == false)
            {
                this.UpdateTimeOrderView(null, null);
            }
        }
	}

    public void OnClickSlot()
    {
        if (questData.isLock)
            return;
        
        ManagerBase<UIManager>.Instance.DeselectObject();
        // The Action badge is hidden on any click on an unlocked quest, whichever branch follows.
        this.transform.FindChild("Action").gameObject.SetActive(false);
        
        if (questData.IsOpenable())
        {
            // Phone quests open a dialog in place. The player switches to answering the phone, the
            // UI enters the dialog state for the quest's NPC, and the dialog widget gets the quest
            // and the talk line for that NPC's talk state.
            if (questData.IsPhone())
            {
                PlayerHelper.GetPlayer().ChangeState(new CharacterStatePhoneAnswer(questData.refId));
                ManagerBase<UIManager>.Instance.ChangeState(new UIStateDialog(null, PlayerHelper.GetPlayer().identity, questData.OpenNpcID));
                
                var widget = ManagerBase<WidgetManager>.Instance.GetWidget<DialogWidget>("Dialog Widget");
                widget.SetEmptyView();
                widget.SetQuestData(questData);
                widget.SetText(questData.GetTalkString(questData.GetTalkState(questData.OpenNpcID)));
            }
            else
            {
                var npc = ManagerBase<NPCManager>.Instance.GetNPC(questData.OpenNpcID);
                // An active NPC in the scene is focused by the camera and selected. Otherwise, if
                // the avatar is indoors, only the warp arrow is shown and the method returns
                // without switching to basic state; outdoors, the NPC shortcut runs with the NPC
                // id as text.
                if( npc != null && npc.gameObject.activeSelf == true)
                {
                    GameManager.Scene.CameraController.SetLookAtTarget(npc.transform);

                    ManagerBase<UIManager>.Instance.TryToUpdateSingleTargetSelection(npc.gameObject);
                }
                else if(ManagerBase<DataManager>.Instance.GetMyAvatar().Position.IsOutdoor() == false)
                {
                    ShortCutHelper.ShowArrowAtWarp();
                    return;
                }
                else
                {
                    ShortCutHelper.DoShortCut(QuavaRix.Blueprint.QuestShortCutType.NPC, questData.OpenNpcID.ToString(), false);
                }
                ManagerBase<UIManager>.Instance.ChangeToBasicState();
            }
        }
        else if(questData.IsClosable())
        {
            ManagerBase<QuestManager>.Instance.CloseQuest(questData);
        }
        else
        {
            // Quests that can be neither opened nor closed show their info instead.
            ManagerBase<UIManager>.Instance.ShowQuestInfo(questData);
        }
    }
	
	public void OnClickSpecialtySlot()
	{
        ManagerBase<UIManager>.Instance.ChangeToGUIView<DwellerOrderWidget>("Dweller Order Widget", GUIViewOption.Default, null);
	}
	
	public void OnClickTimeOrder()
	{
		var timeorder = ManagerBase<QuestManager>.Instance.TimeOrderData.TimeOrder;
		var data = BlueprintStorage.Instance.Tables.TimeOrder[timeorder.TimeOrderRef];
		
        // An expired order returns the UI to basic state and shows a message with an Okay button;
        // SendTimeOrderAdd is called only for a Yes result.
        if (timeorder.ExpireAt < ManagerBase<NetworkManager>.Instance.Now)
        {
            // 시간오더 기간 만료.
            // 백그라운드 끔.
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
            
            // 메시지 창 출력.
            MessageWidget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Message Widget") as MessageWidget;
            widget.SetCallback((a) => {
                a.ShowBackscreen();
                a.SetMessageViewOnUpdateView(StringUtil.GetUIString("TimeOrder_Expired_Message"));
                a.SetButtonTypeOnUpdateView(MessageWidget.ButtonType.Okay);
            }, (a) => {
                if(a == MessageWidget.Result.Yes)
                {
                    NetworkHelper.SendTimeOrderAdd();
                }
            });
            
            return;
        }
		
		if(timeorder.TimeOrderState == QuavaRix.TimeOrderState.Added)
		{
            ManagerBase<UIManager>.Instance.SelectTimeOrderNpc(data.NpcID);
		}
		else if(timeorder.TimeOrderState == QuavaRix.TimeOrderState.Accepted)
		{
			// With no box opened yet, the reward popup opens in time-order mode, and
			// timeOrderBoxNo is not set because that branch of the popup does not read it. Its
			// closeHandler sends the close request for the order captured at click time.
			// UpdateView is called last so the popup sees the fields set before it.
			if( timeorder.BoxList.Exists(a => a.BoxState == QuavaRix.TimeOrderBoxState.Opened) == false)
			{
                ManagerBase<UIManager>.Instance.ChangeToGUIView("Quest Reward Widget", GUIViewOption.Default, (obj) =>
                                  {
                    QuestRewardWidget widget = obj as QuestRewardWidget;
                    widget.isTimeOrder = true;
					
                    widget.closeHandler = () => {
                        NetworkHelper.SendTimeOrderClose(timeorder.TimeOrderRef);
                    };
                    widget.UpdateView();
                });
			}
			else
			{
                // Once a box has been opened, clicks go to the supply widget instead.
                ManagerBase<UIManager>.Instance.ChangeToGUIView("TimeOrder Supply Widget", GUIViewOption.Default, null);
			}
		}
		else
		{
            // States other than Added and Accepted just return the UI to basic state.
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}
}
