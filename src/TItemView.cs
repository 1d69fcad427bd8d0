using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

/// <summary>
/// Shows one item (a currency, or a table item of a kind): its icon in uiTexture, its name in
/// uiLabel and its count in countLabel. The tooltip of the same object is pointed at the item.
/// </summary>
public class TItemView : MonoBehaviour
{
	public UITexture uiTexture;
	public UILabel uiLabel;
	public UILabel countLabel;

	public TItemType itemType = TItemType.None;
	public int itemRef;
	public int itemCount;

	/// <summary>
	/// Shows the first reward given, in the order of the parameters.
	/// </summary>
	public void SetItem(int coin, int crystal, int heart, RewardItem stuff, RewardItem equipment, RewardItem furniture, RewardItem artifact, RewardItem ticket, RewardItem specialty = null)
	{
		if (coin > 0)
			SetItem(TItemType.Coin, 0, coin);
		else if (crystal > 0)
			SetItem(TItemType.Crystal, 0, crystal);
		else if (heart > 0)
			SetItem(TItemType.Heart, 0, heart);
		else if (stuff != null)
			SetItem(TItemType.Stuff, stuff.ItemRef, stuff.Count);
		else if (equipment != null)
			SetItem(TItemType.Equipment, equipment.ItemRef, equipment.Count);
		else if (furniture != null)
			SetItem(TItemType.Furniture, furniture.ItemRef, furniture.Count);
		else if (artifact != null)
			SetItem(TItemType.Artifact, artifact.ItemRef, artifact.Count);
		else if (ticket != null)
			SetItem(TItemType.Ticket, ticket.ItemRef, ticket.Count);
		else if (specialty != null)
			SetItem(TItemType.Specialty, specialty.ItemRef, specialty.Count);
		else
			SetItem(TItemType.None, 0, 0);
	}

	public void SetItem(TItemType type, int refID, int count)
	{
		itemType = type;
		itemRef = refID;
		itemCount = count;

		if (uiTexture != null)
			uiTexture.mainTexture = type == TItemType.None ? null : GetIcon(type, refID);
		if (uiLabel != null)
			uiLabel.text = GetName(type, refID);
		if (countLabel != null)
			countLabel.text = count > 0 ? count.ToNumberString() : string.Empty;

		TItemTooltip tooltip = GetComponent<TItemTooltip>();
		if (tooltip != null)
			tooltip.SetItem(type, refID);
	}

	public static Texture GetIcon(TItemType type, int refID)
	{
		switch (type)
		{
			case TItemType.Stuff: return ResourceHelper.GetStuffIconTextureById(refID);
			case TItemType.Equipment: return ResourceHelper.GetEquipmentIconTextureById(refID);
			case TItemType.Furniture: return ResourceHelper.GetFurnitureIconTextureById(refID);
			case TItemType.Artifact: return ResourceHelper.GetFieldDecoIconTextureById(refID);
			case TItemType.Ticket: return ResourceHelper.GetTicketIconTextureById(refID);
			case TItemType.Specialty: return ResourceHelper.GetSpecialtyTextureById(refID);
			default: return ResourceHelper.GetItemIconTextureByName(type.ToString());
		}
	}

	/// <summary>
	/// Currencies are named by their UI string; table items by their localized name, empty when the
	/// ref is not in the table.
	/// </summary>
	public static string GetName(TItemType type, int refID)
	{
		switch (type)
		{
			case TItemType.None:
				return string.Empty;
			case TItemType.Stuff:
				Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[refID];
				return stuff != null ? stuff.L10N().ExtName : string.Empty;
			case TItemType.Equipment:
				Equipment equipment = BlueprintStorage.Instance.Tables.Equipment[refID];
				return equipment != null ? equipment.L10N().ExtName : string.Empty;
			case TItemType.Furniture:
				Furniture furniture = BlueprintStorage.Instance.Tables.Furniture[refID];
				return furniture != null ? furniture.L10N().ExtName : string.Empty;
			case TItemType.Artifact:
				Artifact artifact = BlueprintStorage.Instance.Tables.Artifact[refID];
				return artifact != null ? artifact.L10N().ExtName : string.Empty;
			case TItemType.Ticket:
				Ticket ticket = BlueprintStorage.Instance.Tables.Ticket[refID];
				return ticket != null ? ticket.L10N().ExtName : string.Empty;
			case TItemType.Specialty:
				Specialty specialty = BlueprintStorage.Instance.Tables.Specialty[refID];
				return specialty != null ? specialty.L10N().ExtName : string.Empty;
			default:
				return StringUtil.GetUIString(type.ToString());
		}
	}
}
