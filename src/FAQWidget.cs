/*
 * Builds a help popup. On Start it groups the FAQ records the avatar's level allows into
 * faqGroups; on view update it fills a reusable tab grid with one tab per group and activates one
 * of them. Activating a tab moves the Activated flag to that tab's data, scrolls or refreshes the
 * grid, and starts a coroutine that replaces the content table's slots with the group's entries.
 * Tabs are addressed by grid Index in ActivateTab, while the content lookup uses the group ID.
 * currentTab holds the active Index, or -1 before the first activation.
 */
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;
using UnityEngine;

public class FAQWidget : PopupBaseType1
{
    public class FAQGroup
    {
        public FAQGroup() 
        {
            Contents = new List<FAQ>();
        }

        public string Name { get; set; }
        public List<FAQ> Contents { get; set; }
    }

    public int faqGroupID = 0;  // 이것이 지정되면 해당 ID그룹을 표시하고 그 외에는 첫번째 그룹을 표시한다.

    private Dictionary<int, FAQGroup> faqGroups = new Dictionary<int, FAQGroup>();
    private int currentTab = -1;

    protected override void Start()
    {
        base.Start();

        UpdateDataSource();

        SetupViewTransform(transform.Find("DRT"));
    }

    // 도움말 데이터를 업데이트한다.
    private void UpdateDataSource()
    {
        faqGroups.Clear();

        int avatarLeve = ManagerBase<DataManager>.Instance.GetMyAvatar().Level;

        foreach (var record in BlueprintStorage.Instance.Tables.FAQ.Records)
        {
            // Records above the avatar's level are skipped; for example, at avatar level 3 a
            // record with Level 5 is left out.
            if (avatarLeve < record.Value.Level)
                continue;
            
            FAQGroup group;

            if (!faqGroups.TryGetValue(record.Value.GroupID, out group))
            {
                // The first record seen for a group supplies the group's Name and becomes its
                // first content entry.
                faqGroups.Add (record.Value.GroupID, new FAQGroup()
                    {
                        Name = record.Value.L10N ().Title,
                        Contents = { record.Value }
                    });
            } else
                group.Contents.Add (record.Value);
        }
    }

    // UI를 갱신한다.
    protected override void OnUpdateView()
    {
        UIReuseGrid grid = viewTransform.Find("Tabs/Grid").GetComponent<UIReuseGrid>();

        grid.ClearItem(false);

        // Index counts 0, 1, 2… in dictionary enumeration order, which matches the grid positions
        // that ActivateTab and OnClickTab use.
        int emnum = 0;

        foreach (var pair in faqGroups)
        {
            grid.AddItem(new FAQTabCellData
                {
                    Index = emnum,
                    ID = pair.Key,
                    Name = pair.Value.Name
                }, false);

            ++emnum;
        }

        grid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
        grid.UpdateAll();
        grid.ResetPosition();

        if (faqGroupID > 0)
        {
            // 지정된 그룹의 탭을 활성화한다.
            IReuseCellData item = grid.Items.Find (c => {
                return (c as FAQTabCellData).ID == faqGroupID;
            });
            // A faqGroupID that matches no tab falls back to the first tab.
            int idx = item != null ? item.Index : 0;

            ActivateTab(idx);
        } else
            ActivateTab(0);
    }

    // 탭을 활성화한다(Off인 것을 On으로)
    private void ActivateTab(int index)
    {
        UIReuseGrid grid = viewTransform.Find("Tabs/Grid").GetComponent<UIReuseGrid>();

        // Clearing the previous tab's flag first keeps no more than one tab data marked Activated.
        if (currentTab >= 0)
            (grid.GetItem(currentTab) as FAQTabCellData).Activated = false;

        currentTab = index;

        FAQTabCellData data = grid.GetItem(currentTab) as FAQTabCellData;
        data.Activated = true;

        // 데이터가 그리드에 있는지 찾는다.
        bool found = false;
        
        foreach (UIReuseScrollViewCell cell in grid.ViewCells)
        {
            if (cell.CellDataIndex == index)
                found = true;
        }

        // If no visible cell shows this index, the grid is moved to it; otherwise the visible
        // cells are refreshed so their On/Off state follows the new flags.
        if (found == false)
            grid.SetPosition (index);
        else
            grid.UpdateAll ();

        StartCoroutine (UpdateContentView (data));
    }

    // 도움말 컨텐츠를 갱신한다.
    private IEnumerator UpdateContentView(FAQTabCellData data)
    {
        UITable table = viewTransform.Find("Contents/Table").GetComponent<UITable>();

        List<GameObject> dels = new List<GameObject>();

        // Children are gathered into a list first, so the transform is not changed while it is
        // being enumerated. DestroyImmediate takes them out of the table at once, whereas Destroy
        // would wait until the end of the frame.
        foreach (Transform slot in table.transform)
            dels.Add (slot.gameObject);

        dels.ForEach (a => { DestroyImmediate(a); });

        FAQGroup faqData = faqGroups[data.ID];
        GameObject prefab = Resources.Load<GameObject>("Prefabs/Widgets/FAQ Content Slot");

        for (int i = 0; i < faqData.Contents.Count; ++i)
        {
            GameObject slotGo = NGUITools.AddChild(table.gameObject, prefab);

            FAQContentSlot slot = slotGo.GetComponent<FAQContentSlot>();

            slot.UpdateView (faqData.Contents [i]);
        }

        // Repositioning and the scroll reset wait until the end of the frame in which the new
        // slots were added.
        yield return new WaitForEndOfFrame ();

        table.Reposition();
        table.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// FAQ 탭을 클릭했을 때 호출
    /// </summary>
    public void	OnClickTab(int index)
	{
        ActivateTab(index);
	}

    /// <summary>
    /// 버튼을 눌렀을 때
    /// </summary>
    public void OnClickClose()
    {
        if (IsExpanded() == false)
            return;

        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    private void OnNavigateBack()
    {
        OnClickClose();
    }    
}
