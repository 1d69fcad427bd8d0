/*
 * A reusable scroll-view cell for a stored item. UpdateData takes RoadShopCellData from the scroll
 * view and draws the item's icon and count. It records the item's ref id and localized name in
 * public fields and wires the cell data's click, press and release delegates to the cell's
 * UIEventTrigger.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class SellbyNpcSlot : UIReuseScrollViewCell
{
	public int seletedRefId;
	public string itemName;

	public UITexture itemTexture;
	public UILabel itemCount;
	public RoadShopCellData roadShopCellData;

	public override void UpdateData (IReuseCellData cellData)
	{
		// cellData must be a RoadShopCellData; any other type gives null here, and the next line
		// dereferences it.
		roadShopCellData = cellData as RoadShopCellData;
		UpdateView(roadShopCellData.Data, roadShopCellData.OnClick, roadShopCellData.OnPress, roadShopCellData.OnRelease);
	}

	private void UpdateView(StorageStuffItemData data, EventDelegate onClick, EventDelegate onPress, EventDelegate onRelease)
	{
		gameObject.SetActive(true);

		itemTexture.mainTexture = ResourceHelper.GetItemIconTextureByName(data.StuffRef.Name);
		itemCount.text = data.Count.ToString();

		// The ref id and name are public so handlers that receive this cell can read which item it
		// shows.
		seletedRefId = data.StuffRef.ID;
		itemName = data.StuffRef.L10N().ExtName;

		UIEventTrigger tr = GetComponent<UIEventTrigger>();

		// The first parameter of the click and press delegates is bound to this cell's gameObject,
		// so the handler gets the cell that raised the event; the release delegate is attached
		// without rebinding.
		onClick.parameters[0] = new EventDelegate.Parameter ()
		{
			obj = this,
			field = "gameObject"
		};

		EventDelegate.Set(tr.onClick, onClick);

		TDoubleClickButton.CheckUpdate(tr.gameObject);

		onPress.parameters[0] = new EventDelegate.Parameter()
		{
			obj = this,
			field = "gameObject"
		};

		EventDelegate.Set(tr.onPress, onPress);
		EventDelegate.Set(tr.onRelease, onRelease);
	}

	public void ActiveChildView(bool active)
	{
		var childView = transform.Find("Child/Count");
		childView.gameObject.SetActive (active);
	}
}
