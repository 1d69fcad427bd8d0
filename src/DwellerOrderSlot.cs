/*
 * One cell of the dweller list on the order screen. It shows a dweller's face and name and, for an
 * owned dweller, the state of that group's order: none, counting down, or ready to collect.
 * UpdateData picks the owned or the locked view. The owned view finds the town's DwellerOrder by
 * group ID and, while RewardAt is still ahead of server time, sets needCoroutine so the next
 * Update starts a once-a-second countdown. The countdown refreshes the timer and skip price, then
 * redraws the owned view when time runs out. Button handlers open the supply popup in order or
 * reward mode, pay crystals to skip the wait, or open dweller details.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;

public class DwellerOrderSlot : UIReuseScrollViewCell
{
    const string normalBar = "Bar_Inbg3";
    const string grayBar = "Bar_Inbg5";
    const string redBar = "Bar_Inbg6";

    private DwellerData dwellerData;
    private QuavaRix.Blueprint.Dweller dwellerRef;

    /// <summary>
    /// Set by UpdateOwnedView and consumed in Update, so the countdown starts on a later frame from
    /// Update instead of inside UpdateData. Unity runs Update only while the component is enabled
    /// and its object active, and StartCoroutine needs an active object.
    /// </summary>
    private bool needCoroutine = false;

    public override void UpdateData (IReuseCellData cellData)
    {
        DwellerCellData cell = cellData as DwellerCellData;
        dwellerData = cell.DwellerData;
        dwellerRef = cell.DwellerRef;

        SetNpcRef(dwellerRef);

        // A reused cell must drop the countdown of the dweller it showed before; otherwise the old
        // coroutine would keep writing that order's time into this cell.
        StopAllCoroutines();
        needCoroutine = false;
        if (dwellerData != null) UpdateOwnedView();
        else UpdateLockedView();
    }
    private void OnDisable()
    {
        // Stops the countdown while the cell is disabled. It restarts only once needCoroutine is
        // set again by UpdateData or UpdateOwnedView.
        StopAllCoroutines();
    }

    private void Update()
    {
        if (needCoroutine)
        {
            SetTimer();
            needCoroutine = false;
        }
    }

    private void SetNpcRef (QuavaRix.Blueprint.Dweller dwellerRef)
    {
        Npc npcRef = BlueprintStorage.Instance.Tables.Npc[dwellerRef.ID];
        UITexture tempTex = transform.Find("Face").GetComponent<UITexture>();
        // The icon name is the NPC name and the grade joined by an underscore. For example, NPC
        // name Foo with grade S gives "Foo_S".
        tempTex.mainTexture = ResourceHelper.GetDwellerIconTexture(npcRef.Name + "_" + dwellerRef.Grade.ToString());
        tempTex.uvRect = new Rect(0.157f, 0.123f, 0.6835f, 0.7519f);

        transform.Find("Name").GetComponent<UILabel>().text = npcRef.L10N().ExtName;
        gameObject.name = npcRef.ID.ToString();
    }

    private void UpdateOwnedView()
    {
        transform.Find("Owned").gameObject.SetActive(true);
        transform.Find("Locked").gameObject.SetActive(false);
        transform.Find("Face/Off").gameObject.SetActive(false);
        transform.Find("Face").GetComponent<UITexture>().material = Resources.Load<Material>("Materials/DwellerListOn");

        transform.Find("Owned/S").gameObject.SetActive(dwellerData.DwellerRef.Grade == DwellerGradeType.S);
        transform.Find("Owned/A").gameObject.SetActive(dwellerData.DwellerRef.Grade == DwellerGradeType.A);
        transform.Find("Owned/B").gameObject.SetActive(dwellerData.DwellerRef.Grade == DwellerGradeType.B);

        // Find returns the first order of this dweller's group, or null. Null shows Order, a
        // RewardAt at or before Now shows Reward, and a later RewardAt shows Skip and Timer. For
        // example, RewardAt 10:05 with Now 10:00 shows Skip and Timer and arms the countdown.
        QuavaRix.DwellerOrder orderObj = ManagerBase<DataManager>.Instance.GetTown().DwellerOrders.Find(obj => obj.DwellerGroupRef == dwellerData.DwellerRef.GroupID);
        transform.Find("Order").gameObject.SetActive(orderObj == null);
        transform.Find("Reward").gameObject.SetActive(orderObj != null && orderObj.RewardAt <= ManagerBase<NetworkManager>.Instance.Now);
        transform.Find("Skip").gameObject.SetActive(orderObj != null && orderObj.RewardAt > ManagerBase<NetworkManager>.Instance.Now);
        transform.Find("Timer").gameObject.SetActive(orderObj != null && orderObj.RewardAt > ManagerBase<NetworkManager>.Instance.Now);

        if (orderObj != null && orderObj.RewardAt > ManagerBase<NetworkManager>.Instance.Now)
        {
            needCoroutine = true;
        }
    }

    private void UpdateLockedView()
    {
        // Locked dwellers get the off material, and all four order controls are hidden.
        transform.Find("Locked").gameObject.SetActive(true);
        transform.Find("Owned").gameObject.SetActive(false);
        transform.Find("Face/Off").gameObject.SetActive(false);
        transform.Find("Face").GetComponent<UITexture>().material = Resources.Load<Material>("Materials/DwellerListOff");

        transform.Find("Order").gameObject.SetActive(false);
        transform.Find("Skip").gameObject.SetActive(false);
        transform.Find("Reward").gameObject.SetActive(false);
        transform.Find("Timer").gameObject.SetActive(false);
    }

    public void OnClickSlot()
    {
    }

    private void SetTimer()
    {
        // Any running countdown is stopped first, so only one coroutine writes the labels.
        StopAllCoroutines();
        StartCoroutine(UpdateRewardTime());
    }

    private IEnumerator UpdateRewardTime()
    {
        // The order is looked up once, and the loop keeps reading this same object until the cell
        // is redrawn.
        var data = ManagerBase<DataManager>.Instance.GetTown().DwellerOrders.Find(obj => obj.DwellerGroupRef == dwellerData.DwellerRef.GroupID);
        if (data == null)
            yield break;

        var timeLabel = transform.Find("Timer/Label").GetComponent<UILabel>();
        while (true)
        {
            TimeSpan spanTime = data.RewardAt - ManagerBase<NetworkManager>.Instance.Now;
            // Once the time is up, the owned view is redrawn. That now shows Reward and leaves
            // needCoroutine false, which ends the countdown.
            if (spanTime <= TimeSpan.Zero)
            {
                UpdateOwnedView();
                yield break;
            }

            timeLabel.text = StringUtil.GetShortTimeSpanString(spanTime, false);
            // The price is recomputed every tick with the same call that OnClickSkipTime uses to
            // charge, so the label matches what a skip would cost at that moment.
            int spendCrystal = DataHelper.CalcCrystalOnSkipDwellerOrderTime(data.RewardAt);
            transform.Find("Skip/Qty").GetComponent<UILabel>().text = spendCrystal.ToNumberString();

            yield return new WaitForSeconds(1.0f);
        }
    }

    public void OnClickOrder()
    {
        // Only one supply popup at a time; a press while it is open is ignored.
        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Order Supply Widget"))
            return;

        var supplyWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Dweller Order Supply Widget") as DwellerOrderSupplyWidget;
        supplyWidget.dwellerRefId = dwellerRef.ID;
        supplyWidget.dwellerData = dwellerData;
        // Order mode: the popup's slots can be dragged into the order.
        supplyWidget.isRewardMode = false;
    }

    public void OnClickRewrad()
    {
        var dwellerOrderWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerOrderWidget>("Dweller Order Widget");
        // isRequestLock is set right after each request is sent, so collecting or skipping is
        // refused while a request is outstanding or the list widget is missing.
        if (dwellerOrderWidget == null || dwellerOrderWidget.isRequestLock)
            return;

        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Order Supply Widget"))
            return;

        var supplyWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Dweller Order Supply Widget") as DwellerOrderSupplyWidget;
        supplyWidget.dwellerRefId = dwellerRef.ID;
        supplyWidget.dwellerData = dwellerData;
        supplyWidget.isRewardMode = true;
    }
    public void OnClickSkipTime()
    {
        var dwellerOrderWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerOrderWidget>("Dweller Order Widget");
        if (dwellerOrderWidget == null || dwellerOrderWidget.isRequestLock)
            return;

        var data = ManagerBase<DataManager>.Instance.GetTown().DwellerOrders.Find(obj => obj.DwellerGroupRef == dwellerData.DwellerRef.GroupID);
        if (data == null) return;

        int spendCrystal = DataHelper.CalcCrystalOnSkipDwellerOrderTime(data.RewardAt);
        // Without enough crystals the diamond shop opens and nothing is sent. For example, a cost
        // of 30 with 20 crystals held sends no request.
        if (spendCrystal > ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal)
        {
            ManagerBase<WidgetManager>.Instance.ShowWidget("Diamond Shop Widget");
            return;
        }

        // The countdown is stopped and the cell switched to Reward before the server answers. The
        // reply then rebuilds the whole list through ResetDwellerOrderView.
        StopAllCoroutines();

        transform.Find("Reward").gameObject.SetActive(true);
        transform.Find("Skip").gameObject.SetActive(false);
        transform.Find("Timer").gameObject.SetActive(false);

        NetworkHelper.SendDwellerOrderTimeSkip(dwellerData.DwellerRef.GroupID, spendCrystal
                                             , GOAction.New(dwellerOrderWidget.gameObject).OnLive(() =>
                                               {
                                                   dwellerOrderWidget.ResetDwellerOrderView();
                                               }));
        dwellerOrderWidget.isRequestLock = true;
    }

    public void OnClickDwellerInfo()
    {
        // Passes both the owned data, which is null for a locked dweller, and the blueprint
        // record, so the detail popup always gets the dweller reference.
        DwellerDetailWidget detailDetailWidget = (ManagerBase<WidgetManager>.Instance.ShowWidget("Dweller Detail Widget") as DwellerDetailWidget);
        detailDetailWidget.myDwellerData = dwellerData;
        detailDetailWidget.dwellerRef = dwellerRef;
    }
}
