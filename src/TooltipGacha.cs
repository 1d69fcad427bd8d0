/*
 * Lists every GachaCost record as a slot row, reusing existing slot children before cloning new
 * ones, and shows a backscreen while expanded. Start binds the view to Child. OnBeginExpand and
 * OnBeginShrink show and hide the backscreen as a pair, and both OnNavigateBack and the
 * backscreen's action call Hide.
 */
using System.Collections.Generic;
using UnityEngine;

using QuavaRix.Blueprint;

public class TooltipGacha : PopupBaseTooltip
{
    public TooltipGacha()
        : base()
    {
    }
    
    protected override void Start()
    {
        base.Start();
        SetupViewTransform(this.transform.Find("Child"));
    }
    
    protected override void OnUpdateView()
    {
        Transform slots = this.transform.Find("Child/Frame/Inner/Slots");

        // Existing children are reused in sibling order; once they run out, the first child is
        // cloned as a template, so Slots needs at least one child whenever records exist.
        List<Transform> slotPool = new List<Transform>();
        foreach (Transform trans in slots)
        {
            slotPool.Add(trans);
        }

        foreach (var kv in BlueprintStorage.Instance.Tables.GachaCost.Records)
        {
            GameObject childObject = null;
            if (slotPool.Count == 0)
            {
                childObject = NGUITools.AddChild(slots.gameObject, slots.GetChild(0).gameObject);
            }
            else
            {
                childObject = slotPool[0].gameObject;
                slotPool.RemoveAt(0);
            }

            childObject.name = kv.Value.ID.ToString();

            childObject.transform.Find("Label1").GetComponent<UILabel>().text = StringUtil.GetUIString("Gacha_Turn", kv.Value.ID.ToString());
            // The ticket badge is hidden for records whose TicketCount is zero.
            childObject.transform.Find("Ticket").gameObject.SetActive(kv.Value.TicketCount != 0);
            childObject.transform.Find("Ticket/Value").GetComponent<UILabel>().text = kv.Value.TicketCount.ToString();
        }

        slots.GetComponent<UIGrid>().repositionNow = true;
    }

    protected override void OnBeginExpand()
    {
        ManagerBase<WidgetManager>.Instance.ShowBackscreen(this.gameObject.GetComponent<UIPanel>(),
                                                           GOAction.New(this.gameObject)
                                                                       .OnLive(()=>
                                                                           {
                                                                               Hide();
                                                                           }),
                                                           false, true);
    }

    protected override void OnBeginShrink()
    {
        ManagerBase<WidgetManager>.Instance.HideBackscreen();
    }

    void OnNavigateBack()
    {
        Hide();
    }
}
