/*
 * Shows one cloth collection's preview. OnUpdateView sets the title to the collection's localized
 * name and rebuilds the item grid from one of four preview sets, chosen by setIndex, which tab
 * clicks change. Opening and closing the popup show and hide the shared back screen.
 */
using System.Collections.Generic;
using UnityEngine;
using QuavaRix.Blueprint;

/// <summary>
/// Popup that previews a cloth collection: the name and the equipment of one preview set at a
/// time, the sets chosen by tab.
/// </summary>
public class EquipmentPreviewWidget : PopupBaseType1
{
    public ClothCollection equipmentCategoryRef;
    public UIGrid itemGrid;
    public GameObject itemSlotPrefab;

    private int setIndex = 0;

    protected override void Start()
    {
        base.Start();

        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnBeginExpand()
    {
        ManagerBase<WidgetManager>.Instance.ShowBackscreen(GetComponent<UIPanel>(), null, true, false);
    }

    protected override void OnBeginShrink()
    {
        ManagerBase<WidgetManager>.Instance.HideBackscreen();
    }

    protected override void OnUpdateView()
    {
        if (equipmentCategoryRef == null)
            return;

        viewTransform.Find("Title").GetComponent<UILabel>().text = equipmentCategoryRef.L10N().ExtName;

        List<int>[] sets = { equipmentCategoryRef.PreviewSet1, equipmentCategoryRef.PreviewSet2, equipmentCategoryRef.PreviewSet3, equipmentCategoryRef.PreviewSet4 };
        // Clamping keeps any index in range. A tab named 1 gives index 0 and PreviewSet1, while an
        // index of 5 or -1 falls back to PreviewSet4 or PreviewSet1.
        List<int> set = sets[Mathf.Clamp(setIndex, 0, sets.Length - 1)];

        // The grid is emptied first, so a null set leaves it empty instead of still showing the
        // previous set.
        itemGrid.transform.DestroyChildren();
        if (set != null)
        {
            foreach (int equipmentRef in set)
            {
                GameObject slot = NGUITools.AddChild(itemGrid.gameObject, itemSlotPrefab);
                slot.GetComponent<TItemView>().SetItem(TItemType.Equipment, equipmentRef, 1);
            }
        }
        itemGrid.Reposition();
    }

    public void OnClickSet(GameObject tab)
    {
        // Tab names are set numbers counted from 1. A name that is not an integer makes int.Parse
        // throw before the view changes.
        setIndex = int.Parse(tab.name) - 1;
        OnUpdateView();
    }

    public void OnClickClose()
    {
        Hide();
    }

    private void OnNavigateBack()
    {
        OnClickClose();
    }
}
