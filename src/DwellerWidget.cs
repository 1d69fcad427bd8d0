/*
 * Drives a tabbed popup that lists the town's dwellers, the mission rewards they can claim, and
 * their action slots. Start snapshots which dwellers are running an action. SetView shows the
 * current tab's panel, sets the "new" markers from stored timestamps and rebuilds that tab's grid.
 * Tab clicks go through ChangeTab, which swaps the On/Off objects and calls SetView. Dragging a
 * waiting dweller highlights the next free action slot, and dropping it sends one run request that
 * isRequestLock holds until the next SetView. On close, the camera turns to a dweller that started
 * running while the popup was open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix.Blueprint;
using DwellerActionState = QuavaRix.DwellerActionState;

public class DwellerWidget : PopupBaseType1
{
    /// <summary>
    /// Tab values double as child object names under tabs and viewTransform, because every lookup
    /// uses index.ToString().
    /// </summary>
    public const int dwellerTab = 0;
    public const int missionTab = 1;
    public const int actionTab = 3;
    public const int ticketShopTab = 4;

    public Transform tabs;

    public UIReuseGrid dwellerGrid;

    public GameObject missionPrefab;
    public UIGrid missionGrid;

    public GameObject actionWaitPrefab;
    public GameObject actionPrefab;
    public UIGrid actionWaitGrid;
    public UIGrid actionGrid;

    public UIReuseGrid ticketShopGrid;

    /// <summary>
    /// The tab shown now; OnClickTab sets it by parsing the clicked tab object's name as an int.
    /// </summary>
    public int currentTab;

    /// <summary>
    /// Set by RunDwellerActionSlot after it sends a request, so further drops are ignored until
    /// SetView clears it on the next refresh.
    /// </summary>
    public bool isRequestLock = false;

    /// <summary>
    /// The most slot objects the action grid can hold: running, empty, unlockable and at most one
    /// locked slot together.
    /// </summary>
    private const int actionMaxCount = 6;
    private DwellerData selectedDweller;
    /// <summary>
    /// Dwellers that were running when Start ran; OnClickClose removes matching entries from it
    /// while it searches for new ones.
    /// </summary>
    private List<DwellerData> actionDwellerWhenStart;
    /// <summary>
    /// True from a drag start until a release or a drop onto a slot.
    /// </summary>
    public bool isSlotDragging;

    protected override void Start()
    {
        base.Start();

        // Start turns on the initial tab's On object itself, because ActivateTab only runs when
        // the tab changes.
        SetupViewTransform(transform.Find("Child"));

        Transform tab = tabs.Find(currentTab.ToString());
        tab.Find("On").gameObject.SetActive(true);
        tab.Find("Off").gameObject.SetActive(false);

        List<DwellerData> dwellers = DataManager.Instance.GetTown().Dwellers;
        if (dwellers != null)
        {
            // FindAll returns a new list, so later state changes do not alter this snapshot.
            actionDwellerWhenStart = dwellers.FindAll(obj => obj.ActionState == DwellerActionState.Running);
        }
    }

    protected override void OnUpdateView()
    {
        SetView(true);
    }

    protected override void OnBeginShrink()
    {
        MainHUDWidget.SetDirtyNewIcon();
    }

    private void SetView(bool forceUpdate)
    {
        // Every refresh releases the run-request lock, so another drop can send a request.
        isRequestLock = false;

        // 탭 내용 활성화 처리
        viewTransform.FindChild(dwellerTab.ToString()).gameObject.SetActive(currentTab == dwellerTab);
        viewTransform.FindChild(missionTab.ToString()).gameObject.SetActive(currentTab == missionTab);
        viewTransform.FindChild(actionTab.ToString()).gameObject.SetActive(currentTab == actionTab);

        // 새 표시 등 갱신
        DateTime newDwellerTimestamp = DataManager.Instance.GetLocal().GetTimeData(PlayerLocalData.Key.Timestamp_NewDweller);
        // A tab's marker shows when the newest dweller timestamp is at or after the time that tab
        // was last opened. For example, a dweller added at t=10 with the mission tab last opened
        // at t=5 shows the marker.
        DateTime dwellerMissionTimestamp = DataManager.Instance.GetLocal().GetTimeData(PlayerLocalData.Key.Timestamp_DwellerMission);
        DateTime dwellerActionTimestamp = DataManager.Instance.GetLocal().GetTimeData(PlayerLocalData.Key.Timestamp_DwellerAction);
        // The dweller tab's marker comes from UIManager, not from a timestamp, and sits at "New"
        // rather than under "Off".
        tabs.Find(dwellerTab.ToString() + "/New").gameObject.SetActive(UIManager.Instance.IsNewDweller());
        tabs.Find(missionTab.ToString() + "/Off/New").gameObject.SetActive(newDwellerTimestamp >= dwellerMissionTimestamp);
        tabs.Find(actionTab.ToString() + "/Off/New").gameObject.SetActive(newDwellerTimestamp >= dwellerActionTimestamp);

        // 탭 내용 갱신
        if (currentTab == dwellerTab)
        {
            ResetDwellerView();
        }
        else if (currentTab == missionTab)
        {
            // The open time is stored after the markers were computed above, so this tab's marker
            // only clears on the next SetView.
            DataManager.Instance.GetLocal().SetData(PlayerLocalData.Key.Timestamp_DwellerMission, NetworkManager.Instance.Now);
            ResetMissionView();
        }
        else if (currentTab == actionTab)
        {
            DataManager.Instance.GetLocal().SetData(PlayerLocalData.Key.Timestamp_DwellerAction, NetworkManager.Instance.Now);
            ResetActionView();
        }

        // Each refresh closes the current tab's tooltip and clears selectedDweller.
        TooltipActive(false, null, null);
    }

    /// <summary>
    /// Owned dwellers come first, then one placeholder cell for each blueprint group the town does
    /// not own. count carries on from the owned total, so cell indices stay consecutive. For
    /// example, owned groups {1,2} over 3 dwellers and records in groups 1,2,3,3 give cells 0–2 for
    /// the owned dwellers and cell 3 for the first group-3 record enumerated.
    /// </summary>
    public void ResetDwellerView()
    {
        dwellerGrid.ResetPosition();
        dwellerGrid.ClearItem();

        int count = 0;
        var town = DataManager.Instance.GetTown();
        List<int> ownedGroupIDList = new List<int>();
        List<int> ownedButHiddenGroupIDList = new List<int>();
        if (town.Dwellers != null && town.Dwellers.Count > 0)
        {
            for (count = 0; count < town.Dwellers.Count; ++count)
            {
                if (count < town.Dwellers.Count)
                {
                    dwellerGrid.AddItem(new DwellerCellData(count, town.Dwellers[count].DwellerRef, town.Dwellers[count]));

                    // Group IDs, not record IDs, decide ownership, so owning any grade of a group
                    // hides every record in that group below.
                    ownedGroupIDList.Add(town.Dwellers[count].DwellerRef.GroupID);
                }
            }
        }

        foreach (KeyValuePair<int, Dweller> record in BlueprintStorage.Instance.Tables.Dweller.Records)
        {
            if (ownedGroupIDList.Contains(record.Value.GroupID))
                continue;

            // This skips later records of a group that already got a placeholder cell, so each
            // unowned group appears once.
            if (ownedButHiddenGroupIDList.Contains(record.Value.GroupID))
                continue;

            dwellerGrid.AddItem(new DwellerCellData(count, record.Value));
            count++;

            ownedButHiddenGroupIDList.Add(record.Value.GroupID);
        }

        dwellerGrid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
        
        dwellerGrid.UpdateAll();
    }

    /// <summary>
    /// Rebuilds the mission grid: for each owned dweller it lists every blueprint record in the
    /// same group at or below that dweller's grade, highest grade first within each group. For
    /// example, owning grade 3 of a group whose records are grades 1–4 yields grades 3, 2, 1.
    /// </summary>
    private void ResetMissionView()
    {
        UIScrollView scrollView = missionGrid.transform.parent.GetComponent<UIScrollView>();

        // clear first
        List<Transform> children = new List<Transform>();
        // Children are collected first because unparenting them while enumerating the transform
        // would change the sequence being walked.
        foreach (Transform child in missionGrid.transform)
        {
            children.Add(child);
        }
        for (int i = 0; i < children.Count; ++i)
        {
            // Detaching matters because Destroy takes effect at frame end; without it, Reposition
            // would still lay out the old children.
            children[i].parent = null;
            Destroy(children[i].gameObject);
            children[i] = null;
        }

        // update grid
        List<Dweller> dwellerMission = new List<Dweller>();
        Dictionary<int, List<Dweller>> dwellerRecordsByGroupID = new Dictionary<int, List<Dweller>>();
        TownData townData = DataManager.Instance.GetTown();
        // An empty town returns after clearing, leaving an empty grid without a Reposition.
        if (townData.Dwellers == null || townData.Dwellers.Count == 0)
            return;

        // 미션 보상을 받을 수 있는 드웰러 목록 뽑기(미션은 하나라도 달성한 드웰러만 나온다!)
        foreach (var count in townData.Dwellers)
        {
            foreach (var records in BlueprintStorage.Instance.Tables.Dweller.Records)
            {
                if (count.DwellerRef.GroupID != records.Value.GroupID)
                    continue;
                // Records above the owned grade are skipped, so only grades the dweller has
                // reached appear.
                if (records.Value.Grade > count.DwellerRef.Grade)
                    continue;

                if (dwellerRecordsByGroupID.ContainsKey(records.Value.GroupID))
                {
                    dwellerRecordsByGroupID[records.Value.GroupID].Add(records.Value);
                }
                else
                {
                    dwellerRecordsByGroupID.Add(records.Value.GroupID, new List<Dweller>());
                    dwellerRecordsByGroupID[records.Value.GroupID].Add(records.Value);
                }
            }
        }

        // 각 Group의 Dweller들을 Grade 내림차순으로 갖고오기
        foreach (List<Dweller> dwellerRecords in dwellerRecordsByGroupID.Values)
        {
            // Subtracting obj1 from obj2 sorts each group by grade in descending order.
            dwellerRecords.Sort((obj1, obj2) => { return obj2.Grade - obj1.Grade; });
            dwellerMission.AddRange(dwellerRecords);
        }

        // 갖고온 Dweller들 보상 UI 표시
        int index = 0;
        foreach (Dweller dweller in dwellerMission)
        {
            GameObject obj = NGUITools.AddChild(missionGrid.gameObject, missionPrefab);
            // Zero-padded two-digit names make alphabetical order match numeric order for indices
            // 0–99.
            obj.name = index.ToString("D2");
            obj.GetComponent<DwellerMissionIconSlot>().UpdateView(scrollView, dweller);

            index++;
        }

        missionGrid.Reposition();
    }

    /// <summary>
    /// Clears both grids, then puts every owned dweller into the wait grid. It puts running
    /// dwellers into the action grid, earliest ActionTimeTick first, and fills the rest up to
    /// actionMaxCount: empty slots within capacity, then unlockable slots while interior points
    /// suffice, then one locked slot. For example, with 2 running, capacity 3, 50 points, slot 3
    /// needing 40 and slot 4 needing 80, you get 00–01 filled, 02 empty, 03 unlockable, 04 locked
    /// at 80, and no 05.
    /// </summary>
    private void ResetActionView()
    {
        // clear first
        List<Transform> children = new List<Transform>();
        foreach (Transform child in actionWaitGrid.transform)
        {
            children.Add(child);
        }
        foreach (Transform child in actionGrid.transform)
        {
            children.Add(child);
        }
        for (int i = 0; i < children.Count; ++i)
        {
            children[i].parent = null;
            Destroy(children[i].gameObject);
            children[i] = null;
        }

        // update grid
        int index = 0;
        List<int> ownedGroupIDList = new List<int>();
        UIScrollView scrollView = actionWaitGrid.transform.parent.GetComponent<UIScrollView>();
        TownData townData = DataManager.Instance.GetTown();
        if (townData.Dwellers != null && townData.Dwellers.Count > 0)
        {
            for (index = 0; index < townData.Dwellers.Count; ++index)
            {
                GameObject obj = NGUITools.AddChild(actionWaitGrid.gameObject, actionWaitPrefab);
                obj.name = index.ToString("D2");
                obj.GetComponent<DwellerActionWaitSlot>().UpdateView(scrollView, townData.Dwellers[index], townData.Dwellers[index].DwellerRef);

                ownedGroupIDList.Add(townData.Dwellers[index].DwellerRef.GroupID);
            }
        }
        actionWaitGrid.Reposition();

        // action grid 갱신
        List<DwellerData> dwellers = new List<DwellerData>();
        if (townData.Dwellers != null && townData.Dwellers.Count > 0)
        {
            foreach (var dweller in townData.Dwellers)
            {
                if (dweller.ActionState == DwellerActionState.Running)
                {
                    dwellers.Add(dweller);
                }
            }
        }
        // Running slots must occupy names 00..n-1 in order, because ShowPossibleActionSlot finds
        // the first free slot by the running count.
        dwellers.Sort((obj1, obj2) => { return obj1.ActionTimeTick.CompareTo(obj2.ActionTimeTick); });
        index = 0;
        foreach (var dweller in dwellers)
        {
            GameObject obj = NGUITools.AddChild(actionGrid.gameObject, actionPrefab);
            obj.name = index.ToString("D2");
            obj.GetComponent<DwellerActionSlot>().UpdateDwellerView(dweller);

            index++;
        }

        int interiorPoint = DataManager.Instance.GetMyHouse().InteriorPoint;
        // The loop starts after the filled slots and keeps their index sequence for names.
        for (int i = index; i < actionMaxCount; ++i)
        {
            GameObject obj = NGUITools.AddChild(actionGrid.gameObject, actionPrefab);
            obj.name = i.ToString("D2");

            if (i < townData.DwellerActionCapacity)
            {
                obj.GetComponent<DwellerActionSlot>().UpdateEmptyDwellerView();
            }
            else
            {
                int ip = GetinteriorPoint(i);
                if (interiorPoint >= ip)
                {
                    obj.GetComponent<DwellerActionSlot>().UpdateUnlockableView();
                }
                else
                {
                    obj.GetComponent<DwellerActionSlot>().UpdateLockedView(ip);
                    // Only the first locked slot is shown, so later slots are never created.
                    break;
                }
            }
        }

        actionGrid.Reposition();
    }

    /// <summary>
    /// Returns the InteriorPoint of the DwellerActionSlot record with the largest Capacity that is
    /// not above slotNo+1, since slot index i is slot number i+1. For example, capacities 3, 4, 5
    /// costing 0, 40, 80 give slotNo 3 a cost of 40. If no record qualifies, the cost is 0.
    /// </summary>
    private int GetinteriorPoint(int slotNo)
    {
        int capacity = 0;
        int ip = 0;
        foreach (var obj in BlueprintStorage.Instance.Tables.DwellerActionSlot.Records)
        {
            if (obj.Value.Capacity > slotNo + 1)
                continue;
            if (capacity < obj.Value.Capacity)
            {
                capacity = obj.Value.Capacity;
                ip = obj.Value.InteriorPoint;
            }
        }
        return ip;
    }

    public void TooltipActive(bool active, DwellerData selectedDweller, Transform target)
    {
        // Stored even when hiding, so hiding sets the selection back to null and the click
        // handlers below do nothing.
        this.selectedDweller = selectedDweller;

        // Tabs without a Tooltip child return here with nothing more to do.
        Transform tooptip = viewTransform.FindChild(currentTab.ToString() + "/Tooltip");
        if (tooptip == null)
            return;

        tooptip.gameObject.SetActive(active);
        if (active && selectedDweller != null)
        {
            // Position is offered only for a running dweller while outdoors, and stop only for a
            // running dweller.
            tooptip.FindChild("Child/Position").GetComponent<TButtonEnabler>().enableButton = selectedDweller.ActionState == DwellerActionState.Running && DataManager.Instance.IsOutdoor();
            tooptip.FindChild("Child/ActionStop").GetComponent<TButtonEnabler>().enableButton = selectedDweller.ActionState == DwellerActionState.Running;

            if (target != null)
            {
                Transform child = tooptip.Find("Child");
                child.position = target.position;
                // The tooltip is first placed at the target in world space, then nudged by (-70,
                // 100) in local units.
                child.localPosition += new Vector3(-70f, 100f, 0f);
            }
        }
    }

    public void OnClickDwellerPosition()
    {
        if (selectedDweller == null)
            return;

        // The NPC is looked up by the dweller blueprint ID; the camera moves only when that NPC
        // exists.
        NPC npc = ManagerBase<NPCManager>.Instance.GetNPC(this.selectedDweller.DwellerRef.ID);
        if(npc != null)
        {
            ManagerBase<UIManager>.Instance.ChangeToBasicState();
            GameManager.Scene.CameraController.SetLookAtTarget(npc.transform);
        }
    }

    public void OnClickActionStop()
    {
        if (selectedDweller == null)
            return;

        // The request is sent and the tooltip closes at once; nothing here waits for the reply.
        NetworkHelper.SendDwellerActionStop(selectedDweller.GroupID, selectedDweller.DwellerRef.ID);
        TooltipActive(false, null, null);
    }

    public void OnHideTooltip()
    {
        TooltipActive(false, null, null);
    }

    public void RefreshView()
    {
        SetView(true);
    }

    /// <summary>
    /// Returns to the basic UI state, then focuses the camera on the first running dweller not in
    /// the Start snapshot. With an empty or missing snapshot, the first running dweller is chosen.
    /// Otherwise Remove returns true for snapshot members and takes them out. For example, start
    /// {A} and end {A, B} removes A and picks B.
    /// </summary>
    public void OnClickClose()
    {
        ManagerBase<UIManager>.Instance.ChangeToBasicState();

        List<DwellerData> dwellers = DataManager.Instance.GetTown().Dwellers;
        if (dwellers != null)
        {
            List<DwellerData> actionDwellerWhenEnd = dwellers.FindAll(obj => obj.ActionState == DwellerActionState.Running);
            if (actionDwellerWhenEnd != null && actionDwellerWhenEnd.Count > 0)
            {
                DwellerData dweller = actionDwellerWhenEnd.Find(obj => actionDwellerWhenStart == null || actionDwellerWhenStart.Count == 0 || !actionDwellerWhenStart.Remove(obj));
                if (dweller != null)
                {
                    NPC npc = ManagerBase<NPCManager>.Instance.GetNPC(dweller.NpcRef.ID);
                    if (npc != null)
                    {
                        GameManager.Scene.CameraController.SetLookAtTarget(npc.transform);
                    }
                }
            }
        }
    }

    void OnNavigateBack()
    {
        OnClickClose();
    }

    public void OnClickTab(GameObject tab)
    {
        // The tab object's name must be an integer string, or int.Parse throws.
        ChangeTab(int.Parse(tab.name));
    }

    private void ChangeTab(int index)
    {
        // Clicking the tab already shown does nothing, not even a refresh.
        if (currentTab == index)
            return;
        DeactivateTab(currentTab);
        ActivateTab(index);
    }

    private void DeactivateTab(int tabIndex)
    {
        Transform tab = tabs.Find(tabIndex.ToString());
        tab.Find("On").gameObject.SetActive(false);
        tab.Find("Off").gameObject.SetActive(true);
    }

    private void ActivateTab(int tabIndex)
    {
        Transform tab = tabs.Find(tabIndex.ToString());
        tab.Find("On").gameObject.SetActive(true);
        tab.Find("Off").gameObject.SetActive(false);

        currentTab = tabIndex;

        SetView(false);
    }

    public void OnDragStartActionSlot()
    {
        isSlotDragging = true;
    }

    public void OnDragReleaseActionSlot()
    {
        isSlotDragging = false;
    }

    public void ShowPossibleActionSlot(GameObject slot)
    {
        TownData townData = DataManager.Instance.GetTown();
        int runningCount = 0;
        if (townData.Dwellers != null)
        {
            runningCount = townData.Dwellers.FindAll(obj => obj.ActionState == DwellerActionState.Running).Count;
        }
        // At full capacity there is no free slot to highlight.
        if (runningCount == townData.DwellerActionCapacity)
            return;

        // The next free slot's name equals the running count, because ResetActionView fills
        // running slots from 00 upward.
        Transform slotEffect = actionGrid.transform.Find(runningCount.ToString("D2"));        
        if (slotEffect == null)
            return;

        DwellerData dweller = slot.GetComponent<DwellerActionWaitSlot>().dwellerData;

        // The preview face texture is looked up by the NPC table name joined to the grade with an
        // underscore.
        slotEffect.Find("Empty/FaceTemp").GetComponent<UITexture>().mainTexture = ResourceHelper.GetNpcIconTexture(BlueprintStorage.Instance.Tables.Npc[dweller.DwellerRef.ID].Name + "_" + dweller.DwellerRef.Grade);

        slotEffect.GetComponent<DwellerActionSlot>().OnDragIn();
    }

    public void HidePossibleActionSlot()
    {
        TownData townData = DataManager.Instance.GetTown();
        int runningCount = 0;
        if (townData.Dwellers != null)
        {
            runningCount = townData.Dwellers.FindAll(obj => obj.ActionState == DwellerActionState.Running).Count;
        }
        // This repeats ShowPossibleActionSlot's slot choice, so it resets the same slot, provided
        // the running count has not changed.
        if (runningCount == townData.DwellerActionCapacity)
            return;

        Transform slotEffect = actionGrid.transform.Find(runningCount.ToString("D2"));
        if (slotEffect == null)
            return;

        slotEffect.Find("Empty/FaceTemp").GetComponent<UITexture>().mainTexture = null;

        slotEffect.GetComponent<DwellerActionSlot>().OnResetScaleEffect();
    }

    public void RunDwellerActionSlot(GameObject slot)
    {
        // The drag flag is cleared even when the request is skipped below.
        isSlotDragging = false;

        DwellerData dweller = slot.GetComponent<DwellerActionWaitSlot>().dwellerData;
        if (dweller == null)
            return;

        // While a request is pending, further drops are dropped until SetView clears the lock.
        if (isRequestLock)
            return;

        NetworkHelper.SendDwellerActionRun(dweller.GroupID, dweller.DwellerRef.ID);
        isRequestLock = true;
    }
}
