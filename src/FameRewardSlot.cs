/*
 * Fills one row of the fame reward list: the rank's icon and localized name, then the children of
 * its reward table. Those children get the ticket rewards first, then an optional tinted
 * payment-bonus entry; leftover children are hidden. The row's drag is tied to the list's scroll
 * view.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections.Generic;
using UnityEngine;
using Color = UnityEngine.Color;

public class FameRewardSlot : MonoBehaviour
{
    public UITable rewardTable;
    private List<RewardItem> rewardList;
    private int itemRefID;

    public void UpdateView(Fame data, UIScrollView scrollView, FamePaymentBonus percent)
    {
        var trans = transform.FindChild("Child");

        // Lets dragging this row scroll the shared list.
        trans.GetComponent<UIDragScrollView>().scrollView = scrollView;

        // Update Fame
        trans.transform.Find("FameIcon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName(data.FameIcon);
        trans.transform.Find("Label").GetComponent<UILabel>().text = data.L10N().ExtName;

        // Children are filled in table order; with 3 tickets, 5 children and a bonus, child 3
        // becomes the tinted "Payment" entry and child 4 is hidden.
        List<Transform> list = rewardTable.GetChildList();
        rewardList = data.RewardTicket;

        if (rewardList != null)
        {
            // In ResetLayout each call gets a freshly added slot, so children are only hidden here
            // and never shown again.
            for (int i = 0; i < list.Count; i++)
            {
                // Normal Fame Ticket
                if (rewardList.Count > i)
                {
                    RewardItem rewardItem = rewardList[i];
                    Ticket ticket = BlueprintStorage.Instance.Tables.Ticket[rewardItem.ItemRef];

                    list[i].name = rewardItem.ItemRef.ToString();
                    list[i].Find("Texture").GetComponent<UITexture>().mainTexture = ResourceHelper.GetTicketIconTextureByTicketRef(ticket);
                    list[i].Find("Label").GetComponent<UILabel>().text = rewardItem.Count.ToString();
                    list[i].Find("TopLabel").GetComponent<UILabel>().text = StringUtil.GetUIString("FameReward_Send");
                }
                //Fame Payment
                else if (percent != null && percent.Percent != 0)
                {
                    list[i].name = "Payment";
                    list[i].GetComponent<UISprite>().color = new Color(1, 0.8f, 0.68f);
                    list[i].Find("Texture").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("BuffIcon_CrystalBuy_N");
                    list[i].Find("Label").GetComponent<UILabel>().text = string.Format("{0}%", percent.Percent);
                    list[i].Find("TopLabel").GetComponent<UILabel>().text = StringUtil.GetUIString("FameReward_Buff");
                    // Cleared so only one child shows the bonus.
                    percent = null;
                }
                //Deactive the Item
                else
                {
                    list[i].gameObject.SetActive(false);
                }
            }

            rewardTable.Reposition();
        }
        else
        {
            // With no ticket list the whole table is hidden, bonus included.
            rewardTable.gameObject.SetActive(false);
        }
    }
}
