/*
 * Keeps the client's copy of the player's quests: one main quest, one side quest, a list of event
 * quests and one time order. It builds them from records passed in, and drives the widgets, NPC
 * quest cues and network requests around them. SetQuestData and the Fill methods turn records into
 * data objects. Update runs each frame once the town is set up and the UI is idle. It rechecks
 * item-supply progress against barn and silo storage, then asks for an event quest sync or a new
 * time order, each on its own cycle. Player actions become NetworkHelper requests, and the On...
 * methods close or remove local data and refresh cues and the quest widget.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using QuavaRix;
using QuavaRix.Blueprint;
using Core;

public class QuestManager : ManagerBase<QuestManager>, IUpdatable
{

    /// <summary>
    /// Set to true whenever shown quest data or cues change; nothing in this class sets it back to
    /// false.
    /// </summary>
    public bool isUpdated = true;

    /// <summary>
    /// Latest storage change time already checked, so item-supply progress is only rechecked after
    /// barn or silo contents change again.
    /// </summary>
    public DateTime lastStuffChanged = new DateTime();


    public List<EventQuestData> EventQuestDataList { get; set; }    //서버와 중복

    public MainQuestData MainQuestData { get; set; }    //서버와 중복
    public TimeOrderData TimeOrderData { get; set; }

    public SideQuestData SideQuestData { get; set; }    //서버와 중복

    public DateTime lastUpdateTime { get; set; }
    public DateTime lastEventQuestTime { get; set; }  //최근 이벤트 퀘스트 조회 시각
    public DateTime lastTimeOrderTime { get; set; }   //최근 일일 퀘스트 조회 시각

    /// <summary>
    /// 이벤트퀘스트 검사 주기
    /// </summary>
    public TimeSpan eventQuestCheckCycle { get; set; }
    public TimeSpan updateCycle { get; set; }
    public TimeSpan updateShortCycle { get; set; }

    
    /// <summary>
    /// Any of the four arguments may be null and is then skipped. Event quests are added to what
    /// EventQuestDataList already holds, so ClearQuests must run first to replace them.
    /// </summary>
    public void SetQuestData(QuavaRix.MainQuest mainQuest, QuavaRix.SideQuest sideQuest, QuavaRix.TimeOrder timeOrder, List<QuavaRix.EventQuest> eventQuestList)
    {
        if (mainQuest != null)
        {
            // The action index is the first unmet condition, or 4 when all three are met: Cond1
            // true, Cond2 false gives 2; all true gives 4.
            int cond = 0;
            if (mainQuest.Cond1)
            {
                if (mainQuest.Cond2)
                {
                    if (mainQuest.Cond3)
                    {
                        cond = 4;
                    }
                    else
                    {
                        cond = 3;
                    }
                }
                else
                {
                    cond = 2;
                }
            }
            else
            {
                cond = 1;
            }
            QuestManager.Instance.FillMainQuestData(mainQuest.MainQuestRef, mainQuest.State, cond, mainQuest.Value1, mainQuest.Value2, mainQuest.Value3);
        }
        if (sideQuest != null)
        {
            // Side quests have one condition: met gives action 2, unmet gives 1.
            QuestManager.Instance.FillSideQuestData(sideQuest.SideQuestRef, sideQuest.State, sideQuest.Cond1 ? 2 : 1, sideQuest.Value1);
        }
        if (eventQuestList != null)
        {
            for (int i = 0; i < eventQuestList.Count; i++)
            {
                QuavaRix.EventQuest quest = eventQuestList[i];
                // Same scheme with two conditions, giving 1 to 3.
                int cond = 0;
                if (quest.Cond1)
                {
                    if (quest.Cond2)
                    {
                        cond = 3;
                    }
                    else
                    {
                        cond = 2;
                    }
                }
                else
                {
                    cond = 1;
                }
                // FillEventQuestData inserts at the front, so the list ends up in reverse order of
                // eventQuestList.
                QuestManager.Instance.FillEventQuestData(quest.EventQuestRef, quest.State, quest.NpcOrder, cond, quest.Value1, quest.Value2);
            }
        }
        if (timeOrder != null)
        {
            QuestManager.Instance.FillTimeOrderData(timeOrder);
        }
    }

    /// <summary>
    /// Needs Awake to have created the list; the other three slots become empty.
    /// </summary>
    public void ClearQuests()
    {
        this.EventQuestDataList.Clear();
        this.MainQuestData = null;
        this.SideQuestData = null;
        this.TimeOrderData = null;
    }

    
    public override void Awake()
    {
        base.Awake();
        // Created here so every later list access can assume it is non-null.
        EventQuestDataList = new List<EventQuestData>();
    }
    
    
    public override void Start()
    {
        base.Start();
        // The blueprint constant is read as minutes, so BlueprintStorage must be loaded before
        // Start runs.
        eventQuestCheckCycle = TimeSpan.FromMinutes(BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.EventQuestOccurCheckCycle));
        // Both cycles are two seconds, so the normal and short delays are currently the same.
        updateCycle = TimeSpan.FromSeconds(2);      //2 초 주기로 변경
        updateShortCycle = TimeSpan.FromSeconds(2); //2 초 주기로 변경
    }

    public void Update()
    {
        if (GameManager.IsTownConfigured() == false)
            return;

        // Only Normal and Idle go on to the checks. Other states postpone the event quest sync by
        // pushing lastUpdateTime forward.
        switch (UIManager.Instance.GetCurrentState())
        {
            case UIState.Normal:
            case UIState.Idle:
                break;
            case UIState.Cinematic:
            case UIState.GUIView:
            case UIState.Dialog:
                // Because SyncEventQuest waits until lastUpdateTime + updateCycle has passed, a
                // dialog at time T delays the next sync to after T + 4 seconds.
                lastUpdateTime = NetworkManager.Instance.Now + updateCycle;
                return;
            default:
                // Only moves lastUpdateTime forward, never back, so a later deadline already set
                // is kept.
                if (lastUpdateTime < NetworkManager.Instance.Now + updateShortCycle)
                    lastUpdateTime = NetworkManager.Instance.Now + updateShortCycle;
                return;
        }

        UpdateQuestCondition();

        SyncEventQuest();
        SyncTimeOrder();
    }

    void UpdateQuestCondition()
    {
        // Uses whichever of the barn and silo storages changed last as the single change time.
        var changedAt = DataHelper.GetStorage(StuffType.Barn).ChangedAt;
        if (changedAt < DataHelper.GetStorage(StuffType.Silo).ChangedAt)
            changedAt = DataHelper.GetStorage(StuffType.Silo).ChangedAt;

        if (lastStuffChanged < changedAt)
         {
            lastStuffChanged = changedAt;

            // This local shadows the field; the field is only set when a check reports a change.
            var isUpdated = false;
            isUpdated |= CheckStuff(this.MainQuestData);
            isUpdated |= CheckStuff(this.SideQuestData);
            // Every event quest is checked, including locked ones.
            foreach (EventQuestData data in this.EventQuestDataList)
            {
                isUpdated |= CheckStuff(data);
            }

            // An accepted, unexpired time order that can be supplied counts as a change on every
            // storage change, even if it already could be supplied before.
            if (this.TimeOrderData != null && this.TimeOrderData.TimeOrder.TimeOrderState == TimeOrderState.Accepted && this.TimeOrderData.TimeOrder.ExpireAt > NetworkManager.Instance.Now
                && CanTimeOrderSupply(this.TimeOrderData.TimeOrder))
            {
                isUpdated = true;
            }

            if (isUpdated)
            {
                this.isUpdated = true;
                // The widget is refreshed only while active; otherwise the isUpdated flag is what
                // carries the change.
                QuestWidget widget = WidgetManager.Instance.GetWidget<QuestWidget>("Quest Widget");
                if (widget != null && WidgetManager.Instance.IsWidgetActive("Quest Widget"))
                    widget.RefreshView();
            }
         }
    }

    /// <summary>
    /// Flips isAction when the held count crosses the needed count for an item-supply action, and
    /// returns true only when it flipped. Example: need 5, hold 5, isAction false gives true;
    /// dropping to 3 flips it back.
    /// </summary>
    bool CheckStuff(QuestData data)
    {
        // A missing quest slot counts as no change.
        if (data == null) return false;

        var bold = false;
        
        if (data.IsItemSupply(data.currentActionId))
        {
            string reward;
            int stuffId;
            int needCount;
            int personal = 0;
            data.GetActionData(data.currentActionId, out reward, out stuffId, out needCount, out personal);
            var haveCount = DataManager.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(stuffId);
            // The silo is only consulted when the barn holds none of the item.
            if (haveCount == 0) /// 시드 창고에서도 찾아본다
            {
                haveCount = DataManager.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(stuffId);
            }

            if ((!data.isAction && haveCount >= needCount) || (data.isAction && haveCount < needCount))
            {
                data.isAction = !data.isAction;

                bold = true;
            }
        }

        return bold;
    }

    /// <summary>
    /// True as soon as any open box can be filled from storage. An empty box list, or all boxes
    /// closed, gives false.
    /// </summary>
    public bool CanTimeOrderSupply(QuavaRix.TimeOrder timeOrder)
    {
        foreach (var box in timeOrder.BoxList)
        {
            if (box.BoxState == TimeOrderBoxState.Closed)
                continue;

            var stuffRecord = BlueprintStorage.Instance.Tables.Stuff[box.ItemRef];
            // Barn-type items are counted in StuffStorage and all other types in SeedStorage.
            var have = stuffRecord.Type == QuavaRix.Blueprint.StuffType.Barn ? DataManager.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(box.ItemRef) : DataManager.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(box.ItemRef);
            if (box.ItemCount <= have)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Requests a new time order only in the player's own town and once the avatar reaches the
    /// permit level.
    /// </summary>
    void SyncTimeOrder()
    {
        if (DataManager.Instance.IsInMyTown() == false)
            return;

        if (BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.TimeOrder) > DataManager.Instance.GetMyAvatar().Level)
            return;

        // Requests a new order when none is held, or when the held one is closed and past its
        // expiry.
        if (this.TimeOrderData == null ||
            (this.TimeOrderData.TimeOrder.TimeOrderState == TimeOrderState.Closed && this.TimeOrderData.TimeOrder.ExpireAt < NetworkManager.Instance.Now))
        {
            // The default lastTimeOrderTime lets the first request go out at once; after that at
            // most one request per minute.
            if (lastTimeOrderTime < NetworkManager.Instance.Now.AddMinutes(-1)) //1분에 한번만 일퀘추가 시도한다 
            {
                NetworkHelper.SendTimeOrderAdd();
                lastTimeOrderTime = NetworkManager.Instance.Now;
            }
            return;
        }
    }

    /// <summary>
    /// Runs at most once per updateCycle, measured from lastUpdateTime.
    /// </summary>
    void SyncEventQuest()
    {
        // While lastUpdateTime holds its default value the block is skipped. In this class it
        // first gets a value when Update sees a state other than Normal or Idle.
        if (default(DateTime) != lastUpdateTime && lastUpdateTime + updateCycle < NetworkManager.Instance.Now)
        {
            if (DataManager.Instance.IsInMyTown() == false){
                lastUpdateTime = NetworkManager.Instance.Now + updateCycle;
                return;
            }

            // Idle reaches here from Update, so it is held off by the short cycle rather than
            // syncing.
            if (UIManager.Instance.GetCurrentState() != UIState.Normal) {
                lastUpdateTime = NetworkManager.Instance.Now + updateShortCycle;
                return;
            }

            // The actual server sync is rarer: only when eventQuestCheckCycle has passed since the
            // last one, or none was sent yet.
            if (default(DateTime) == lastEventQuestTime || lastEventQuestTime + eventQuestCheckCycle < NetworkManager.Instance.Now)
            {
                NetworkHelper.SendEventQuestSync();
                lastEventQuestTime = NetworkManager.Instance.Now;
            }
            // Restarts the updateCycle wait even when no sync was sent.
            lastUpdateTime = NetworkManager.Instance.Now;
        }
    }

    public override void UnloadGame()
    {
        base.UnloadGame();
        ClearQuests();
    }

    /// <summary>
    /// Replaces MainQuestData with a fresh object. If the blueprint record is missing, it logs,
    /// returns null and keeps the previous main quest.
    /// </summary>
    public MainQuestData FillMainQuestData(int refId, MainQuestState state, int action = 1, int value1 = 0, int value2 = 0, int value3 = 0)
    {
        var questref = BlueprintStorage.Instance.Tables.MainQuest[refId];
        if (questref == null)
        {
            UnityEngine.Debug.LogError("QuestRef is null: " + refId);
            return null;
        }

        MainQuestData data = new MainQuestData();
        data.refId = refId;
        data.state = state;
        data.QuestRef = questref;
        data.SetCurrentAction(action, value1, value2, value3);

        this.MainQuestData = data;

        // An opened quest whose current action already has enough successes starts with isAction
        // set. Example: need 3, successes 3 gives true.
        if (data.state == MainQuestState.Opened)
        {
            int needCount = 0;
            string reward;
            int stuffId;
            int personal = 0;
            data.GetActionData(data.currentActionId, out reward, out stuffId, out needCount, out personal);

            var successCount = data.GetActionSuccessCount(data.currentActionId);
            if (needCount <= successCount)
                data.isAction = true;
        }

        // Runs after MainQuestData is replaced so the NPC setup matches the new quest.
        MainQuestNpcSetting();

        return data;
    }

    /// <summary>
    /// Same as the main quest fill, without the NPC setup.
    /// </summary>
    public SideQuestData FillSideQuestData(int refId, SideQuestState state, int action = 1, int value1 = 0)
    {
        var questref = BlueprintStorage.Instance.Tables.SideQuest[refId];
        if (questref == null)
        {
            UnityEngine.Debug.LogError("QuestRef is null: " + refId);
            return null;
        }

        SideQuestData data = new SideQuestData();
        data.refId = refId;
        data.state = state;
        data.QuestRef = questref;
        data.SetCurrentAction(action, value1);

        this.SideQuestData = data;

        if (data.state == SideQuestState.Opened)
        {
            int needCount = 0;
            string reward;
            int stuffId;
            int personal = 0;
            data.GetActionData(data.currentActionId, out reward, out stuffId, out needCount, out personal);

            var successCount = data.GetActionSuccessCount(data.currentActionId);
            if (needCount <= successCount)
                data.isAction = true;
        }

        return data;
    }

    /// <summary>
    /// Unlike main and side quests, the result is added to the list rather than replacing a slot.
    /// addAt records the local fill time.
    /// </summary>
    public EventQuestData FillEventQuestData(int refId, EventQuestState state, NpcOrder npcOrder, int action = 1, int value1 = 0, int value2 = 0)
    {
        var eventQuest = BlueprintStorage.Instance.Tables.EventQuest[refId];
        if (eventQuest == null)
        {
            UnityEngine.Debug.LogError("QuestRef is null: " + refId);
            return null;
        }

        EventQuestData data = new EventQuestData();
        data.refId = refId;
        data.addAt = NetworkManager.Instance.Now;
        data.state = state;
        data.npcOrder = npcOrder;
        data.QuestRef = eventQuest;
        data.SetCurrentAction(action, value1, value2);
        if (data.state == EventQuestState.Opened)
        {
            int needCount = 0;
            string reward;
            int stuffId;
            int personal = 0;

            data.GetActionData(data.currentActionId, out reward, out stuffId, out needCount, out personal);

            var successCount = data.GetActionSuccessCount(data.currentActionId);
            if (needCount <= successCount)
                data.isAction = true;
        }

        // Closed event quests are built and returned but not kept.
        if (state != EventQuestState.Closed)
            EventQuestDataList.Insert(0, data);

        return data;
    }

    /// <summary>
    /// Replaces TimeOrderData only when the order's blueprint record exists; otherwise the old
    /// order is kept.
    /// </summary>
    public void FillTimeOrderData(QuavaRix.TimeOrder timeOrder)
    {
        if (timeOrder == null)
            return;

        var orderRef = BlueprintStorage.Instance.Tables.TimeOrder[timeOrder.TimeOrderRef];
        if (orderRef == null)
        {
            UnityEngine.Debug.LogError("QuestRef is null: " + timeOrder.TimeOrderRef);
            return;
        }

        this.TimeOrderData = new TimeOrderData(timeOrder);
    }

    /// <summary>
    /// Plays the NPC setup movie named by the quest's shortcut record, if one is set, for any main
    /// quest not yet closed.
    /// </summary>
    public void MainQuestNpcSetting()
    {
        if (this.MainQuestData != null && this.MainQuestData.state != MainQuestState.Closed)
        {
            var questShortCut = BlueprintStorage.Instance.Tables.QuestShortCut[this.MainQuestData.refId];
            if (!string.IsNullOrEmpty(questShortCut.NpcSetting))
            {
                TutorialBase.PlayMovie(questShortCut.NpcSetting);
            }
        }
    }


    /// <summary>
    /// Refreshes the widget, then the cue of every quest's opening NPC, then the time order cue.
    /// </summary>
    public void UpdateQuestNotification()
    {
        isUpdated = true;
        QuestWidget widget = WidgetManager.Instance.GetWidget<QuestWidget>("Quest Widget");
        if (widget != null && WidgetManager.Instance.IsWidgetActive("Quest Widget"))
            widget.RefreshView();

        if (this.MainQuestData != null)
        {
            NPC npc = NPCManager.Instance.GetNPC(this.MainQuestData.OpenNpcID);
            UpdateQuestCue(npc);
        }

        if (this.SideQuestData != null)
        {
            NPC npc = NPCManager.Instance.GetNPC(this.SideQuestData.OpenNpcID);
            UpdateQuestCue(npc);
        }

        if (this.EventQuestDataList != null)
        {
            foreach (var data in this.EventQuestDataList)
            {
                NPC npc = NPCManager.Instance.GetNPC(data.OpenNpcID);
                UpdateQuestCue(npc);
            }
        }

        UpdateTimeOrder();
    }

    /// <summary>
    /// Refreshes only the cue of this quest's NPC; data must not be null.
    /// </summary>
    public void UpdateQuestNotification(QuestData data)
    {
        isUpdated = true;
        QuestWidget widget = WidgetManager.Instance.GetWidget<QuestWidget>("Quest Widget");
        if (widget != null && WidgetManager.Instance.IsWidgetActive("Quest Widget"))
            widget.RefreshView();

        NPC npc = NPCManager.Instance.GetNPC(data.OpenNpcID);
        UpdateQuestCue(npc);
    }

    /// <summary>
    /// Removes the cue from every NPC, which each must carry a CharacterWidgetHolder.
    /// </summary>
    public void ClearQuestNotification()
    {
        List<NPC> NPCs = NPCManager.Instance.GetNPCList();
        foreach (NPC npc in NPCs)
        {
            npc.GetComponent<CharacterWidgetHolder>().Despawn(CharacterUI3D.QuestCue);
        }
    }

    /// <summary>
    /// Searches event quests only and returns the first with that ref, or null.
    /// </summary>
    public EventQuestData FindQuestById(int refId)
    {
        return EventQuestDataList.Find((data) => data.refId == refId);
    }

    /// <summary>
    /// First openable event quest opened by that NPC, skipping except. Main and side quests are not
    /// searched.
    /// </summary>
    QuestData FindCueQuestByNpc(int npcID, QuestData except)
    {
        var quest = EventQuestDataList.Find(data => data.IsOpenable() && data.OpenNpcID == npcID && data != except);
        return quest;
    }

    /// <summary>
    /// Tries the main quest, then the side quest, then event quests in list order, and opens a
    /// dialog for the first with something to say.
    /// </summary>
    public bool TryQuestTalk(Identity identity)
    {
        if (!DataManager.Instance.IsInMyTown())
            return false;

        var npcData = identity.GetComponent<NPC>().GetNpcData();
        var npchID = npcData.npcRef.ID;
        if (TryQuestTalk(identity, MainQuestData, npchID))
            return true;

        if (TryQuestTalk(identity, SideQuestData, npchID))
            return true;

        for (int i = 0; i < EventQuestDataList.Count; i++)
        {
            var data = EventQuestDataList[i];
            // A locked event quest ends the search with false, so entries after it are not tried.
            if (data.isLock)
                return false;

            if (TryQuestTalk(identity, data, npchID))
                return true;
        }

        return false;
    }

    bool TryQuestTalk(Identity identity, QuestData data, int npcId)
    {
        if (data == null)
            return false;

        var state = data.GetTalkState(npcId);
        if (state == QuestTalkState.None)
            return false;

        // The UI switches into the dialog state before the dialog widget is filled.
        var uiData = new UIStateDialog(null, identity, DialogState.Normal);
        UIManager.Instance.ChangeState(uiData);

        var dialogWidget = WidgetManager.Instance.GetWidget<DialogWidget>("Dialog Widget");
        dialogWidget.SetEmptyView();
        dialogWidget.SetQuestData(data);
        dialogWidget.SetText(data.GetTalkString(state));

        return true;
    }

    /// <summary>
    /// Dispatches on the runtime type; any other QuestData subtype is ignored.
    /// </summary>
    public void CloseQuest(QuestData questData)
    {
        if (questData is MainQuestData)
        {
            CloseMainQuest((MainQuestData)questData);
        }
        else if (questData is SideQuestData)
        {
            CloseSideQuest((SideQuestData)questData);
        }
        else if (questData is EventQuestData)
        {
            CloseEventQuest((EventQuestData)questData);
        }
    }

    /// <summary>
    /// Returns true when the reward view was requested. The close request is sent only from the
    /// view's close handler, and the local quest data is not changed here.
    /// </summary>
    public bool CloseMainQuest(MainQuestData quest)
    {
        if (quest != null && quest.IsClosable() && !quest.isLock)
        {
            UIManager.Instance.ChangeToGUIView("Quest Reward Widget", GUIViewOption.HUD, (QuestRewardWidget a) =>
            {
                a.data = quest;
                a.closeHandler = () =>
                {
                    // The shortcut movie plays before the close request goes out.
                    var questShortCut = BlueprintStorage.Instance.Tables.QuestShortCut[quest.refId];
                    if (!string.IsNullOrEmpty(questShortCut.MovieName))
                    {
                        TutorialBase.PlayMovie(questShortCut.MovieName);
                    }

                    NetworkHelper.SendMainQuestClose(quest.refId);
                };
                a.UpdateView();
            });
            
            return true;
        }
        return false;
    }

    public bool CloseSideQuest(SideQuestData quest)
    {
        if (quest != null && quest.IsClosable() && !quest.isLock)
        {
            UIManager.Instance.ChangeToGUIView("Quest Reward Widget", GUIViewOption.HUD, (QuestRewardWidget a) =>
            {
                a.data = quest;
                a.closeHandler = () => {
                    NetworkHelper.SendSideQuestClose(quest.refId);
                };
                a.UpdateView();
            });
            return true;
        }
        return false;
    }

    public bool CloseEventQuest(EventQuestData quest)
    {
        if (quest != null && quest.IsClosable() && !quest.isLock)
        {
            UIManager.Instance.ChangeToGUIView("Quest Reward Widget", GUIViewOption.HUD, (QuestRewardWidget a) =>
            {
                a.data = quest;
                a.closeHandler = () => {
                    NetworkHelper.SendEventQuestClose(quest.refId);
                };
                a.UpdateView();
            });
            return true;
        }
        return false;
    }

    /// <summary>
    /// 이벤트 퀘스트 강제종료(타임아웃)
    /// </summary>
    /// <param name="questRef"></param>
    public void EventQuestRemove(int questRef)
    {
        EventQuestData data = FindQuestById(questRef);
        if (data == null)
            return;

        EventQuestRemove(data);
    }

    /// <summary>
    /// A quest that is already closable is left in place and nothing is sent.
    /// </summary>
    public void EventQuestRemove(EventQuestData data)
    {
        if (data.IsClosable())
            return;

        NetworkHelper.SendEventQuestRemove(data.refId);
        
        // Removed from the list before UpdateQuestNotification, so FindCueQuestByNpc no longer
        // finds it and the NPC's cue is cleared.
        EventQuestDataList.Remove(data);
        data.SetClose();

        NPC npc = NPCManager.Instance.GetNPC(data.OpenNpcID);
        if (npc != null)
            AgentManager.Instance.ChangeState(npc.identity.instanceID, "OutdoorFixed_RunAndDisappear");

        UpdateQuestNotification(data);
    }

    /// <summary>
    /// The time order icon is refreshed even when the widget is inactive. The order's blueprint
    /// record is assumed to exist.
    /// </summary>
    public void UpdateTimeOrder()
    {
        var widget = WidgetManager.Instance.GetWidget<QuestWidget>("Quest Widget");
        if (widget != null)
            widget.RefreshTimeOrderIcon();

        if (this.TimeOrderData != null)
        {
            var timeOrderRef = BlueprintStorage.Instance.Tables.TimeOrder[this.TimeOrderData.TimeOrder.TimeOrderRef];
            NPC npc = NPCManager.Instance.GetNPC(timeOrderRef.NpcID);
            UpdateQuestCue(npc);
        }
        isUpdated = true;
    }

    /// <summary>
    /// Ignored unless questRef matches the current main quest.
    /// </summary>
    public void OnMainQuestClosed(int questRef)
    {
        if (this.MainQuestData != null && this.MainQuestData.refId == questRef)
        {
            OnMainQuestClosed(this.MainQuestData);
        }

    }

    public void OnMainQuestClosed(MainQuestData data)
    {
        if (data == null)
            return;

        data.SetClose();
        UpdateQuestNotification(data);
    }

    public void OnSideQuestClosed(int questRef)
    {
        if (this.SideQuestData != null && this.SideQuestData.refId == questRef)
        {
            OnSideQuestClosed(this.SideQuestData);
        }
    }

    public void OnSideQuestClosed(SideQuestData data)
    {
        if (data == null)
            return;

        data.SetClose();
        UpdateQuestNotification(data);
    }

    /// <summary>
    /// An unknown ref yields null, which the overload ignores.
    /// </summary>
    public void OnEventQuestClosed(int eventRefId)
    {
        var quest = FindQuestById(eventRefId);
        OnEventQuestClosed(quest);
    }

    public void OnEventQuestClosed(EventQuestData data)
    {
        if (data == null)
            return;

        // Removed before the cue update for the same reason as in EventQuestRemove.
        EventQuestDataList.Remove(data);

        NPC npc = NPCManager.Instance.GetNPC(data.OpenNpcID);
        if (npc != null)
            AgentManager.Instance.ChangeState(npc.identity.instanceID, "OutdoorFixed_RunAndDisappear");

        data.SetClose();
        UpdateQuestNotification(data);
    }

    /// <summary>
    /// 퀘스트 대화
    /// </summary>
    /// <param name="npcId"></param>
    /// <param name="data"></param>
    public void NpcTalk(int npcId, QuestData data)
    {
        if (data == null)
            return;

        if (data.isLock)
            return;

        /// 일단 요청한다.
        NetworkHelper.MainQuestSendNpcTalk(npcId, data.refId);
    }

    /// <summary>
    /// Sends a supply request for the quest's current action. It asks for confirmation first when
    /// the supply would use up every held crop seed while none of that crop is planted.
    /// </summary>
    public void NpcOrderSupply(int npcId, QuestData quest)
    {
        var barn = DataManager.Instance.GetMyAvatar().StuffStorage;
        var silo = DataManager.Instance.GetMyAvatar().SeedStorage;

        if (quest == null)
            return;

        if (quest.isLock)
            return;

        int stuffId;
        int needCount;
        int personal = 0;
        string reward;
        int haveCount;
        quest.GetActionData(quest.currentActionId, out reward, out stuffId, out needCount, out personal);
        var stuffRecord = BlueprintStorage.Instance.Tables.Stuff[stuffId];
        if (stuffRecord.Type == QuavaRix.Blueprint.StuffType.Barn)
        {
            haveCount = DataManager.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(stuffId);
        }
        else
        {
            haveCount = DataManager.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(stuffId);
        }
        // Only an exact match triggers the check. Example: need 4, hold 4, crop not planted gives
        // the confirm dialog; holding 5 sends directly.
        if (haveCount == needCount)
        {
            if (BlueprintStorage.Instance.Tables.Crop.Records.ContainsKey(stuffId) && false == FarmManager.Instance.IsExistCrop(stuffId))
            {
                // 밭에 심을수 있는 씨앗이 있을때만 ON
                MaterialItem material = new MaterialItem();
                material.ItemRef = stuffId;
                WidgetManager.Instance.CropSeedConfirm(null, new List<int>() { material.ItemRef }, GOAction.New().OnAlways(() =>
                {
                    if(quest is MainQuestData)
                    {
                        NetworkHelper.SendMainQuestNpcOrderSupply(npcId, quest.refId);
                    }
                    else
                    {
                        NetworkHelper.SendEventQuestNpcOrderSupply(npcId, quest.refId);
                    }
                }));

                return;
            }
        }

        // Anything other than a main quest, side quests included, is sent as an event quest
        // supply.
        if (quest is MainQuestData)
        {
            NetworkHelper.SendMainQuestNpcOrderSupply(npcId, quest.refId);
        }
        else //이벤트퀘스트
        {
            NetworkHelper.SendEventQuestNpcOrderSupply(npcId, quest.refId);
        }
    }

    /// <summary>
    /// Sends nothing for a null, unopenable or locked quest; any type other than main or side is
    /// sent as an event quest.
    /// </summary>
    public void AcceptQuest(QuestData quest)
    {
        if (quest == null)
            return;

        if (!quest.IsOpenable())
            return;

        if (quest.isLock)
            return;

        if (quest is MainQuestData)
        {
            NetworkHelper.SendMainQuestAccept(quest.refId);
        }
        else if (quest is SideQuestData)
        {
            NetworkHelper.SendSideQuestAccept(quest.refId);
        }
        else //이벤트퀘스트
        {
            NetworkHelper.SendEventQuestAccept(quest.refId);
        }
    }

    /// <summary>
    /// A closable quest shows the reward view only when called from a dialog, queued through
    /// JobHelper; otherwise nothing happens. A quest not yet closable is marked as in action.
    /// </summary>
    public void OnMainQuestAction(MainQuestData data, bool callByDialog)
    {
        if (data == null)
            return;

        if (data.IsClosable())
        {
            if (callByDialog)
            {
                JobHelper.PushUI(false, () =>
                    UIManager.Instance.ChangeToGUIView("Quest Reward Widget", GUIViewOption.HUD, (QuestRewardWidget a) =>
                    {
                        a.data = data;
                        a.closeHandler = () =>
                        {
                            var questShortCut = BlueprintStorage.Instance.Tables.QuestShortCut[data.refId];
                            if (!string.IsNullOrEmpty(questShortCut.MovieName))
                            {
                                TutorialBase.PlayMovie(questShortCut.MovieName);
                            }

                            NetworkHelper.SendMainQuestClose(data.refId);
                        };
                        a.UpdateView();
                    })
                );
            }
        }
        else
        {
            data.isAction = true;
            if (callByDialog)
            {
                UIManager.Instance.ShowQuestInfo(data);
            }
        }
    }

    public void OnSideQuestAction(SideQuestData data, bool callByDialog)
    {
        if (data == null)
            return;


        if (data.IsClosable())
        {
            if (callByDialog)
            {
                JobHelper.PushUI(false, () =>
                    UIManager.Instance.ChangeToGUIView("Quest Reward Widget", GUIViewOption.HUD, (QuestRewardWidget a) => {
                        a.data = data;
                        a.closeHandler = () =>
                        {
                            NetworkHelper.SendSideQuestClose(data.refId);
                        };
                        a.UpdateView();
                    })
                );
            }
        }
        else
        {
            data.isAction = true;
            if (callByDialog)
            {
                UIManager.Instance.ShowQuestInfo(data);
            }
        }

    }

    /// <summary>
    /// Unlike the main and side variants, there is no dialog flag: the reward or info view is
    /// always shown.
    /// </summary>
    public void OnEventQuestAction(EventQuestData data)
    {
        if (data == null)
            return;

        if (data.IsClosable())
        {
            UIManager.Instance.ChangeToGUIView("Quest Reward Widget", GUIViewOption.HUD, (QuestRewardWidget a) => {
                a.data = data;
                a.closeHandler = () =>
                {
                    NetworkHelper.SendEventQuestClose(data.refId);
                };
                a.UpdateView();
            });
        }
        else
        {
            UIManager.Instance.ShowQuestInfo(data);
        }
    }

    public void OnEventQuestAccepted(EventQuestData data)
    {
        if (data == null)
            return;

        UIManager.Instance.ShowQuestInfo(data);
    }

    /// <summary>
    /// Finishes in a single step. In the player's own town, event NPCs are placed and all cues
    /// cleared before being rebuilt, so only NPCs with current quests keep a cue.
    /// </summary>
    public IEnumerator UpdateQuestNpcs()
    {
        if (DataManager.Instance.IsInMyTown())
        {
            isUpdated = true;
            SpawnEventQuestNpcs();
            ClearQuestNotification();
            UpdateQuestNotification();
        }
        else
        {
            ClearQuestNotification();
        }
        yield break;
    }

    void SpawnEventQuestNpcs()
    {
        foreach(EventQuestData it in EventQuestDataList)
        {
            if (it != null)
            {
                // NTAgentHelper.GetAgent is expected to return an agent for every event quest's
                // NPC.
                var npcAgentData = NTAgentHelper.GetAgent(it.OpenNpcID);
                AgentManager.Instance.ChangeState(npcAgentData.agentID, "OutdoorFixed_EventQuest");
            }
        }
    }

    /// <summary>
    /// A time order cue wins over event quest cues for the same NPC. Main and side quests are not
    /// consulted here.
    /// </summary>
    public void UpdateQuestCue(NPC npc)
    {
        if (DataManager.Instance.IsInMyTown() == false)
            return;

        if(npc == null)
            return;

        if(TimeOrderData != null && TimeOrderData.TimeOrder.TimeOrderState == TimeOrderState.Accepted && TimeOrderData.TimeOrder.ExpireAt > NetworkManager.Instance.Now)
        {
            var timeOrderRef = BlueprintStorage.Instance.Tables.TimeOrder[TimeOrderData.TimeOrder.TimeOrderRef];

            // The NPC is matched by its identity refID against the order's NpcID.
            if(timeOrderRef != null && timeOrderRef.NpcID == npc.identity.refID)
            {
                npc.GetComponent<CharacterWidgetHolder>().SpawnQuestCue(false);
                return;
            }
        }

        var data = FindCueQuestByNpc(npc.identity.refID, null);
        if (data != null && data.IsOpenable())
            npc.GetComponent<CharacterWidgetHolder>().SpawnQuestCue(false);
        else
            npc.GetComponent<CharacterWidgetHolder>().Despawn(CharacterUI3D.QuestCue);
    }

    /// <summary>
    /// Affects event quests only; an unknown ref is ignored.
    /// </summary>
    public void LockQuest(int questRefID)
    {
        var data = FindQuestById(questRefID);
        if (data != null)
        {
            data.isLock = true;
        }
    }

    public void UnlockQuest(int questRefID)
    {
        var data = FindQuestById(questRefID);
        if (data != null)
        {
            data.isLock = false;
        }
    }

    /// <summary>
    /// TimeOrderData must be set before this is called.
    /// </summary>
    public void LockTimeOrder(int timeOrderRefID)
    {
        this.TimeOrderData.isLock = true;
    }

    public void UnlockTimeOrder(int timeOrderRefID)
    {
        this.TimeOrderData.isLock = false;
    }

    /// <summary>
    /// Sends a facility action only when the open main quest's current action names this action
    /// type.
    /// </summary>
    public void SendFacilityMainQuestAction(int facilityNo, int facilityRef, MainQuestActionType actionType)
    {
        if(MainQuestData != null && MainQuestData.IsOpened() == true)
        {
            string reward;
            int stuffID;
            int targetCount;
            int personal;
            MainQuestData.GetActionData(MainQuestData.currentActionId, out reward, out stuffID, out targetCount, out personal);
            if(reward == actionType.ToString())
            {
                // A stuffID of 0 accepts any facility; otherwise it must equal facilityRef.
                if(stuffID == 0 || stuffID == facilityRef)
                {
                    NetworkHelper.SendMainQuestFacilityAction(facilityNo, MainQuestData.refId);
                }
            }
        }
    }
}
