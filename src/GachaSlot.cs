/*
 * Fills one gacha box slot from a pulled item. The item view is set by item type, then the box is
 * drawn as opened or closed, and the name the item view produced is kept in itemName.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class GachaSlot : MonoBehaviour
{
    public int itemRef;
    public GachaItemType itemType;
    public string itemName;
    public short displayGrade;
    public int itemCount;

    public void UpdateSlot(int boxNo, QuavaRix.GachaBoxState boxState, GachaItemType itemType, int itemRef, int itemCount, short displayGrade)
    {
		this.itemRef = itemRef;
		this.itemType = itemType;
		this.displayGrade = displayGrade;
		this.itemCount = itemCount;

		// Each gacha item type maps to the item view type of the same name. A type with no case
		// leaves the item view as it was.
		switch(itemType)
		{
		case GachaItemType.Ticket:
			transform.Find("Back").GetComponent<TItemView>().SetItem(TItemType.Ticket, itemRef, itemCount);
			break;
		case GachaItemType.Artifact:
			transform.Find("Back").GetComponent<TItemView>().SetItem(TItemType.Artifact, itemRef, itemCount);
			break;
		case GachaItemType.Stuff:
			transform.Find("Back").GetComponent<TItemView>().SetItem(TItemType.Stuff, itemRef, itemCount);
			break;
		case GachaItemType.Equipment:
			transform.Find("Back").GetComponent<TItemView>().SetItem(TItemType.Equipment, itemRef, itemCount);
			break;
		case GachaItemType.Furniture:
			transform.Find("Back").GetComponent<TItemView>().SetItem(TItemType.Furniture, itemRef, itemCount);
			break;
		case GachaItemType.Coin:
			transform.Find("Back").GetComponent<TItemView>().SetItem(TItemType.Coin, itemRef, itemCount);
			break;
		case GachaItemType.Crystal:
			transform.Find("Back").GetComponent<TItemView>().SetItem(TItemType.Crystal, itemRef, itemCount);
			break;
		case GachaItemType.Heart:
			transform.Find("Back").GetComponent<TItemView>().SetItem(TItemType.Heart, itemRef, itemCount);
			break;
		}

		var qty = transform.Find("Qty");
		Color iconColor = Color.white;
		if (boxState == QuavaRix.GachaBoxState.Opened)
		{
			qty.gameObject.SetActive(true);
			// The sprite name ends in the grade as two digits, so grade 3 gives RandomBox03.
			transform.Find("Back").GetComponent<UISprite>().spriteName = "RandomBox" + displayGrade.ToString("D2");
			transform.Find("Mark").gameObject.SetActive(false);
		}
		else 
		{
			qty.gameObject.SetActive(false);
			// A closed box uses one fixed back sprite and a grey icon, with the mark shown and the
			// quantity hidden.
			transform.Find("Back").GetComponent<UISprite>().spriteName = "RandomBox07";
			iconColor = Color.gray;
			transform.Find("Mark").gameObject.SetActive(true);
		}
        transform.Find("Icon").GetComponent<UITexture>().color = iconColor;
        transform.Find("Light").GetComponent<UITexture>().alpha = 0;

		// Read from the item view's label after the switch, so it reflects the last SetItem call.
		itemName = transform.Find("Back").GetComponent<TItemView>().uiLabel.text;
    }
}
