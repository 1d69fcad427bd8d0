/*
 * Runs the sliding interior menu: tabs for furniture, wallpaper, linoleum and partitions, over a
 * reusable grid of PlaceIndoorSlot cells. OnUpdateView restores the saved tab and loads the
 * avatar's furniture storage. ResetLayout then rebuilds the grid for that tab at the scroll offset
 * stored in UIManager. Tab changes reset that offset to zero. When the menu shrinks, or after a
 * furniture change, the current offset and tab are saved back, so reopening shows the same place.
 */
using UnityEngine;
using QuavaRix.Blueprint;
using System.Collections.Generic;
using Core;

/// <summary>
/// <para>인테리어 배치 메뉴 기능수행을 위한 UIState 및 위젯입니다.</para>
/// </summary>
public class PlaceIndoorWidget : PopupBaseSlideV
{
    public UIReuseGrid uiGrid;

    /// <summary>
    /// Tab values match the numeric names of the tab objects; ChangeTab parses them and SetTabView
    /// compares against them.
    /// </summary>
    public const int TabFurniture = 0;
    public const int TabWallpaper = 1;
    public const int TabLinoleum = 2;
    public const int TabPartition = 3;

    int currentTabIndex;
    StorageFurnitureData furnitureStorage;

    protected override void OnSetupViewTransform()
    {
        expandCurve = ((TAnimationCurve)Resources.Load("AnimCurves/MenuExpandSlideV", typeof(TAnimationCurve))).curve;
        shrinkCurve = ((TAnimationCurve)Resources.Load("AnimCurves/MenuShrinkSlideV", typeof(TAnimationCurve))).curve;

        expandDuration = 0.6f;
        shrinkDuration = 0.3f;

        heightRange = 380;

        // Starts the view below its final place. For example, if the expand curve is 0 at time 0,
        // the start height is 380 × (0 - 1) = -380.
        viewTransform.localPosition = new Vector3(0, heightRange * (expandCurve.Evaluate(0) - 1), 0);
    }

    protected override void Awake()
    {
        // The scroll panel is sized to the widget width and 321 units high before base.Awake runs.
        uiGrid.m_ReuseScrollView.panel.SetRect(0, 0, ManagerBase<WidgetManager>.Instance.GetWidth(), 321);

        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

        SetupViewTransform(transform.Find("Child"));
    }

    /// <summary>
    /// Reads the saved tab and the avatar's furniture storage before ResetLayout, which needs both.
    /// </summary>
    protected override void OnUpdateView()
    {
        currentTabIndex = ManagerBase<UIManager>.Instance.GetTabIndex(UITabs.Furniture);

        furnitureStorage = DataManager.Instance.GetMyAvatar().FurnitureStorage;

        ResetLayout();
    }

    System.Collections.IEnumerator UpdatePanelAfterOneFrame(UIPanel panel)
    {
        yield return null;
        panel.SetDirty();
    }

    public void OnClickClose()
    {
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    void OnNavigateBack()
    {
        OnClickClose();
    }

    /// <summary>
    /// Saves the current clip offset with negative x raised to 0, so the rebuilt list keeps the
    /// scroll position.
    /// </summary>
    public void ApplyFurnitureChanged()
    {
        Vector2 offset = uiGrid.transform.parent.GetComponent<UIPanel>().clipOffset;

        if( offset.x < 0 )
        {
            offset.x = 0;
        }
        ManagerBase<UIManager>.Instance.SetPanelOffset(offset);

        ResetLayout();
    }

    public void ChangeTabIndex(int tab)
    {
        currentTabIndex = tab;

        ManagerBase<UIManager>.Instance.SetPanelOffset(new Vector2(0f, 0f));
        ResetLayout();
    }

    /// <summary>
    /// The tab object's name must be an integer string; any other name makes int.Parse throw.
    /// </summary>
    public void ChangeTab(GameObject tab)
    {
        int index = int.Parse(tab.name);

        currentTabIndex = index;

        ManagerBase<UIManager>.Instance.SetPanelOffset(new Vector2(0f, 0f));
        ResetLayout();
    }

    protected override void OnBeginExpand()
    {
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-HudMenu-SlideUp", 0.3f);
    }

    protected override void OnBeginShrink()
    {
        ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-HudMenu-SlideDown", 0.5f);
    }

    protected override void OnEndShrink()
    {
        ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Furniture, currentTabIndex);

        Vector2 offset = uiGrid.transform.parent.GetComponent<UIPanel>().clipOffset;

        if (offset.x < 0)
        {
            offset.x = 0;
        }
        ManagerBase<UIManager>.Instance.SetPanelOffset(offset);
    }

    /// <summary>
    /// Clears and refills the grid with the storage items that match the current tab. Furniture
    /// entries with no unused copies are left out, while wallpaper, linoleum and partition entries
    /// stay even at zero. Indices are given in the order they are added, and the panel is then
    /// moved to the saved offset.
    /// </summary>
    void ResetLayout()
    {
        SetTabView();

        uiGrid.ResetPosition();
        uiGrid.ClearItem();

        int index = 0;
        foreach (KeyValuePair<int, StorageFurnitureItemData> item in furnitureStorage.Items)
        {
            if (currentTabIndex == TabFurniture && item.Value.FurnitureRef.Type != FurnitureType.Furniture)
            {
                continue;
            }
            if (currentTabIndex == TabWallpaper && item.Value.FurnitureRef.Type != FurnitureType.Wallpaper)
            {
                continue;
            }
            if (currentTabIndex == TabLinoleum && item.Value.FurnitureRef.Type != FurnitureType.Linoleum)
            {
                continue;
            }
            if (currentTabIndex == TabPartition && item.Value.FurnitureRef.Type != FurnitureType.Partition)
            {
                continue;
            }

            if (item.Value.FurnitureRef.Type == FurnitureType.Furniture && 0 == item.Value.UnusedCount)
            {
                continue;
            }

            uiGrid.AddItem(new FurnitureCellData(index, item.Value));

            index++;
        }

        Vector2 currOffset = ManagerBase<UIManager>.Instance.GetPanelOffset();
        // The panel is moved opposite to the clip offset so the same content stays visible at the
        // saved scroll point.
        uiGrid.transform.parent.GetComponent<UIPanel>().transform.localPosition = new Vector2(-currOffset.x, -currOffset.y);
        uiGrid.transform.parent.GetComponent<UIPanel>().clipOffset = currOffset;

        // Places the grid's left edge from the panel width. For example, a 1280 wide panel with
        // 200 wide cells gives (1280 - 100) / 2 = 590, so the grid sits at x = -590.
        float gridWidth = (uiGrid.transform.parent.GetComponent<UIPanel>().width - uiGrid.m_cellWidth / 2) / 2;
        uiGrid.transform.localPosition = new Vector2(-gridWidth, uiGrid.transform.localPosition.y);
        uiGrid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();

        uiGrid.UpdateAll();
    }

    /// <summary>
    /// Shows the On child only on the tab whose name equals the current index, and Off on all the
    /// others.
    /// </summary>
    void SetTabView()
    {
        Transform tabs = transform.Find("Child/Tabs");
        for (int i = 0; i < tabs.childCount; ++i)
        {
            Transform t = tabs.GetChild(i);
            bool isActive = t.name == currentTabIndex.ToString();

            t.Find("On").gameObject.SetActive(isActive);
            t.Find("Off").gameObject.SetActive(!isActive);
        }
    }

    /// <summary>
    /// Returns the first child under Child/Views/Slots whose PlaceIndoorSlot has this ref id, or
    /// null if none match.
    /// </summary>
    public GameObject FindSlot(int refId)
    {
        Transform views = transform.FindChild("Child/Views/Slots");

        for(int i=0; i< views.childCount; ++i)
        {
            GameObject go = views.GetChild(i).gameObject;
            PlaceIndoorSlot slot = go.GetComponent<PlaceIndoorSlot>();
            if( slot != null)
            {
                if( slot.GetRefId() == refId)
                {
                    return go;
                }
            }
        }

        return null;
    }
}
