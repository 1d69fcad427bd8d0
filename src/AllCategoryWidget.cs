/*
 * Shows a collection screen with three categories: clothing, furniture and field artifacts. Each
 * category has sub-tabs, and each sub-tab lists every collectable item and marks the ones the
 * player owns. Start calls InitTab once, which builds the three filtered, sorted item lists and
 * the owned/total ratios. Later views read those lists and ratios. ActivateTab and ChangeTabs
 * switch the category. ChangeSubTabs switches the filter inside it. Each switch refills the
 * reusable grid through UpdateCategory, which dispatches on curTabIndex to one of three view
 * builders. Those builders also refresh the sub-category record bar.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;


public class AllCategoryWidget : PopupBaseType1 {
    
    /// <summary>
    /// Parent of the category tab buttons. Its children must be named "0", "1", "2" in the same
    /// order as their index. Find-by-name and GetChild-by-index are both used, and both must point
    /// at the same tab.
    /// </summary>
    public Transform categoryTabs;
    /// <summary>
    /// One sub-tab strip per category, indexed by curTabIndex. Each strip's children are read by
    /// position as the sub-tab index.
    /// </summary>
    public Transform[] subTabs;
    public UIReuseGrid uiGrid;
    /// <summary>
    /// Record bars for the whole category and for the selected sub-tab. Each needs Title, Rate,
    /// Icon and Label children and a UIProgressBar component.
    /// </summary>
    public Transform totalRecord;
    public Transform subRecord;

    /// <summary>
    /// Selected category index, cast to UIAllCategoryTab wherever it is used.
    /// </summary>
    private int curTabIndex;

    /// <summary>
    /// Remembered sub-tab selection per category. Leaving a category and coming back restores its
    /// last filter.
    /// </summary>
    private int curEquipmentIndex;
    private int curFurnitureIndex;
    private int curArtifactIndex;

    /// <summary>
    /// Owned/total ratio in the range 0..1 for each whole category. InitTab computes these once,
    /// and UpdateTotalRecord only reads them.
    /// </summary>
    private float equipmentRecordValue;
    private float furnitureRecordValue;
    private float artifactRecordValue;

    /// <summary>
    /// Filled only by InitTab and never cleared. A second InitTab call would append duplicates.
    /// </summary>
    private List<Equipment> equipmentList = new List<Equipment>();
    private List<Furniture> furnitureList = new List<Furniture>();
    private List<Artifact> artifactList = new List<Artifact>();

    /// <summary>
    /// Starts on the first category with the first sub-tab of each category selected.
    /// </summary>
    protected override void Awake()
    {
        curTabIndex = 0;
        curEquipmentIndex = 0;
        curFurnitureIndex = 0;
        curArtifactIndex = 0;
    }

    protected override void Start()
    {
        base.Start();

        SetupViewTransform(transform.Find("Child"));
        // Must run before any record bar is shown. UpdateTotalRecord copies the tab label text
        // that InitTab writes here, and the view builders read the lists filled here.
        InitTab();
    }

    private void InitTab()
    {
        MyAvatarData data = ManagerBase<DataManager>.Instance.GetMyAvatar();

        // Each tab child index is cast to UIAllCategoryTab. An index that matches no case leaves
        // both counts at 0, so that tab reads "0/0".
        for (int i = 0; i < categoryTabs.childCount; ++i) {
            Transform trans = categoryTabs.GetChild(i);

            int totalCount = 0;
            int haveCount = 0;

            switch ((UIAllCategoryTab)i) {
                case UIAllCategoryTab.Cloth: {
                        //DB에 정의된 Equipment중, DecoOrder가 0이 아니고 Collect가 true인것들만 리스트에 저장, Socket이  Hair와 Face인 경우 제외
                        foreach (var item in BlueprintStorage.Instance.Tables.Equipment.Records) {
                            if (item.Value.DecoOrder != 0 && item.Value.Collect && item.Value.Socket != Socket.Hair && item.Value.Socket != Socket.Face) {
                                equipmentList.Add(item.Value);
                            }
                        }

                        totalCount = equipmentList.Count;

                        // Subtracting DecoOrder sorts ascending, so an item with DecoOrder 3 comes
                        // before one with 7. The grid shows items in this order. The order of
                        // items with equal DecoOrder is not fixed by List.Sort.
                        equipmentList.Sort(delegate(Equipment obj1, Equipment obj2) {
                            return obj1.DecoOrder - obj2.DecoOrder;
                        });

                        // Owned count covers only items that passed the filter above, so excluded
                        // items in the player's record are not counted. With 30 owned of 40 listed
                        // the ratio is 0.75.
                        haveCount = data.ClothRecord == null ? 0 : equipmentList.FindAll(e => data.ClothRecord.ClothList.Contains(e.ID)).Count;
                        // The zero check keeps a 0/0 division from giving NaN when no item passes
                        // the filter.
                        equipmentRecordValue = totalCount == 0 ? 0 : (float)haveCount / (float)totalCount;
                    }
                    break;
                case UIAllCategoryTab.Furniture: {
                        //DB에 정의된 Furniture중, DecoOrder가 0이 아니고 Collect가 true인것들만 리스트에 저장, UpdateCategory()에서 차례대로 끼워맞추며 리스트에 추가.
                        foreach (var item in BlueprintStorage.Instance.Tables.Furniture.Records) {
                            // Furniture has no socket exclusion, only the DecoOrder and Collect
                            // tests.
                            if (item.Value.DecoOrder != 0 && item.Value.Collect) {
                                furnitureList.Add(item.Value);
                            }
                        }

                        totalCount = furnitureList.Count;

                        furnitureList.Sort(delegate(Furniture obj1, Furniture obj2) {
                            return obj1.DecoOrder - obj2.DecoOrder;
                        });

                        // Each listed item counts at most once, because the count is taken over
                        // the filtered list. Repeated IDs in the player's record do not raise it.
                        haveCount = data.FurnitureRecord == null ? 0 : furnitureList.FindAll(f => data.FurnitureRecord.FurnitureList.Contains(f.ID)).Count;
                        furnitureRecordValue = totalCount == 0 ? 0 : (float)haveCount / (float)totalCount;
                    }
                    break;
                case UIAllCategoryTab.Field:
                    {
                        //DB에 정의된 Artifact중, DecoOrder가 0이 아니고 Collect가 true인것들만 리스트에 저장, UpdateCategory()에서 차례대로 끼워맞추며 리스트에 추가.
                        foreach (var item in BlueprintStorage.Instance.Tables.Artifact.Records)
                        {
                            // Name plates never enter the list, so they count toward neither the
                            // total nor the owned number.
                            if (item.Value.DecoOrder != 0 && item.Value.Collect && item.Value.Type != ArtifactType.NamePlate)
                            {
                                artifactList.Add(item.Value);
                            }
                        }

                        totalCount = artifactList.Count;

                        artifactList.Sort(delegate (Artifact obj1, Artifact obj2) {
                            return obj1.DecoOrder - obj2.DecoOrder;
                        });

                        haveCount = data.ArtifactRecord == null ? 0 : artifactList.FindAll(a => data.ArtifactRecord.ArtifactList.Contains(a.ID)).Count;
                        artifactRecordValue = totalCount == 0 ? 0 : (float)haveCount / (float)totalCount;
                    }
                    break;
            }

            UILabel label = trans.Find("Label").GetComponent<UILabel>();
            // Writes "owned/total", for example "12/40". UpdateTotalRecord later copies this exact
            // text into the total record bar.
            label.text = string.Format("{0}/{1}", haveCount, totalCount);
        }
    }

    protected override void OnUpdateView()
    {
        // Each view refresh re-applies the current category and sub-tab rather than resetting
        // them.
        ActivateTab();
    }

    private void UpdateCategory()
    {
        // The grid is emptied first. The view builders then only queue cells with AddItem(...,
        // false), and UpdateAll below lays them out in one pass.
        uiGrid.ResetPosition();
        uiGrid.ClearItem(false);

        // A curTabIndex that matches no case leaves the grid empty and skips the sub record
        // update.
        switch ((UIAllCategoryTab)curTabIndex) {
            case UIAllCategoryTab.Cloth:
                UpdateEquipmentView();
                break;
            case UIAllCategoryTab.Furniture:
                UpdateFurnitureView();
                break;
            case UIAllCategoryTab.Field:
                UpdateFieldView();
                break;
        }

        //Pull to Scale 시 바운싱 효과 제거
        uiGrid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();

        //.AddItem()으로 리스트에 추가했고, 추가한 리스트를 UIReuseGrid에 모두 반영.
        uiGrid.UpdateAll();
    }

    //DB에서 정리된 아이템 리스트에서 Socket과 Furniture의 Fillter값을 UIAllCategoryTab(탭)Enum과 매칭되는 리스트에 한해 조회, 추가, UI에 Reposition. 이후 nav. Bar의 Record값(카운트) 반영. 
    private void UpdateEquipmentView()
    {
        // The counts cover only the selected sub-tab, not the whole category, so they differ from
        // the ratio InitTab stores. totalCount also serves as the running cell index. It is passed
        // before it is incremented, so cells are numbered 0, 1, 2… in list order.
        int haveCount = 0;
        int totalCount = 0;
        MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        foreach (Equipment item in equipmentList) {
            // Sub-tab 0 lists Body items, 1 lists HeadAcc and 2 lists BodyAcc. Any other index
            // adds no cells and shows 0/0.
            if (curEquipmentIndex == 0) {
                if (item.Socket == Socket.Body) {
                    // A null ClothRecord marks every item as not owned instead of failing.
                    if (avatarData.ClothRecord != null && avatarData.ClothRecord.ClothList.Contains(item.ID)) {
                        ++haveCount;
                        // Only clothing cells receive the sub-tab index as an extra argument. The
                        // furniture and field cells use the shorter constructor.
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, true, UIAllCategoryTab.Cloth, curEquipmentIndex), false);
                    } else {
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, false, UIAllCategoryTab.Cloth, curEquipmentIndex), false);
                    }
                    ++totalCount;
                }
            } else if (curEquipmentIndex == 1) {
                if (item.Socket == Socket.HeadAcc) {
                    if (avatarData.ClothRecord != null && avatarData.ClothRecord.ClothList.Contains(item.ID)) {
                        ++haveCount;
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, true, UIAllCategoryTab.Cloth, curEquipmentIndex), false);
                    } else {
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, false, UIAllCategoryTab.Cloth, curEquipmentIndex), false);
                    }
                    ++totalCount;
                }
            } else if (curEquipmentIndex == 2) {
                if (item.Socket == Socket.BodyAcc) {
                    if (avatarData.ClothRecord != null && avatarData.ClothRecord.ClothList.Contains(item.ID)) {
                        ++haveCount;
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, true, UIAllCategoryTab.Cloth, curEquipmentIndex), false);
                    } else {
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, false, UIAllCategoryTab.Cloth, curEquipmentIndex), false);
                    }
                    ++totalCount;
                }
            }
        }

        // The sub-tab child at the same position as the selection supplies the title key suffix
        // and the icon for the record bar.
        Transform subTab = subTabs[curTabIndex].GetChild(curEquipmentIndex);
        UpdateSubRecord(subTab, totalCount, haveCount);
    }

    private void UpdateFurnitureView()
    {
        int haveCount = 0;
        int totalCount = 0;
        MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        foreach (Furniture item in furnitureList) {
            // Sub-tabs 0 to 5 map to the Furniture, WallFurniture, Linoleum, Wallpaper, Window and
            // Partition filters. For example, with index 3 and three Wallpaper items, cells 0, 1
            // and 2 are added and the bar shows owned/3.
            if (curFurnitureIndex == 0) {
                if (item.Fillter == FurnitureFillterType.Furniture) {
                    // A missing FurnitureRecord counts nothing as owned.
                    if (avatarData.FurnitureRecord != null && avatarData.FurnitureRecord.FurnitureList.Contains(item.ID)) {
                        ++haveCount;
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, true, UIAllCategoryTab.Furniture), false);
                    } else {
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, false, UIAllCategoryTab.Furniture), false);
                    }
                    ++totalCount;
                }
            } else if (curFurnitureIndex == 1) {
                if (item.Fillter == FurnitureFillterType.WallFurniture) {
                    if (avatarData.FurnitureRecord != null && avatarData.FurnitureRecord.FurnitureList.Contains(item.ID)) {
                        ++haveCount;
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, true, UIAllCategoryTab.Furniture), false);
                    } else {
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, false, UIAllCategoryTab.Furniture), false);
                    }
                    ++totalCount;
                }
            } else if (curFurnitureIndex == 2) {
                if (item.Fillter == FurnitureFillterType.Linoleum) {
                    if (avatarData.FurnitureRecord != null && avatarData.FurnitureRecord.FurnitureList.Contains(item.ID)) {
                        ++haveCount;
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, true, UIAllCategoryTab.Furniture), false);
                    } else {
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, false, UIAllCategoryTab.Furniture), false);
                    }
                    ++totalCount;
                }
            } else if (curFurnitureIndex == 3) {
                if (item.Fillter == FurnitureFillterType.Wallpaper) {
                    if (avatarData.FurnitureRecord != null && avatarData.FurnitureRecord.FurnitureList.Contains(item.ID)) {
                        ++haveCount;
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, true, UIAllCategoryTab.Furniture), false);
                    } else {
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, false, UIAllCategoryTab.Furniture), false);
                    }
                    ++totalCount;
                }
            } else if (curFurnitureIndex == 4) {
                if (item.Fillter == FurnitureFillterType.Window) {
                    if (avatarData.FurnitureRecord != null && avatarData.FurnitureRecord.FurnitureList.Contains(item.ID)) {
                        ++haveCount;
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, true, UIAllCategoryTab.Furniture), false);
                    } else {
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, false, UIAllCategoryTab.Furniture), false);
                    }
                    ++totalCount;
                }
            } else if (curFurnitureIndex == 5) {
                if (item.Fillter == FurnitureFillterType.Partition) {
                    if (avatarData.FurnitureRecord != null && avatarData.FurnitureRecord.FurnitureList.Contains(item.ID)) {
                        ++haveCount;
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, true, UIAllCategoryTab.Furniture), false);
                    } else {
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, false, UIAllCategoryTab.Furniture), false);
                    }
                    ++totalCount;
                }
            }
        }

        // The sub-tab is located by curTabIndex, which must equal the Furniture tab's index for
        // the right strip to be used.
        Transform subTab = subTabs[curTabIndex].GetChild(curFurnitureIndex);
        UpdateSubRecord(subTab, totalCount, haveCount);
    }

    private void UpdateFieldView()
    {
        int haveCount = 0;
        int totalCount = 0;
        MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        foreach (Artifact item in artifactList) {
            // Sub-tabs 0 to 5 map to the Building, Deco, Prop, FloorTile, Fence and Plant artifact
            // types.
            if (curArtifactIndex == 0) {
                if (item.Type == ArtifactType.Building) {
                    // A missing ArtifactRecord counts nothing as owned.
                    if (avatarData.ArtifactRecord != null && avatarData.ArtifactRecord.ArtifactList.Contains(item.ID)) {
                        ++haveCount;
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, true, UIAllCategoryTab.Field), false);
                    } else {
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, false, UIAllCategoryTab.Field), false);
                    }
                    ++totalCount;
                }
            } else if (curArtifactIndex == 1) {
                if (item.Type == ArtifactType.Deco) {
                    if (avatarData.ArtifactRecord != null && avatarData.ArtifactRecord.ArtifactList.Contains(item.ID)) {
                        ++haveCount;
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, true, UIAllCategoryTab.Field), false);
                    } else {
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, false, UIAllCategoryTab.Field), false);
                    }
                    ++totalCount;
                }
            } else if (curArtifactIndex == 2) {
                if (item.Type == ArtifactType.Prop) {
                    if (avatarData.ArtifactRecord != null && avatarData.ArtifactRecord.ArtifactList.Contains(item.ID)) {
                        ++haveCount;
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, true, UIAllCategoryTab.Field), false);
                    } else {
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, false, UIAllCategoryTab.Field), false);
                    }
                    ++totalCount;
                }
            } else if (curArtifactIndex == 3) {
                if (item.Type == ArtifactType.FloorTile) {
                    if (avatarData.ArtifactRecord != null && avatarData.ArtifactRecord.ArtifactList.Contains(item.ID)) {
                        ++haveCount;
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, true, UIAllCategoryTab.Field), false);
                    } else {
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, false, UIAllCategoryTab.Field), false);
                    }
                    ++totalCount;
                }
            } else if (curArtifactIndex == 4) {
                if (item.Type == ArtifactType.Fence) {
                    if (avatarData.ArtifactRecord != null && avatarData.ArtifactRecord.ArtifactList.Contains(item.ID)) {
                        ++haveCount;
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, true, UIAllCategoryTab.Field), false);
                    } else {
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, false, UIAllCategoryTab.Field), false);
                    }
                    ++totalCount;
                }
            } else if (curArtifactIndex == 5) {
                if (item.Type == ArtifactType.Plant) {
                    if (avatarData.ArtifactRecord != null && avatarData.ArtifactRecord.ArtifactList.Contains(item.ID)) {
                        ++haveCount;
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, true, UIAllCategoryTab.Field), false);
                    } else {
                        uiGrid.AddItem(new AllCategoryItemCellData(totalCount, item.ID, false, UIAllCategoryTab.Field), false);
                    }
                    ++totalCount;
                }
            }
        }

        // Passes the per-type counts so the sub record bar shows this filter's progress.
        Transform subTab = subTabs[curTabIndex].GetChild(curArtifactIndex);
        UpdateSubRecord(subTab, totalCount, haveCount);
    }

    //옷(의류, 액세서리)이나 가구, 배경의 SubTab 선택 시 Record Bar의 값을 반영.
    private void UpdateSubRecord(Transform trans, int totalCount, int haveCount)
    {
        string key = string.Empty;
        switch ((UIAllCategoryTab)curTabIndex) {
            case UIAllCategoryTab.Cloth:
                // The localisation key is built from the sub-tab object's name, so renaming a
                // sub-tab object changes which string is looked up.
                key = "AllCategory_Cloth_" + trans.name;
                break;
            case UIAllCategoryTab.Furniture:
                key = "AllCategory_Furniture_" + trans.name;
                break;
            case UIAllCategoryTab.Field:
                key = "AllCategory_Artifact_" + trans.name;
                break;
        }

        // Copies the selected sub-tab's own icon sprite into the record bar.
        string iconName = trans.Find("On/Icon").GetComponent<UISprite>().spriteName;
        // The ratio is in 0..1. The Rate label shows it as a percentage with up to three decimals,
        // so 2 of 3 shows "66.667%" and 0 of 0 shows "0%".
        float percent = totalCount == 0 ? 0 : (float)haveCount / (float)totalCount;

        subRecord.Find("Title").GetComponent<UILabel>().text = StringUtil.GetUIString(key);
        subRecord.Find("Rate").GetComponent<UILabel>().text = string.Format("{0:0.###}%", percent * 100);
        subRecord.Find("Icon").GetComponent<UISprite>().spriteName = iconName;
        subRecord.Find("Label").GetComponent<UILabel>().text = string.Format("{0}/{1}", haveCount, totalCount);

        // The progress bar takes the 0..1 ratio directly.
        subRecord.GetComponent<UIProgressBar>().value = percent;
    }

    //옷(의류, 액세서리)이나 가구, 배경의 Tab 선택 시 Record Bar의 값을 반영.
    private void UpdateTotalRecord()
    {
        string key = string.Empty;
        UIAllCategoryTab categoryTab = (UIAllCategoryTab)curTabIndex;
        float percent = 0.0f;
        switch (categoryTab) {
            case UIAllCategoryTab.Cloth:
                // Uses the whole-category ratio from InitTab, not the sub-tab counts.
                percent = equipmentRecordValue;
                key = "AllCategory_Cloth_Title";
                break;
            case UIAllCategoryTab.Furniture:
                percent = furnitureRecordValue;
                key = "AllCategory_Furniture_Title";
                break;
            case UIAllCategoryTab.Field:
                percent = artifactRecordValue;
                key = "AllCategory_Artifact_Title";
                break;
        }

        // Fetched by index here, while ActivateTab finds the same tab by name.
        Transform tab = categoryTabs.GetChild(curTabIndex);

        totalRecord.Find("Title").GetComponent<UILabel>().text = StringUtil.GetUIString(key);
        totalRecord.Find("Rate").GetComponent<UILabel>().text = string.Format("{0:0.###}%", percent * 100);
        // The category icon is a UITexture, whereas the sub record uses a UISprite.
        totalRecord.Find("Icon").GetComponent<UITexture>().mainTexture = tab.Find("On/Icon").GetComponent<UITexture>().mainTexture;
        // Reuses the "owned/total" text InitTab wrote, so the tab and the bar always match.
        totalRecord.Find("Label").GetComponent<UILabel>().text = tab.Find("Label").GetComponent<UILabel>().text;

        totalRecord.GetComponent<UIProgressBar>().value = percent;
    }

    private void ActivateTab()
    {
        // The tab is found by its numeric name. A child named otherwise would give a null tab
        // here.
        Transform tab = categoryTabs.Find(curTabIndex.ToString());
        tab.Find("On").gameObject.SetActive(true);
        tab.Find("Off").gameObject.SetActive(false);
        subTabs[curTabIndex].gameObject.SetActive(true);

        // Restores the remembered sub-tab, then refreshes the total record and the grid in that
        // order. Both of those read curTabIndex, which must already be set.
        ResetSubTab(GetSubTabIndex());
        UpdateTotalRecord();
        UpdateCategory();
    }

    private void ResetSubTab(int index)
    {
        // Exactly one sub-tab shows its On state. An index past the child count turns every
        // sub-tab off.
        for (int i = 0; i < subTabs[curTabIndex].childCount; ++i) {
            Transform subTab = subTabs[curTabIndex].GetChild(i);
            if (index == i) {
                subTab.Find("On").gameObject.SetActive(true);
                subTab.Find("Off").gameObject.SetActive(false);
            } else {
                subTab.Find("On").gameObject.SetActive(false);
                subTab.Find("Off").gameObject.SetActive(true);
            }
        }
    }

    private void DeactivateTab(UIAllCategoryTab tabType) {
        int tabIndex = (int)tabType;
        // Hides the category's sub-tab strip along with switching its button to Off.
        subTabs[tabIndex].gameObject.SetActive(false);
        Transform tab = categoryTabs.Find(tabIndex.ToString());
        tab.Find("On").gameObject.SetActive(false);
        tab.Find("Off").gameObject.SetActive(true);
    }

    public void OnClickCategoryTabs(GameObject obj)
    {
        // The clicked object's name must parse as an integer. int.Parse throws on any other name.
        int index = int.Parse(obj.name);
        ChangeTabs(index);
    }

    //curTabIndex는 현재 Tab값. 현재 선택된 Tab과 그렇지 않은 Tab을 각각 Active, Deactive. 선택된 Tab의 SubTab UI를 보이도록 설정.
    private void ChangeTabs(int index)
    {
        // Clicking the current tab does nothing, including the first tab right after opening.
        if (index == curTabIndex) {
            return;
        }

        curTabIndex = index;
        // Turns off the two categories other than the new one before ActivateTab turns the new one
        // on.
        switch ((UIAllCategoryTab)index) {
            case UIAllCategoryTab.Cloth:
                DeactivateTab(UIAllCategoryTab.Furniture);
                DeactivateTab(UIAllCategoryTab.Field);
                break;
            case UIAllCategoryTab.Furniture:
                DeactivateTab(UIAllCategoryTab.Cloth);
                DeactivateTab(UIAllCategoryTab.Field);
                break;
            case UIAllCategoryTab.Field:
                DeactivateTab(UIAllCategoryTab.Furniture);
                DeactivateTab(UIAllCategoryTab.Cloth);
                break;
        }

        ActivateTab();
    }

    public void OnClickSubTabs(GameObject obj)
    {
        // Sub-tab objects must also be named with their numeric index.
        int index = int.Parse(obj.name);
        ChangeSubTabs(index);
    }

    private int GetSubTabIndex()
    {
        // Returns 0 when curTabIndex matches no category.
        int index = 0;

        switch ((UIAllCategoryTab)curTabIndex) {
            case UIAllCategoryTab.Cloth:
                index = curEquipmentIndex;
                break;
            case UIAllCategoryTab.Furniture:
                index = curFurnitureIndex;
                break;
            case UIAllCategoryTab.Field:
                index = curArtifactIndex;
                break;
        }
        return index;
    }

    private void SetSubTabIndex(int index)
    {
        switch ((UIAllCategoryTab)curTabIndex) {
            case UIAllCategoryTab.Cloth:
                curEquipmentIndex = index;
                break;
            case UIAllCategoryTab.Furniture:
                curFurnitureIndex = index;
                break;
            case UIAllCategoryTab.Field:
                curArtifactIndex = index;
                break;
        }
    }

    private void ChangeSubTabs(int index)
    {
        // Re-selecting the current sub-tab is ignored, so the grid is not rebuilt needlessly.
        int subTabIndex = GetSubTabIndex();
        if (index == subTabIndex) {
            return;
        }

        SetSubTabIndex(index);
        // Only the grid and the sub record change here. The total record stays as it was, because
        // the category did not change.
        ResetSubTab(GetSubTabIndex());
        UpdateCategory();
    }

    public void OnClickClose()
    {
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    private void OnNavigateBack()
    {
        // Back navigation closes the screen the same way as the close button.
        OnClickClose();
    }

}
