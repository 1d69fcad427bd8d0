/*
 * Tooltip announcing a gacha result. It resolves the item's display name, fills the message with
 * the user name and that item name, and hides itself five seconds later. Its placement depends on
 * whether the player is in their own town.
 */
using UnityEngine;
using System.Collections;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class LineNotiGachaWidget : PopupBaseTooltip
{
	protected override void Start ()
	{
		base.Start();
		
		SetupViewTransform(transform.Find("Child"));
		
		if (ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			transform.localPosition = new Vector3(100.0f, 40.0f, 0f);
		}
		else
		{
			transform.localPosition = new Vector3(25.0f, 40.0f, 0f);
		}
	}
	
	protected override void OnUpdateView ()
	{	
	}
	
	public void SetGachaInfo(string userName, GachaItemType itemType, int itemRef, short grade)
	{
		// Cancels any earlier hide timer, so the new announcement gets its full five seconds.
		StopAllCoroutines();
		
		string gachaItemName = string.Empty;
		
		// Table items use their localized name and currencies use a UI string; any other type
		// leaves the name empty.
		switch (itemType)
		{
		case GachaItemType.Ticket:
			gachaItemName = BlueprintStorage.Instance.Tables.Ticket[itemRef].L10N().ExtName;
			break;
		case GachaItemType.Stuff:
			gachaItemName = BlueprintStorage.Instance.Tables.Stuff[itemRef].L10N().ExtName;
			break;
		case GachaItemType.Equipment:
			Equipment e = BlueprintStorage.Instance.Tables.Equipment[itemRef];
			gachaItemName = e.L10N().ExtName;
			break;
		case GachaItemType.Furniture:
			gachaItemName = BlueprintStorage.Instance.Tables.Furniture[itemRef].L10N().ExtName;
			break;
		case GachaItemType.Coin:
			gachaItemName = StringUtil.GetUIString("Coin");
			break;
		case GachaItemType.Crystal:
			gachaItemName = StringUtil.GetUIString("Crystal");
			break;
		case GachaItemType.Heart:
			gachaItemName = StringUtil.GetUIString("Heart");
			break;
		case GachaItemType.Artifact:
			Artifact a = BlueprintStorage.Instance.Tables.Artifact[itemRef];
			gachaItemName = a.L10N().ExtName;
			break;
		}
		
		// The localized message receives the user name and the item name as its two arguments.
		transform.Find("Child/Msg").GetComponent<UILabel>().text = 
			StringUtil.GetUIString("Line_Noti_Item_Msg", userName, gachaItemName);	
	
		StartCoroutine(SetHideTimer());
	}
	
	private IEnumerator SetHideTimer()
	{
		yield return new WaitForSeconds(5.0f);
		this.Hide();
	}
}
