/*
 * Draws one furniture cell inside a collection row. The cell data holds the furniture record and
 * whether the avatar owns it, and UpdateData turns that into an icon drawn with an on or off
 * material. Start links the cell to two scroll views so a drag reaches both. The tooltip methods
 * read the record stored by the last UpdateData call.
 */
using UnityEngine;

public class FurnitureCategoryItemCellData : IReuseCellData
{
	public int Index { get; set; }
	public QuavaRix.Blueprint.Furniture FurnitureRef { get; set; }
	public bool Has { get; set; }

	public FurnitureCategoryItemCellData(int index, QuavaRix.Blueprint.Furniture furnitureRef, bool has)
	{
		Index = index;
		FurnitureRef = furnitureRef;
		Has = has;
	}

	/// <summary>
	/// Returns 0 on every call; no field feeds the result.
	/// </summary>
	public int GetBoostPml()
	{
		int pml = 0;
		return pml;
	}
}

public class FurnitureCategoryItemSlot : UIReuseScrollViewCell 
{
	public FurnitureCategoryItemCellData data;

	void Start()
	{
		UIReuseScrollView scroll = GetComponentInParent<UIReuseScrollView>();
		// The first drag component drives the nearest scroll view. The second searches upward from
		// that view's parent, so it finds the next enclosing scroll view, and a drag on the cell
		// moves both lists.
		gameObject.AddComponent<UIReuseDragScrollView>().scrollView = scroll;
		gameObject.AddComponent<UIReuseDragScrollView>().scrollView = scroll.transform.parent.GetComponentInParent<UIReuseScrollView>();
	}
	
	public override void UpdateData(IReuseCellData cellData)
	{
		data = cellData as FurnitureCategoryItemCellData;
		if (data.FurnitureRef != null)
		{
			UITexture icon = transform.Find("Icon").GetComponent<UITexture>();
			icon.mainTexture = ResourceHelper.GetFurnitureIconTextureByName(data.FurnitureRef.BundleNumber, data.FurnitureRef.Name);
			transform.Find("Grade").gameObject.SetActive(false);
			transform.Find("Value").GetComponent<UILabel>().text = string.Empty;
			if (data.Has == true)
			{
				icon.material = Resources.Load<Material>("Materials/EquipmentOn");
				icon.color = Color.white;
			}
			else
			{
				icon.material = Resources.Load<Material>("Materials/EquipmentOff");
				// An unowned piece is tinted grey as well as drawn with the off material, so owned
				// and unowned cells differ in both material and color.
				icon.color = new Color32(160, 160, 160, 255);
			}
		}
		else
		{
			transform.Find("Icon").GetComponent<UITexture>().mainTexture = null;
			transform.Find("Grade").gameObject.SetActive(false);
		}
	}
	
	public void ShowTooltip(GameObject slot)
	{
		var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Collection") as TooltipCollection;
		widget.UpdateView(slot.transform, data.FurnitureRef.L10N().ExtName, data.Has);
	}
	public void HideTooltip()
	{
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Collection");
	}
}
