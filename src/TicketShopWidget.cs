/*
 * Lists the ticket-shop items of one ShopType. Each refresh sets the title from a UI string keyed
 * by the type and destroys the existing slots. It then adds one TicketShopSlot per blueprint
 * record of that type, numbered from 1. ShopType and nextFunc are read here, so they should be set
 * before the view updates.
 */
using Core;
using QuavaRix.Blueprint;
using System.Collections.Generic;
using UnityEngine;

public class TicketShopWidget : PopupBaseType1
{
    public GameObject slotPrefab;
    public UIGrid slotGrid;

	public Core.Action nextFunc = null;
    public TicketShopType ShopType{ get; set; }

	protected override void Start()
	{
		base.Start();
		SetupViewTransform(transform.Find("Child"));
	}

	protected override void OnUpdateView()
	{
		ResetLayout ();
	}

    private void ResetLayout()
    {
        var title = viewTransform.Find("Title/Label").GetComponent<UILabel>();
        title.text = StringUtil.GetUIString("Title_TicketShop_" + ShopType.ToString());

        // Children are copied to a list first, because reparenting them inside a foreach over
        // slotGrid.transform would change the collection being iterated.
        List<Transform> slotObjectList = new List<Transform>();
        foreach (Transform child in slotGrid.transform)
        {
            slotObjectList.Add(child);
        }

        for (int i = 0; i < slotObjectList.Count; ++i)
        {
            // Detaching takes the slots out of the grid at once. Destroy only takes effect at the
            // end of the frame, so Reposition would otherwise still count them.
            slotObjectList[i].parent = null;
            Destroy(slotObjectList[i].gameObject);
            slotObjectList[i] = null;
        }

        // The 1-based count is used as both the slot's name and its icon index.
        int count = 1;
        foreach (var data in BlueprintStorage.Instance.Tables.TicketShopItem.Records)
        {
            if (ShopType != data.Value.ShopType)
            {
                continue;
            }
			
            var instance = NGUITools.AddChild(slotGrid.gameObject, slotPrefab);
            instance.name = count.ToString();
            instance.GetComponent<TicketShopSlot>().UpdateSlot(data.Value, count, nextFunc);
            ++count;
        }

        slotGrid.Reposition();
    }

    public void OnClickClose()
    {
        // Close requests are ignored unless the popup is fully expanded.
        if (!IsExpanded())
            return;

        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    private void OnNavigateBack()
    {
        OnClickClose();
    }

    public void UpdateView()
    {
        ResetLayout();
    }
}
