/*
 * Shows a slide-up popup that lists placeable props in seven tabs and fills them into a reusable
 * scrolling grid. On each view update it reads the saved tab, deco category and artifact type from
 * the UI manager, hides tabs the avatar's level has not unlocked, rebuilds propDataList from the
 * prop manager and blueprint tables, and then fills the grid from that list. Every tab or category
 * change repeats that pair of steps, UpdateDataSource then FetchDataToGrids, because the grid is
 * filled only from the list the first step just built. The three selections are written back to
 * the UI manager when expanding begins and when shrinking ends, and the scroll offset when
 * shrinking ends, so the next opening can restore them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PropSelectWidget : PopupBaseSlideV
{
    /// <summary>
    /// Reusable grid of prop cells. Its parent carries the UIPanel and UIReuseScrollView that
    /// FetchDataToGrids and OnEndShrink reach through transform.parent, so the grid must stay a
    /// direct child of that panel.
    /// </summary>
    public UIReuseGrid uiGrid;
    /// <summary>
    /// Shown only on the Deco tab. Its tooltip is the category dropdown, and OnNavigateBack closes
    /// that dropdown before it closes the popup.
    /// </summary>
    public GameObject categoryView;
    public GameObject categoryTooltip;
    public Transform categoryGrid;
    /// <summary>
    /// Shown only on the ArtifactShop tab. Its tooltip and grid mirror the category controls but
    /// drive currentArtifactType instead of currentCategory.
    /// </summary>
    public GameObject artifactTypeView;
    public GameObject artifactTypeTooltip;
    public Transform artifactTypeGrid;

    /// <summary>
    /// Tab numbers double as the names of the tab objects under Child/Tabs. ChangeTab parses the
    /// name, UpdateTab finds a tab by name, and SetTabView uses both the name and the child
    /// position. The children must therefore be named and ordered 0 to 6.
    /// </summary>
    public const int TabDeco = 0;
    public const int TabFarmTree = 1;
    public const int TabRanch = 2;
    public const int TabFactory = 3;
    public const int TabBuilding = 4;
    public const int TabFacility = 5;
    public const int TabArtifactShop = 6;

    /// <summary>
    /// Selected tab. It picks the branch in UpdateDataSource, the sort direction and which category
    /// view is shown.
    /// </summary>
    private int currentTabIndex;

    /// <summary>
    /// Rebuilt from scratch by every UpdateDataSource call. After sorting, each entry's position
    /// becomes the index of its grid cell.
    /// </summary>
    private List<PropInfoData> propDataList = new List<PropInfoData>();

    /// <summary>
    /// Filter values shared by currentCategory (Deco tab) and currentArtifactType (ArtifactShop
    /// tab). The buttons in categoryGrid and artifactTypeGrid are named with these numbers and
    /// parsed with int.Parse.
    /// </summary>
    private const int CategoryAll = 0;
    private const int CategorySpecialty = 1;
    private const int CategoryFloor = 2;
    private const int CategoryProp = 3;
    private const int CategoryFence = 4;
    private const int CategoryDeco = 5;
    private const int CategoryPlant = 6;
    private const int CategoryBuilding = 7;
    private const int CategoryBlock = 8;
    private const int CategoryNamePlate = 9;
    /// <summary>
    /// Deco-tab filter. It is kept when the user switches tabs, so returning to Deco shows the same
    /// category again.
    /// </summary>
    private int currentCategory;

    /// <summary>
    /// ArtifactShop-tab filter, chosen from the same Category numbers as currentCategory.
    /// </summary>
    private int currentArtifactType;

    private PropSelectSlot selectedSlot;

    /// <summary>
    /// Sets up the slide animation: curves and timings for expand and shrink, a travel distance of
    /// 380, and the starting position taken from the expand curve at time 0.
    /// </summary>
    protected override void OnSetupViewTransform()
    {
        // Resources.Load returns null for a missing asset, so the cast gives null and reading
        // .curve throws. Both curve assets must exist under Resources/AnimCurves.
        expandCurve = (Resources.Load("AnimCurves/MenuExpandSlideV", typeof(TAnimationCurve)) as TAnimationCurve).curve;
        shrinkCurve = (Resources.Load("AnimCurves/MenuShrinkSlideV", typeof(TAnimationCurve)) as TAnimationCurve).curve;
        expandDuration = 0.6f;
        shrinkDuration = 0.3f;
        heightRange = 380f;

        // Starts the view offset by the curve's first value. If expandCurve(0) is 0, y is
        // 380*(0-1) = -380, one full height below its open place. If the value is 1, y is 0.
        viewTransform.localPosition = new Vector3(0, heightRange * (expandCurve.Evaluate(0.0f) - 1f), 0);
    }

    protected override void Awake()
    {
        // Stretches the scroll panel to the full width reported by WidgetManager and keeps its
        // current height. This runs before base.Awake.
        uiGrid.m_ReuseScrollView.panel.SetRect(0, 0, ManagerBase<WidgetManager>.Instance.GetWidth(), uiGrid.m_ReuseScrollView.panel.height);

        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        // "Child" is the part that slides. SetTabView and FindSlot also look up their objects
        // under this path.
        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnUpdateView()
    {
        // Pulls the last saved selections so the popup reopens on the same tab, category and
        // artifact type.
        currentTabIndex = ManagerBase<UIManager>.Instance.GetTabIndex(UITabs.Props);
        currentCategory = ManagerBase<UIManager>.Instance.GetTabIndex(UITabs.FieldProps);
        currentArtifactType = ManagerBase<UIManager>.Instance.GetTabIndex(UITabs.ArtifactShop);

        // UpdateTab runs first so the tab bar is laid out again before SetTabView inside
        // FetchDataToGrids marks the current tab.
        UpdateTab();
        UpdateDataSource();
        FetchDataToGrids();
    }

    private void UpdateTab()
    {
        // Each tab unlocks once the avatar level reaches the permit level from the blueprint
        // table. With a permit level of 10, for example, a level 9 avatar gets false and a level
        // 10 avatar gets true.
        int avatarLevel = ManagerBase<DataManager>.Instance.GetMyAvatar().Level;
        bool isUnlockTabFacility = avatarLevel >= BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.FacilityTab);
        bool isUnlockTabSpBuilding = avatarLevel >= BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.SpecialBuildingTab);
        bool isUnlockEditMode = avatarLevel >= BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.FieldPropTab);

        viewTransform.Find("Tabs/" + TabFacility.ToString()).gameObject.SetActive(isUnlockTabFacility);
        viewTransform.Find("Tabs/" + TabBuilding.ToString()).gameObject.SetActive(isUnlockTabSpBuilding);
        // The ArtifactShop tab is gated by the FieldPropTab permit.
        viewTransform.Find("Tabs/" + TabArtifactShop.ToString()).gameObject.SetActive(isUnlockEditMode);
        // Lays the tab grid out again after tabs were shown or hidden.
        viewTransform.Find("Tabs").GetComponent<UIGrid>().Reposition();
    }

    protected override void OnBeginExpand()
    {
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-HudMenu-SlideUp", 0.3f);
        // Stores the current selections in the UI manager as the slide-up begins.
        ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, currentTabIndex);
        ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.FieldProps, currentCategory);
        ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.ArtifactShop, currentArtifactType);
    }

    protected override void OnBeginShrink()
    {
        base.OnBeginShrink();
        // On the FarmTree tab, tree data is refreshed as the popup closes. MainHUDWidget is marked
        // dirty on every close.
        if (currentTabIndex == TabFarmTree)
        {
            ManagerBase<DataManager>.Instance.GetPropManage().RefreshTreeData();
        }
        MainHUDWidget.SetDirtyView();

        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-HudMenu-SlideDown", 0.5f);
    }

    public void OnClickClose()
    {
        // While a tutorial is running, the close button does nothing.
        if (ManagerBase<UIManager>.Instance.HasTutorial()) return;
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    private void OnNavigateBack()
    {
        // Back first dismisses an open category or artifact-type dropdown. Only a back press with
        // no dropdown open closes the popup.
        if (categoryTooltip.activeSelf || artifactTypeTooltip.activeSelf)
        {
            OnClickTooltipEmpty();
            return;
        }
        OnClickClose();
    }


    /// <summary>
    /// Switches tab and rebuilds the list and grid. It runs the full rebuild even when the tab does
    /// not change.
    /// </summary>
    public void ChangeTabIndex(int tab)
    {
        // This checks the tab being left, because currentTabIndex is overwritten just below.
        // Leaving FarmTree refreshes tree data the same way closing does.
        if (currentTabIndex == TabFarmTree)
        {
            ManagerBase<DataManager>.Instance.GetPropManage().RefreshTreeData();
        }
        MainHUDWidget.SetDirtyView();

        currentTabIndex = tab;
        // Resets the saved scroll offset, so FetchDataToGrids opens the new tab at its start
        // rather than at the old tab's position.
        ManagerBase<UIManager>.Instance.SetPanelOffset(new Vector2(0, 0));

        UpdateDataSource();
        FetchDataToGrids();
    }

    public void ChangeTab(GameObject tab)
    {
        // Hides the touch-arrow guide when the user picks a tab, unless tutorial mode keeps it.
        if (!ManagerBase<UIManager>.Instance.IsTutorialMode() && ManagerBase<WidgetManager>.Instance.IsWidgetActive("Touch Arrow Surface Widget"))
        {
            ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Surface Widget");
        }

        // The tab's object name is its tab number. A name that is not a number makes int.Parse
        // throw FormatException.
        int tabIndex = int.Parse(tab.name);
        ChangeTabIndex(tabIndex);
    }

    protected override void OnEndShrink()
    {
        // Saves the selections and scroll position as the popup finishes closing. FetchDataToGrids
        // restores them next time.
        ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Props, currentTabIndex);
        ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.FieldProps, currentCategory);
        ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.ArtifactShop, currentArtifactType);

        Vector2 panelOffset = uiGrid.transform.parent.GetComponent<UIPanel>().clipOffset;
        // A negative x offset is stored as 0, so (-12, 40) is saved as (0, 40). The y offset is
        // kept as is.
        if (panelOffset.x < 0.0f) panelOffset.x = 0.0f;
        ManagerBase<UIManager>.Instance.SetPanelOffset(panelOffset);
    }

    /// <summary>
    /// Builds propDataList for the current tab and filter. Each tab reads its own identifier types
    /// from the prop manager and may narrow them with blueprint-table fields or the avatar's unused
    /// counts. The list is sorted at the end.
    /// </summary>
    private void UpdateDataSource()
    {
        propDataList.Clear();
        PropManageData propManage = ManagerBase<DataManager>.Instance.GetPropManage();
        if (currentTabIndex == TabFarmTree)
        {
            // Avatars at level 5 or below see only trees whose table LevLimit is 5 or less; farms
            // are not filtered. At level 3 a tree with LevLimit 8 is left out, and from level 6 on
            // every tree is listed.
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level <= 5)
            {
                propDataList.AddRange(propManage.GetPropDataList(IdentifierType.Farm));
                // Looks up each tree's blueprint row by refId. The Select(a => a) passes items
                // through unchanged.
                propDataList.AddRange(propManage.GetPropDataList(IdentifierType.Tree).Where(a => BlueprintStorage.Instance.Tables.Tree[a.refId].LevLimit <= 5).Select(a => a));
            }
            else
            {
                propDataList.AddRange(propManage.GetPropDataList(IdentifierType.Farm));
                propDataList.AddRange(propManage.GetPropDataList(IdentifierType.Tree));
            }
        }
        else if (currentTabIndex == TabRanch)
        {
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level <= 5)
            {
                // Ranch rows are limited by LevLimit1 and livestock rows by LevLimit, both at 5,
                // for the same low-level case.
                propDataList.AddRange(propManage.GetPropDataList(IdentifierType.Ranch).Where(a => BlueprintStorage.Instance.Tables.Ranch[a.refId].LevLimit1 <= 5).Select(a => a));
                propDataList.AddRange(propManage.GetPropDataList(IdentifierType.Livestock).Where(a => BlueprintStorage.Instance.Tables.Livestock[a.refId].LevLimit <= 5).Select(a => a));
            }
            else
            {
                propDataList.AddRange(propManage.GetPropDataList(IdentifierType.Ranch));
                propDataList.AddRange(propManage.GetPropDataList(IdentifierType.Livestock));
            }
        }
        else if (currentTabIndex == TabFactory)
        {
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level <= 5)
            {
                // Factory rows use LevLimit1 for the same low-level limit.
                propDataList.AddRange(propManage.GetPropDataList(IdentifierType.Factory).Where(a => BlueprintStorage.Instance.Tables.Factory[a.refId].LevLimit1 <= 5).Select(a => a));
            }
            else
            {
                propDataList.AddRange(propManage.GetPropDataList(IdentifierType.Factory));
            }
        }
        else if (currentTabIndex == TabBuilding)
        {
            // Shops whose blueprint row has Dummy set are left out. Aquarium and laboratory
            // entries are added without any filter.
            List<PropInfoData> shops = propManage.GetPropDataList(IdentifierType.Shop);
            for (int i = 0; i < shops.Count; ++i)
            {
                QuavaRix.Blueprint.Shop shopTable = BlueprintStorage.Instance.Tables.Shop[shops[i].refId];
				if(shopTable.Dummy == false) {
					propDataList.Add(shops[i]);
				}
            }
			propDataList.AddRange(propManage.GetPropDataList(IdentifierType.Aquarium));
			propDataList.AddRange(propManage.GetPropDataList(IdentifierType.Laboratory));
        }
        else if (currentTabIndex == TabFacility)
        {
            propDataList.AddRange(propManage.GetPropDataList(IdentifierType.Facility));
        }
        else if (currentTabIndex == TabArtifactShop)
        {
            // In the artifact shop only artifacts with the Shop flag are listed. Unlike the Deco
            // tab, items are listed whether or not the avatar owns any.
            if(currentArtifactType == CategoryAll) 
            {
                List<PropInfoData> artifacts = propManage.GetPropDataList(IdentifierType.FieldDeco);
                for (int i = 0; i < artifacts.Count; i++)
                {
                    QuavaRix.Blueprint.Artifact artifact = BlueprintStorage.Instance.Tables.Artifact[artifacts[i].refId];
                    if (artifact.Shop == false) continue;
                    propDataList.Add(artifacts[i]);
                }
            }
            else 
            {
                List<PropInfoData> artifacts = propManage.GetPropDataList(IdentifierType.FieldDeco);
                for (int i = 0; i < artifacts.Count; i++)
                {
                    QuavaRix.Blueprint.Artifact artifact = BlueprintStorage.Instance.Tables.Artifact[artifacts[i].refId];
                    if (artifact.Shop == false) continue;
                    // FloorTile and Waterway both fall under the Floor filter. Every other filter
                    // matches exactly one ArtifactType.
                    if ((artifact.Type == QuavaRix.Blueprint.ArtifactType.FloorTile || artifact.Type == QuavaRix.Blueprint.ArtifactType.Waterway) && currentArtifactType == CategoryFloor )
                    {
                        propDataList.Add(artifacts[i]);
                    }
                    else if (artifact.Type == QuavaRix.Blueprint.ArtifactType.Prop && currentArtifactType == CategoryProp)
                    {
                        propDataList.Add(artifacts[i]);
                    }
                    else if (artifact.Type == QuavaRix.Blueprint.ArtifactType.Fence && currentArtifactType == CategoryFence)
                    {
                        propDataList.Add(artifacts[i]);
                    }
                    else if (artifact.Type == QuavaRix.Blueprint.ArtifactType.Deco && currentArtifactType == CategoryDeco)
                    {
                        propDataList.Add(artifacts[i]);
                    }
                    else if (artifact.Type == QuavaRix.Blueprint.ArtifactType.Plant && currentArtifactType == CategoryPlant)
                    {
                        propDataList.Add(artifacts[i]);
                    }
                    else if (artifact.Type == QuavaRix.Blueprint.ArtifactType.Building && currentArtifactType == CategoryBuilding)
                    {
                        propDataList.Add(artifacts[i]);
                    }
                    else if (artifact.Type == QuavaRix.Blueprint.ArtifactType.NamePlate && currentArtifactType == CategoryNamePlate)
                    {
                        propDataList.Add(artifacts[i]);
                    }
                }
            }
        }
        else if (currentTabIndex == TabDeco)
        {
            // The Deco tab lists only what the avatar owns but has not placed: items with an
            // unused count above zero. For example, an artifact owned twice and placed twice has a
            // count of 0 and is skipped.
            if (currentCategory == CategoryAll)
            {
                // With All, specialty makers come first, then artifacts. The sort below then
                // reorders the combined list by sortKey.
                List<PropInfoData> specialties = propManage.GetPropDataList(IdentifierType.SpecialtyMaker);
                for (int i = 0; i < specialties.Count; ++i)
                {
                    int count = ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedSpecialtyMakerCount(specialties[i].refId);
                    if (count <= 0)
                        continue;
                    propDataList.Add(specialties[i]);
                }

                List<PropInfoData> artifacts = propManage.GetPropDataList(IdentifierType.FieldDeco);
                for (int i = 0; i < artifacts.Count; ++i)
                {
                    int count = ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(artifacts[i].refId);
                    if (count <= 0)
                        continue;
                    propDataList.Add(artifacts[i]);
                }
            }
            else if (currentCategory == CategorySpecialty)
            {
                List<PropInfoData> specialties = propManage.GetPropDataList(IdentifierType.SpecialtyMaker);
                for (int i = 0; i < specialties.Count; ++i)
                {
                    int count = ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedSpecialtyMakerCount(specialties[i].refId);
                    if (count <= 0)
                        continue;
                    propDataList.Add(specialties[i]);
                }
            }
            else
            {
                // Any filter other than All or Specialty lists unused artifacts of the matching
                // type. The blueprint row is read only after the count check passes.
                List<PropInfoData> artifacts = propManage.GetPropDataList(IdentifierType.FieldDeco);
                for (int i = 0; i < artifacts.Count; ++i)
                {
                    int count = ManagerBase<DataManager>.Instance.GetMyAvatar().GetUnusedArtifactItemCount(artifacts[i].refId);
                    if (count <= 0)
                        continue;
                    // Indexing the Artifact table by refId assumes every FieldDeco entry has a row
                    // there.
                    var artifact = BlueprintStorage.Instance.Tables.Artifact[artifacts[i].refId];
                    if ((artifact.Type == QuavaRix.Blueprint.ArtifactType.FloorTile || artifact.Type == QuavaRix.Blueprint.ArtifactType.Waterway) && currentCategory == CategoryFloor)
                    {
                        propDataList.Add(artifacts[i]);
                    }
                    else if (artifact.Type == QuavaRix.Blueprint.ArtifactType.Prop && currentCategory == CategoryProp)
                    {
                        propDataList.Add(artifacts[i]);
                    }
                    else if (artifact.Type == QuavaRix.Blueprint.ArtifactType.Fence && currentCategory == CategoryFence)
                    {
                        propDataList.Add(artifacts[i]);
                    }
                    else if (artifact.Type == QuavaRix.Blueprint.ArtifactType.Deco && currentCategory == CategoryDeco)
                    {
                        propDataList.Add(artifacts[i]);
                    }
                    else if (artifact.Type == QuavaRix.Blueprint.ArtifactType.Plant && currentCategory == CategoryPlant)
                    {
                        propDataList.Add(artifacts[i]);
                    }
                    else if (artifact.Type == QuavaRix.Blueprint.ArtifactType.Building && currentCategory == CategoryBuilding)
                    {
                        propDataList.Add(artifacts[i]);
                    }
                    else if (artifact.Type == QuavaRix.Blueprint.ArtifactType.NamePlate && currentCategory == CategoryNamePlate)
                    {
                        propDataList.Add(artifacts[i]);
                    }
                }
            }
        }

        // Deco sorts by sortKey from high to low and every other tab from low to high. Keys 3, 7,
        // 5 become 7, 5, 3 on Deco and 3, 5, 7 elsewhere. List.Sort is not stable, so entries with
        // equal keys have no fixed order.
        if (currentTabIndex == TabDeco)
            propDataList.Sort((obj1, obj2) => obj2.sortKey - obj1.sortKey);
        else
            propDataList.Sort((obj1, obj2) => obj1.sortKey - obj2.sortKey);
    }

    /// <summary>
    /// Fills the grid from propDataList and restores the saved scroll position. It also records
    /// view timestamps for some tabs and shows the category controls that fit the tab.
    /// </summary>
    private void FetchDataToGrids()
    {
        // Updates tab highlights and new-item badges before the grid is filled.
        SetTabView();

        uiGrid.ResetPosition();
        // Empties the grid before the cells of the current list are added.
        uiGrid.ClearItem(false);
        // Cell indices are shorts taken from each entry's place in the sorted list.
        for (short i = 0; i < propDataList.Count; ++i)
        {
            uiGrid.AddItem(new PropCellData(i, propDataList[i]), false);
        }

        // Restores the saved scroll position by moving the panel by the negated offset and setting
        // the clip offset to the same value. An offset of (120, 0) puts the panel at (-120, 0)
        // with clip offset (120, 0). DisableSpring keeps the scroll view from springing away from
        // that spot.
        Vector2 clipOffset = ManagerBase<UIManager>.Instance.GetPanelOffset();
        uiGrid.transform.parent.GetComponent<UIPanel>().transform.localPosition = new Vector2(-clipOffset.x, -clipOffset.y);
        uiGrid.transform.parent.GetComponent<UIPanel>().clipOffset = clipOffset;
        uiGrid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();

        // Places the grid's x at minus half of (panel width minus half a cell width). A 1280-wide
        // panel with 200-wide cells gives (1280 - 100) / 2 = 590, so the grid sits at x = -590.
        float cellx = (uiGrid.transform.parent.GetComponent<UIPanel>().width - (uiGrid.m_cellWidth/2))/2;
        uiGrid.transform.localPosition = new Vector2(-cellx, uiGrid.transform.localPosition.y);

        // Updates every grid cell after the position and offset are set.
        uiGrid.UpdateAll();

        // Viewing the FarmTree or Deco tab stores the network time under that tab's local
        // timestamp key. The Deco tab also sends TOWN_FIELDPROP_CHANGED.
        if (currentTabIndex == TabFarmTree)
        {
            ManagerBase<DataManager>.Instance.GetLocal().SetData(PlayerLocalData.Key.Timestamp_Tree, ManagerBase<NetworkManager>.Instance.Now);
        }
        else if (currentTabIndex == TabDeco)
        {
            ManagerBase<DataManager>.Instance.GetLocal().SetData(PlayerLocalData.Key.Timestamp_FieldDeco, ManagerBase<NetworkManager>.Instance.Now);
            ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.TOWN_FIELDPROP_CHANGED);
        }

        // Only one of the two filter views can be shown, and on the other tabs neither is shown.
        categoryView.SetActive(currentTabIndex == TabDeco);
        artifactTypeView.SetActive(currentTabIndex == TabArtifactShop);
        UpdateCategorySelect();
    }

    /// <summary>
    /// Marks the tab whose name equals currentTabIndex as on, and updates each tab's new-item
    /// badge. The badge count is chosen by child position, not by name. Hidden tabs still count
    /// toward childCount, so positions keep matching the tab numbers while some tabs are locked.
    /// The Deco and ArtifactShop tabs get 0, so their badges stay hidden.
    /// </summary>
    private void SetTabView()
    {
        Transform tabs = transform.Find("Child/Tabs");
        for (int i = 0; i < tabs.childCount; ++i)
        {
            Transform tab = tabs.GetChild(i);
            bool onOff = (tab.name == currentTabIndex.ToString());
            tab.Find("On").gameObject.SetActive(onOff);
            tab.Find("Off").gameObject.SetActive(!onOff);

            int newCount = 0;
            PropManageData data = ManagerBase<DataManager>.Instance.GetPropManage();
            if(i == TabFarmTree)
            {
                // The FarmTree badge adds the new farm count and the new tree count.
                newCount = data.GetNewCount(IdentifierType.Farm) + data.GetNewCount(IdentifierType.Tree);
            }
            else if(i == TabRanch)
            {
                newCount = data.GetNewCount(IdentifierType.Ranch) + data.GetNewCount(IdentifierType.Livestock);
            }
            else if(i == TabFactory)
            {
                newCount = data.GetNewCount(IdentifierType.Factory);
            }
            else if(i == TabBuilding)
            {
				// The Building badge counts new aquariums and laboratories but not shops.
				newCount = data.GetNewCount(IdentifierType.Aquarium) + data.GetNewCount(IdentifierType.Laboratory);
            }
            else if(i == TabFacility)
            {
                newCount = data.GetNewCount(IdentifierType.Facility);
            }
            tab.Find("New/Icon").GetComponent<UILabel>().text = newCount.ToString();
            // A badge is shown only when its count is above zero.
            tab.FindChild("New").gameObject.SetActive(newCount > 0);
        }
    }

    /// <summary>
    /// Returns the first object under Child/Views/Slots whose PropSelectSlot has the given refId.
    /// Children without that component are skipped, and null is returned when nothing matches.
    /// </summary>
    public GameObject FindSlot(int refId)
    {
        Transform parent = transform.FindChild("Child/Views/Slots");
        for (int i = 0; i < parent.childCount; ++i)
        {
            GameObject slotGo = parent.GetChild(i).gameObject;
            PropSelectSlot selectSlot = slotGo.GetComponent<PropSelectSlot>();
            if (selectSlot != null && selectSlot.GetRefId() == refId)
            {
                return slotGo;
            }
        }
        return null;
    }

    /// <summary>
    /// Opens the dropdown for the current tab and colours each button by whether its parsed number
    /// is the current selection. Button 0 (All) uses a different sprite from the others. Tabs other
    /// than Deco and ArtifactShop open nothing.
    /// </summary>
    public void OnClickCategorySelect()
    {
        if (currentTabIndex == TabDeco)
        {
            categoryTooltip.SetActive(true);
            for (int i = 0; i < categoryGrid.childCount; ++i)
            {
                var child = categoryGrid.GetChild(i);
                int category = int.Parse(child.name);
                if(category == currentCategory)
                {
                    child.FindChild("BG").GetComponent<UISprite>().spriteName = (category == 0) ? "BtBgH69Red" : "BtBgH60Red";
                }
                else
                {
                    child.FindChild("BG").GetComponent<UISprite>().spriteName = (category == 0) ? "BtBgH69Green" : "BtBgH60Green";
                }
            }
        }
        else if(currentTabIndex == TabArtifactShop)
        {
            artifactTypeTooltip.SetActive(true);
            for (int i = 0; i < artifactTypeGrid.childCount; ++i)
            {
                var child = artifactTypeGrid.GetChild(i);
                int category = int.Parse(child.name);
                if(category == currentArtifactType)
                {
                    child.FindChild("BG").GetComponent<UISprite>().spriteName = (category == 0) ? "BtBgH69Red" : "BtBgH60Red";
                }
                else
                {
                    child.FindChild("BG").GetComponent<UISprite>().spriteName = (category == 0) ? "BtBgH69Green" : "BtBgH60Green";
                }
            }
        }
    }

    /// <summary>
    /// Applies the picked filter on the Deco or ArtifactShop tab. Picking the current value returns
    /// at once and leaves the dropdown open. Any other value rebuilds the list, updates the button
    /// colours and the label, and then closes the dropdown.
    /// </summary>
    public void OnClickPropCategory(GameObject categorySlot)
    {
        if(currentTabIndex == TabDeco)
        {
            int category = int.Parse(categorySlot.name);
            if (currentCategory == category)
                return;

            currentCategory = category;
            ResetCategoryView();
            UpdateCategorySelect();

            categoryTooltip.SetActive(false);
        }
        else if(currentTabIndex == TabArtifactShop)
        {
            int category = int.Parse(categorySlot.name);
            if (currentArtifactType == category)
                return;

            currentArtifactType = category;
            ResetCategoryView();
            UpdateCategorySelect();

            artifactTypeTooltip.SetActive(false);
        }
    }

    /// <summary>
    /// Closes both dropdowns, whichever one is open.
    /// </summary>
    public void OnClickTooltipEmpty()
    {
        categoryTooltip.SetActive(false);
        artifactTypeTooltip.SetActive(false);
    }

    /// <summary>
    /// Resets the saved scroll offset to zero, rebuilds the list and grid for the new filter, and
    /// then recolours the dropdown buttons. Every button, including All, gets the same-size sprite.
    /// </summary>
    private void ResetCategoryView()
    {
        ManagerBase<UIManager>.Instance.SetPanelOffset(new Vector2(0, 0));

        UpdateDataSource();
        FetchDataToGrids();

        if(currentTabIndex == TabDeco)
        {
            for (int i = 0; i < categoryGrid.childCount; ++i)
            {
                var child = categoryGrid.GetChild(i);
                if (int.Parse(child.name) == currentCategory)
                {
                    child.FindChild("BG").GetComponent<UISprite>().spriteName = "BtBgH60Red";
                }
                else
                {
                    child.FindChild("BG").GetComponent<UISprite>().spriteName = "BtBgH60Green";
                }
            }
        }
        else if(currentTabIndex == TabArtifactShop)
        {
            for (int i = 0; i < artifactTypeGrid.childCount; ++i)
            {
                var child = artifactTypeGrid.GetChild(i);
                if (int.Parse(child.name) == currentArtifactType)
                {
                    child.FindChild("BG").GetComponent<UISprite>().spriteName = "BtBgH60Red";
                }
                else
                {
                    child.FindChild("BG").GetComponent<UISprite>().spriteName = "BtBgH60Green";
                }
            }
        }
    }

    /// <summary>
    /// Updates the label of the filter button for the current tab. All shows only the "All" text;
    /// any other value hides that text and shows an icon and caption from ConvertCategoryIcon and
    /// ConvertCategoryText.
    /// </summary>
    private void UpdateCategorySelect()
    {
        if (currentTabIndex == TabDeco)
        {
            if (currentCategory == CategoryAll)
            {
                categoryView.transform.Find("Selected/Text").gameObject.SetActive(true);
                categoryView.transform.Find("Selected/Text").GetComponent<UILabel>().text = StringUtil.GetUIString("Prop_Category_All");
                categoryView.transform.Find("Selected/Icon").gameObject.SetActive(false);
                categoryView.transform.Find("Selected/Text1").gameObject.SetActive(false);
            }
            else
            {
                categoryView.transform.Find("Selected/Text").gameObject.SetActive(false);
                categoryView.transform.Find("Selected/Icon").gameObject.SetActive(currentCategory != CategoryAll);
                categoryView.transform.Find("Selected/Icon").GetComponent<UISprite>().spriteName = ConvertCategoryIcon();
                categoryView.transform.Find("Selected/Text1").gameObject.SetActive(currentCategory != CategoryAll);
                categoryView.transform.Find("Selected/Text1").GetComponent<UILabel>().text = ConvertCategoryText();
            }
        }
        else if(currentTabIndex == TabArtifactShop)
        {
            if (currentArtifactType == CategoryAll)
            {
                artifactTypeView.transform.Find("Selected/Text").gameObject.SetActive(true);
                artifactTypeView.transform.Find("Selected/Text").GetComponent<UILabel>().text = StringUtil.GetUIString("Prop_Category_All");
                artifactTypeView.transform.Find("Selected/Icon").gameObject.SetActive(false);
                artifactTypeView.transform.Find("Selected/Text1").gameObject.SetActive(false);
            }
            else
            {
                artifactTypeView.transform.Find("Selected/Text").gameObject.SetActive(false);
                artifactTypeView.transform.Find("Selected/Icon").gameObject.SetActive(currentArtifactType != CategoryAll);
                artifactTypeView.transform.Find("Selected/Icon").GetComponent<UISprite>().spriteName = ConvertCategoryIcon();
                artifactTypeView.transform.Find("Selected/Text1").gameObject.SetActive(currentArtifactType != CategoryAll);
                artifactTypeView.transform.Find("Selected/Text1").GetComponent<UILabel>().text = ConvertCategoryText();
            }
        }
    }

    /// <summary>
    /// Uses currentCategory on the Deco tab and currentArtifactType on any other tab. CategoryAll
    /// has no case here; UpdateCategorySelect handles All by itself and calls this only for other
    /// values.
    /// </summary>
    private string ConvertCategoryText()
    {
        string text = string.Empty;
        switch (currentTabIndex == TabDeco ? currentCategory : currentArtifactType)
        {
            // The Specialty filter is captioned with the Prop_Category_Have UI string.
            case CategorySpecialty:
                text = StringUtil.GetUIString("Prop_Category_Have");
                break;
            case CategoryFloor:
                text = StringUtil.GetUIString("Prop_Category_Floor");
                break;
            case CategoryProp:
                text = StringUtil.GetUIString("Prop_Category_Prop");
                break;
            case CategoryFence:
                text = StringUtil.GetUIString("Prop_Category_Fence");
                break;
            case CategoryDeco:
                text = StringUtil.GetUIString("Prop_Category_Deco");
                break;
            case CategoryPlant:
                text = StringUtil.GetUIString("Prop_Category_Plant");
                break;
            case CategoryBuilding:
                text = StringUtil.GetUIString("Prop_Category_Building");
                break;
            case CategoryBlock:
                text = StringUtil.GetUIString("Prop_Category_Block");
                break;
            case CategoryNamePlate:
                text = StringUtil.GetUIString("Prop_Category_NamePlate");
                break;
            default: break;
        }
        return text;
    }

    /// <summary>
    /// Returns the sprite name for the selected filter's icon. It picks the value the same way as
    /// ConvertCategoryText, so the icon and caption always describe the same filter.
    /// </summary>
    private string ConvertCategoryIcon()
    {
        string text = string.Empty;
        switch (currentTabIndex == TabDeco ? currentCategory : currentArtifactType)
        {
            case CategorySpecialty:
                text = "BtBg_07_LockBg002_8ic";
                break;
            case CategoryFloor:
                text = "BtBg_06_LockBg002_3ic";
                break;
            case CategoryProp:
                text = "BtBg_06_LockBg002_4ic";
                break;
            case CategoryFence:
                text = "BtBg_06_LockBg002_5ic";
                break;
            case CategoryDeco:
                text = "BtBg_06_LockBg002_6ic";
                break;
            case CategoryPlant:
                text = "BtBg_06_LockBg002_7ic";
                break;
            case CategoryBuilding:
                text = "BtBg_06_LockBg002_8ic";
                break;
            case CategoryBlock:
                text = "Block_Filter";
                break;
            case CategoryNamePlate:
                text = "BtBg_06_LockBg002_9ic";
                break;
            default: break;
        }
        return text;
    }
}
