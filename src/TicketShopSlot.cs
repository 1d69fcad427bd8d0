/*
 * Fills one ticket-shop slot from a TicketShopItem row and sends its purchase. UpdateSlot stores
 * the row and continuation for OnClickBuy and draws the item. It then prices the item in tickets
 * or crystals and colours the price against what the avatar owns. OnClickBuy disables the button
 * and sends the buy request, passing nextFunc along.
 */
using Core;

using UnityEngine;

public class TicketShopSlot : MonoBehaviour
{
    private QuavaRix.Blueprint.TicketShopItem slot;
    private Action nextFunc;

	public void UpdateSlot(QuavaRix.Blueprint.TicketShopItem slot, int index, Action nextFunc)
    {
        // A row without a Ticket leaves the slot untouched, including any slot stored by an
        // earlier call.
        if (slot.Ticket == null)
        {
            return;
        }
        this.slot = slot;
        this.nextFunc = nextFunc;

        var item = transform.Find("Child/Item");
        // The icon name joins ShopType with the index padded to two digits, so index 3 ends in
        // "03".
        item.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetEventTicketTexture(slot.ShopType.ToString() + index.ToString("D2"), slot.ShopType == QuavaRix.Blueprint.TicketShopType.Lightning ? -1 : 0);
        item.Find("Icon/Count").GetComponent<UILabel>().text = slot.Ticket.Count.ToNumberString();
        var ticketData = BlueprintStorage.Instance.Tables.Ticket[slot.Ticket.ItemRef];
		item.Find("Label").GetComponent<UILabel>().text = ticketData.L10N().ExtName;
        // The ticket cost applies when both ticket fields are positive, and the crystal cost is
        // checked only otherwise. With neither, the button keeps whatever state it had.
        if (slot.CostTicket > 0 && slot.CostTicketQty > 0) {
            QuavaRix.Blueprint.Ticket ticket = BlueprintStorage.Instance.Tables.Ticket[slot.CostTicket];
			Texture texture = ResourceHelper.GetTicketIconTextureByTicketRef(ticket);
            transform.Find("Child/Button/Icon").GetComponent<UITexture>().mainTexture = texture;
            transform.Find("Child/Button/Icon/Value").GetComponent<UILabel>().text = slot.CostTicketQty.ToString();

            TicketData myTicketData = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket;
            // The owned count falls back to 0 when the avatar has no ticket data or no entry for
            // this ticket.
            int eventTicketQty = (myTicketData == null || myTicketData.GetItem(ticket.ID) == null) ? 0 : myTicketData.GetItem(ticket.ID).Count;

            // Being short on tickets disables the button: a cost of 5 with 3 owned shows in red
            // and cannot be clicked.
            if (slot.CostTicketQty > eventTicketQty)
            {
				transform.Find("Child/Button/Icon/Value").GetComponent<UILabel>().color = Color.red;
				transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = false;
            }
            else
            {
                transform.Find("Child/Button/Icon/Value").GetComponent<UILabel>().color = Color.white;
                transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = true;
            }
        }
        else if (slot.CostCrystal > 0)
		{
			transform.Find("Child/Button/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Crystal");
			transform.Find("Child/Button/Icon/Value").GetComponent<UILabel>().text = slot.CostCrystal.ToString();
            int crystalQty = ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal;

			// Crystal prices keep the button enabled even when the avatar is short. The red label
			// only warns, and OnClickBuy sends the player to the diamond shop instead.
			transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = true;
			GOHelper.GetComponent<TDoubleClickButton>(transform.Find("Child/Button").gameObject);

            if (slot.CostCrystal > crystalQty)
			{
				transform.Find("Child/Button/Icon/Value").GetComponent<UILabel>().color = Color.red;
			}
			else
			{
				transform.Find("Child/Button/Icon/Value").GetComponent<UILabel>().color = Color.white;
			}
		}
    }

    public void OnClickBuy()
    {
        if (this.slot.CostCrystal > 0)
        {
            if (ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal < this.slot.CostCrystal)
            {
                ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();
                ManagerBase<UIManager>.Instance.ChangeToBasicState();
                return;
            }
        }

		// The button is disabled before sending, so a second click cannot issue another request.
		transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = false;
		// The slot's screen position goes along with the request together with the row ID and
		// continuation.
		Vector2 point = GUIUtil.UIWorldToUIScreenPoint(this.transform.position);
        NetworkHelper.SendTicketShopItemBuy(point, slot.ID, nextFunc);
    }
}
