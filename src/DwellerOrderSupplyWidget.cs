/*
 * Supply popup for one dweller's order. In order mode, the top grid lists the dweller's specialty
 * items as draggable slots. Dropping one records its Stuff ID in orderedStuff, and every add or
 * remove rebuilds the view so stock counts and bottom order cells stay in step. In reward mode,
 * the bottom cells show the existing order's reward list and the button collects it. The caller
 * sets dwellerRefId, dwellerData and isRewardMode after showing the popup. Supply and collect
 * requests check and set the list widget's isRequestLock and refresh that widget when the reply
 * arrives.
 */
using System;
using System.Collections.Generic;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class DwellerOrderSupplyWidget : PopupBaseType1
{
    public GameObject supplySlotPrefab;
    public UIGrid gridT;
    public UIGrid gridB;
    public int dwellerRefId;
    public DwellerData dwellerData;

    public bool isRequestLock;
    public bool isSlotDragging;
    public bool isRewardMode;

    private List<int> orderedStuff = new List<int>();

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnUpdateView()
    {
        UpdateView();
    }

    private void UpdateView()
    {
        UIScrollView tScroll = gridT.transform.parent.GetComponent<UIScrollView>();

        // Children are gathered first and then detached before Destroy. Destroy only takes effect
        // later in the frame, so without detaching, Reposition below would still lay out the old
        // slots.
        List<Transform> prevChilds = new List<Transform>();
        foreach (Transform child in gridT.transform)
        {
            prevChilds.Add(child);
        }
        for (int i = 0; i < prevChilds.Count; i++)
        {
            prevChilds[i].parent = null;
            Destroy(prevChilds[i].gameObject);
            prevChilds[i] = null;
        }

        QuavaRix.Blueprint.Dweller dwellerRef = BlueprintStorage.Instance.Tables.Dweller[dwellerRefId];

        List<Stuff> specialtyItems = new List<Stuff>();
        // Specialty items are the DwellerOrder records whose ID appears in the dweller's
        // DwellerOrderStuff, and the same ID keys the Stuff table. They follow the table's record
        // order.
        foreach (KeyValuePair<int, QuavaRix.Blueprint.DwellerOrder> keyValue in BlueprintStorage.Instance.Tables.DwellerOrder.Records)
        {
            if (dwellerRef.DwellerOrderStuff.Contains(keyValue.Value.ID))
            {
                specialtyItems.Add(BlueprintStorage.Instance.Tables.Stuff[keyValue.Value.ID]);
            }
        }

        for (int i = 0; i < specialtyItems.Count; i++)
        {
            GameObject itemSlot = NGUITools.AddChild(gridT.gameObject, supplySlotPrefab);
            // Names are two-digit indices, so 0 becomes "00" and the names sort in list order.
            itemSlot.name = i.ToString("D2");
            int ordered = 0;
            if (orderedStuff != null)
                ordered = orderedStuff.FindAll(obj => obj == specialtyItems[i].ID).Count;

            itemSlot.GetComponent<DwellerOrderSupplySlot>().UpdateView(specialtyItems[i], tScroll, ordered, isRewardMode);
        }

        gridT.Reposition();

        if(isRewardMode)
        {
            // Bottom cells take the server order's RewardList, and cells past its length get 0. If
            // the order or its list is missing, the cells keep their previous contents.
            QuavaRix.DwellerOrder order = ManagerBase<DataManager>.Instance.GetTown().DwellerOrders.Find(obj => obj.DwellerGroupRef == dwellerData.DwellerRef.GroupID);
            if (order != null && order.RewardList != null)
            {
                for (int i=0; i < gridB.transform.childCount; ++i)
                {
                    Transform orderSlot = gridB.transform.GetChild(i);
                    if(order.RewardList.Count > i)
                    {
                        orderSlot.GetComponent<DwellerOrderCellSlot>().SetCellSlot(i, order.RewardList[i], dwellerRef, isRewardMode);
                    }
                    else
                    {
                        orderSlot.GetComponent<DwellerOrderCellSlot>().SetCellSlot(i, 0, dwellerRef, isRewardMode);
                    }
                }
            }
        }
        else
        {
            // Cells fill in the order items were added. For example, two ordered items fill cells
            // 0 and 1, and every later cell gets 0.
            for (int i=0; i < gridB.transform.childCount; ++i)
            {
                Transform orderSlot = gridB.transform.GetChild(i);
                if (orderedStuff.Count > i)
                {
                    orderSlot.GetComponent<DwellerOrderCellSlot>().SetCellSlot(i, orderedStuff[i], dwellerRef, isRewardMode);
                }
                else
                {
                    orderSlot.GetComponent<DwellerOrderCellSlot>().SetCellSlot(i, 0, dwellerRef, isRewardMode);
                }
            }
        }

        if(!isRewardMode)
            transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = orderedStuff.Count > 0 ? true : false;
        else
            transform.Find("Child/Button").GetComponent<TButtonEnabler>().enableButton = true;

        transform.Find("Child/Button/Label").gameObject.SetActive(!isRewardMode);
        transform.Find("Child/Button/LabelR").gameObject.SetActive(isRewardMode);

        HideGuideTooltip();
    }

    public void OnClickClose()
    {
        Hide();
    }

    void OnNavigateBack()
    {
        OnClickClose();
    }

    public void OnClickSupplyButton()
    {
        if (isRewardMode)
        {
            var dwellerOrderWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerOrderWidget>("Dweller Order Widget");
            if (dwellerOrderWidget == null || dwellerOrderWidget.isRequestLock)
                return;

            // Collect closes the popup right after sending; the list refresh happens in the reply
            // callback.
            StopAllCoroutines();
            NetworkHelper.SendDwellerOrderCollect(dwellerData.DwellerRef.GroupID,
                                                  GOAction.New(dwellerOrderWidget.gameObject).OnLive(() =>
                                                  {
                                                      dwellerOrderWidget.ResetDwellerOrderView();
                                                  }));
            dwellerOrderWidget.isRequestLock = true;

            OnClickClose();
        }
        else
        {
            // A running dweller needs a Yes first. SendDwellerActionStop is then sent, and
            // SendSupply runs in its OnAlways callback. No sends nothing.
            if (dwellerData.ActionState == DwellerActionState.Running)
            {
                var questionWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Question Widget") as QuestionWidget;
                questionWidget.questionText = StringUtil.GetUIString("Dweller_Order_StopAction_Supply");
                questionWidget.resultCallback = GOAction<QuestionResult>.New(gameObject).OnLive((result) =>
                {
                    if (result == QuestionResult.Yes)
                        NetworkHelper.SendDwellerActionStop(dwellerData.GroupID, dwellerData.DwellerRef.ID, GOAction.New().OnAlways(() =>
                        {
                            SendSupply();
                        }), false);
                });
            }
            else
                SendSupply();
        }
    }

    private void SendSupply()
    {
        DwellerOrderWidget dwellerOrderWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerOrderWidget>("Dweller Order Widget");
        // The lock is checked again here because SendSupply can also run later from the
        // stop-action callback.
        if(dwellerOrderWidget == null || dwellerOrderWidget.isRequestLock)
        {
            return;
        }

        NetworkHelper.SendDwellerOrderSupply(dwellerData.DwellerRef.GroupID, orderedStuff, 
                                             GOAction.New(dwellerOrderWidget.gameObject).OnLive(() =>
                                             {
                                                 dwellerOrderWidget.ResetDwellerOrderView();
                                             }));
        dwellerOrderWidget.isRequestLock = true;
        OnClickClose();
    }

    public void ShowGuideTooltip(Transform target)
    {
        var tooltipTransform = transform.Find("Child/Tooltip");
        if (tooltipTransform == null)
            return;

        tooltipTransform.gameObject.SetActive(true);

        if (target != null)
        {
            var targetTransform = tooltipTransform.Find("Child");
            targetTransform.position = target.position;
            // The tooltip's Child is placed at the target's world position, then shifted by (180,
            // 70) in local units.
            targetTransform.localPosition += new Vector3(180, 70);
        }
    }

    public void HideGuideTooltip()
    {
        transform.Find("Child/Tooltip").gameObject.SetActive(false);
    }

    public void OnClickHandFriend()
    {
        Hide();

        // Selects tab index 3 of the social tabs before the friend widget opens.
        ManagerBase<UIManager>.Instance.SetTabIndex(UITabs.Social, 3);
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateGUIView("Friend Widget", GUIViewOption.Default | GUIViewOption.NoDim | GUIViewOption.CloseOnTouchBG, null));
    }

    public void OnClickBuySpecialty()
    {
        Hide();

        ManagerBase<UIManager>.Instance.ChangeToGUIView("Prop Store Widget", GUIViewOption.Default, null);
    }

    public void AddDwellerOrder(GameObject slot)
    {
        // Each drop appends one entry, so the same ID can appear several times; list order decides
        // which bottom cell each item fills.
        orderedStuff.Add(slot.GetComponent<DwellerOrderSupplySlot>().itemRef.ID);
        UpdateView();
    }

    public void RemoveDwellerOrder(int removeRefId)
    {
        // List.Remove takes out only the first matching ID, so one copy leaves per call. A missing
        // ID changes nothing but still rebuilds the view.
        orderedStuff.Remove(removeRefId);
        UpdateView();
    }

    public void ShowPossibleSlot(GameObject slot)
    {
        // No preview once the order already holds DwellerOrderSlotCount items.
        if (orderedStuff.Count >= dwellerData.DwellerRef.DwellerOrderSlotCount)
            return;

        Stuff tempRef = slot.GetComponent<DwellerOrderSupplySlot>().itemRef;
        // The next free cell is found by the name count + 1. For example, with 2 items ordered it
        // is the child named "3". A missing name leaves the cells unchanged.
        Transform nextSlot = gridB.transform.Find((orderedStuff.Count + 1).ToString());
        if (nextSlot == null)
            return;

        nextSlot.Find("On/Supply").gameObject.SetActive(false);
        nextSlot.Find("On/Item").gameObject.SetActive(true);
        nextSlot.Find("On/Item/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName(tempRef.Name);
    }

    public void HidePossibleSlot()
    {
        if (orderedStuff.Count >= dwellerData.DwellerRef.DwellerOrderSlotCount)
            return;

        // Resets the same cell that ShowPossibleSlot filled, so orderedStuff must not change
        // between the two calls.
        Transform nextSlot = gridB.transform.Find((orderedStuff.Count + 1).ToString());
        if (nextSlot == null)
            return;

        nextSlot.Find("On/Supply").gameObject.SetActive(true);
        nextSlot.Find("On/Item").gameObject.SetActive(false);
        nextSlot.Find("On/Item/Icon").GetComponent<UITexture>().mainTexture = null;
    }

    public void OnDragStartSlot()
    {
        // DwellerOrderSupplySlot.OnDrag reads this flag to keep a second slot from starting a
        // drag.
        isSlotDragging = true;
    }

    public void OnDragReleaseSlot()
    {
        isSlotDragging = false;
    }
}
