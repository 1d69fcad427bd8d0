/*
 * Lets the player exchange red rose tickets for crystals in fixed batches, using the first
 * RoseShop blueprint record whose exchange type is ticket-to-crystal. remainCount holds the
 * tickets kept. The plus and minus buttons move one batch of TicketAmount between kept and
 * exchanged tickets, and crystalCount is the exchanged total divided by TicketAmount.
 * OnExchangeRose sends the exchanged amount and blocks every button until its callback rereads the
 * ticket count through OnUpdateView.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public class RoseExchangeWidget : PopupBaseType1
{
    /// <summary>
    /// Item reference ID used both to count the player's tickets and in the sell request.
    /// </summary>
    private const int redRoseTicketRef = 7002;

    /// <summary>
    /// Set while a sell request is pending; it blocks every button handler.
    /// </summary>
    private bool isLockReq;
    private RoseShop roseExchangeData;
    private int roseTicketCount;
    private int remainCount;
    private int crystalCount;

    protected override void Start()
    {
        base.Start();
        isLockReq = false;
        SetupViewTransform(transform.Find("Child"));
        UpdateDataSource();
    }

    private void UpdateDataSource()
    {
        foreach (var record in BlueprintStorage.Instance.Tables.RoseShop.Records)
        {
            if(record.Value.Exchange == RoseShopExchangeType.TicketToCrystal)
            {
                roseExchangeData = record.Value;
                break;
            }
        }
    }

    protected override void OnUpdateView()
    {
        MyAvatarData myAvatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        roseTicketCount = myAvatarData.Ticket.FindItemByRefID(redRoseTicketRef);
        // Each refresh resets the selection so that all tickets are kept and none are exchanged.
        remainCount = roseTicketCount;
        crystalCount = 0;
        transform.Find("Child/RoseBG/Label-Base").GetComponent<UILabel>().text = "/" + roseExchangeData.TicketAmount;
        transform.Find("Child/Guide/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("Rose_Exchange_Guide", roseExchangeData.TicketAmount.ToString(), roseExchangeData.Crystal.ToString());
        transform.Find("Child/Desc").GetComponent < UILabel > ().text = StringUtil.GetUIString("Rose_Exchange_Desc");

        UpdateTicketCount();

        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Rose Info Widget"))
        {
            RoseInfoWidget roseInfoWidget = ManagerBase<WidgetManager>.Instance.GetWidget<RoseInfoWidget>("Rose Info Widget");
            if(roseInfoWidget != null)
            {
                roseInfoWidget.ChangeRedRose();
            }
        }
    }

    private void UpdateTicketCount()
    {
        transform.Find("Child/CrystalBG/Label").GetComponent<UILabel>().text = crystalCount.ToString();
        transform.Find("Child/RoseBG/Label").GetComponent<UILabel>().text = remainCount.ToString();
        // The exchange button is enabled only when at least one full batch is selected.
        transform.Find("Child/ButtonExchange").GetComponent<UIButton>().isEnabled = crystalCount > 0 ? true : false;
    }

    private void UpdateExchangeInfo() 
    {
        // Same calculation as UpdateCrystalCount, but this one leaves the rose label unchanged.
        crystalCount = (roseTicketCount - remainCount) / roseExchangeData.TicketAmount;

        transform.Find("Child/CrystalBG/Label").GetComponent<UILabel>().text = crystalCount.ToString();
        transform.Find("Child/ButtonExchange").GetComponent<UIButton>().isEnabled = crystalCount > 0 ? true : false;
    }

    private void UpdateCrystalCount()
    {
        // Counts batches, not the per-batch Crystal reward: with 25 tickets and TicketAmount 10,
        // two plus presses leave 5 tickets kept and show 2.
        crystalCount = (roseTicketCount - remainCount) / roseExchangeData.TicketAmount;

        transform.Find("Child/RoseBG/Label").GetComponent<UILabel>().text = remainCount.ToString();
        transform.Find("Child/CrystalBG/Label").GetComponent<UILabel>().text = crystalCount.ToString();
        transform.Find("Child/ButtonExchange").GetComponent<UIButton>().isEnabled = crystalCount > 0 ? true : false;
    }

    public void OnClickMinus()
    {
        Debug.Log("OnClickMinus");
        if (isLockReq)
        {
            return;
        }

        // Minus stops once everything is kept again, so remainCount never exceeds the ticket
        // total.
        if (roseTicketCount <= remainCount)
        {
            return;
        }

        remainCount += roseExchangeData.TicketAmount;
        UpdateCrystalCount();
    }

    public void OnClickPlus()
    {
        Debug.Log("OnClickPlus");
        if (isLockReq)
        {
            return;
        }

        // Plus needs a full batch left: with 5 of 25 tickets remaining, a third press is refused.
        if (remainCount < roseExchangeData.TicketAmount)
        {
            return;
        }

        remainCount -= roseExchangeData.TicketAmount;
        UpdateCrystalCount();
    }

    public void OnExchangeRose()
    {
        if (isLockReq)
        {
            return;
        }
        isLockReq = true;
        // remainCount moves only in whole batches from the total, so this is always a multiple of
        // TicketAmount.
        int ticketCnt = roseTicketCount - remainCount;
        NetworkHelper.SendRoseTicketSell(redRoseTicketRef, ticketCnt, transform.Find("Child/CrystalBG").transform, GOAction.New(gameObject).OnLive(delegate ()
        {
            OnUpdateView();
            isLockReq = false;
        }));
    }

    public void OnClickClose()
    {
        if (isLockReq)
        {
            return;
        }
        // When the Rose Info Widget is open, only this popup is hidden, leaving the rest of the UI
        // in place.
        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Rose Info Widget"))
        {
            Hide();
            return;
        }

        Hide();
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    private void OnNavigateBack()
    {
        if (isLockReq)
        {
            return;
        }

        OnClickClose();
    }
}
