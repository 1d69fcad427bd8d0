/*
 * A reusable scroll-view cell that shows one equipment icon, tinted and given a different material
 * by whether it is owned, and shows a collection tooltip on request. Start adds drag components
 * tied to the nearest enclosing scroll view and to the next scroll view above it.
 */
using UnityEngine;

public class EquipmentCategoryItemSlot : UIReuseScrollViewCell
{
	public EquipmentCategoryItemCellData data;

    void Start()
    {
        UIReuseScrollView scrollView = GetComponentInParent<UIReuseScrollView>();
        gameObject.AddComponent<UIReuseDragScrollView>().scrollView = scrollView;
        // The search starts at the scroll view's parent, so it finds an outer scroll view rather
        // than the inner one again.
        gameObject.AddComponent<UIReuseDragScrollView>().scrollView = scrollView.transform.parent.GetComponentInParent<UIReuseScrollView>();
    }

    public override void UpdateData(IReuseCellData cellData)
    {
        data = cellData as EquipmentCategoryItemCellData;

        if (data.EquipmentRef != null)
        {
            UITexture icon = transform.Find("Icon").GetComponent<UITexture>();
            icon.mainTexture = ResourceHelper.GetEquipmentIconTextureByName(data.EquipmentRef.BundleNumber, data.EquipmentRef.Name);

            transform.Find("Grade").gameObject.SetActive(false);
            transform.Find("Value").GetComponent<UILabel>().text = string.Empty;

            // Owned items use the EquipmentOn material in full white; unowned ones use
            // EquipmentOff tinted grey at 160.
            if (data.Has)
            {
                icon.material = Resources.Load<Material>("Materials/EquipmentOn");
                icon.color = Color.white;
            }
            else
            {
                icon.material = Resources.Load<Material>("Materials/EquipmentOff");
                icon.color = new Color32(160, 160, 160, 255);
            }
        }
        else
        {
            // With no equipment, the icon texture is cleared and the grade hidden.
            transform.Find("Icon").GetComponent<UITexture>().mainTexture = null;
            transform.Find("Grade").gameObject.SetActive(false);
        }
    }

    public void ShowTooltip(GameObject slot)
    {
        TooltipCollection tooltipCollection = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Collection") as TooltipCollection;
        // The tooltip is anchored to the given slot and shows the localized name and whether the
        // item is owned.
        tooltipCollection.UpdateView(slot.transform, data.EquipmentRef.L10N().ExtName, data.Has);
    }

    public void HideTooltip()
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Collection");
    }
}
