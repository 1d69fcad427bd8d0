/*
 * Drives a random-box opening screen in two classes. Each RandomBoxSlot shows one random-box
 * ticket from the avatar's ticket store inside a scroll view; a press shows a tooltip, and a
 * mostly vertical drag turns the slot into a drag-drop item. RandomBoxWidget rebuilds those slots
 * and a working panel from the avatar's current box. The panel shows either a chosen ticket
 * waiting to be opened, or a running box with a live countdown, a skip cost and a reward button.
 * The slots and the widget coordinate through isSlotDragging and the drag callbacks, and
 * requestLock lets only one open, skip or collect request be pending at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix.Blueprint;

public class RandomBoxSlot : MonoBehaviour
{
    public Ticket ticketRef;
    private UIScrollView scrollView;

    Vector3 startOffset;

    /// <summary>
    /// Wires the slot's UIDragScrollView to the shared scroll view so that dragging a slot scrolls
    /// the list. The slot is filled only when a RandomBox record has a TicketID equal to this
    /// ticket's ID.
    /// </summary>
    public void UpdateSlot(Ticket ticketRef, UIScrollView scrollView)
    {
        this.scrollView = scrollView; 
        this.ticketRef = ticketRef;

        transform.GetComponent<UIDragScrollView>().scrollView = scrollView;

        RandomBox randomBoxRef = null;
        foreach (var kv in BlueprintStorage.Instance.Tables.RandomBox.Records)
        {
            if (kv.Value.TicketID == ticketRef.ID)
            {
                randomBoxRef = kv.Value;
                break;
            }
        }
        // With no matching RandomBox record, the method returns early and the icon and quantity
        // keep whatever the prefab held.
        if (randomBoxRef == null)
            return;

        var count = ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.FindItemByRefID(ticketRef.ID);
        transform.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetTicketIconTextureByTicketRef(ticketRef);
        transform.Find("Qtys").GetComponent<UILabel>().text = count.ToString();
    }

    public void SwitchToDragView()
    {
        transform.FindChild("BG").gameObject.SetActive(false);
        transform.FindChild("Qtys").gameObject.SetActive(false);
    }

    /// <summary>
    /// Disables drag-drop on press so that a plain press shows the tooltip instead of starting a
    /// drag. It also records the scroll panel position that OnDrag springs back to, so PressSlot
    /// must run before OnDrag uses startOffset.
    /// </summary>
    public void PressSlot()
    {
        if (ManagerBase<UIManager>.Instance.IsCinematicMode()) return;

        transform.GetComponent<DragDropRandomBoxSlot>().enabled = false;
            
        startOffset = new Vector3(-scrollView.panel.finalClipRegion.x, scrollView.transform.localPosition.y, 0f);

        TooltipStorageItem tips = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem;
        tips.UpdateView(ticketRef.ID, this.transform, StorageType.Ticket, true);
    }

    public void ReleaseSlot()
    {
        if (ManagerBase<UIManager>.Instance.IsCinematicMode()) return;

        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
        transform.GetComponent<DragDropRandomBoxSlot>().enabled = false;
    }

    /// <summary>
    /// Dragging is refused while the avatar has a box in any state other than Closed. It is also
    /// refused while another slot is already being dragged.
    /// </summary>
    public void OnDrag()
    {
        var randomBox = ManagerBase<DataManager>.Instance.GetMyAvatar().RandomBox;
        if (randomBox != null && randomBox.State != QuavaRix.RandomBoxState.Closed)
            return;

        if (GetComponent<DragDropRandomBoxSlot>().enabled == false)
        {
            if (GetComponentInParent<RandomBoxWidget>().isSlotDragging == true)
                return;

            // Only a drag whose total vertical movement exceeds 50 units becomes a drag-drop. For
            // example, a drag of 30 units up keeps scrolling the list, while one of 60 units
            // starts dragging the slot. The one-shot handler springs the panel back to startOffset
            // and then clears onDragFinished completely, which also removes any other subscribers.
            if (UICamera.currentTouch.totalDelta.y > 50.0f)
            {
                scrollView.onDragFinished += delegate ()
                {
                    SpringPanel.Begin(scrollView.panel.cachedGameObject, startOffset, 8f);
                    scrollView.onDragFinished = null;
                };
                GetComponent<DragDropRandomBoxSlot>().enabled = true;
                GetComponent<DragDropRandomBoxSlot>().StartDragging();
            }
        }
    }
}

public class RandomBoxWidget : PopupBaseType1
{
    public GameObject boxSlot;
    public UIGrid uiGrid;
    public GameObject workingView;

    /// <summary>
    /// Set and cleared through OnDragStartSlot, OnDragReleaseSlot and SetNewRandomBox, and read by
    /// each slot's OnDrag to allow one drag at a time.
    /// </summary>
    public bool isSlotDragging = false;

    private QuavaRix.RandomBox currentBox;
    /// <summary>
    /// Set by OnClickOpen, OnClickSkipTime and OnClickReward. It is cleared only by ResetLayout and
    /// UpdateWorkinView, so a request blocks further clicks until the layout is refreshed.
    /// </summary>
    private bool requestLock = false;

    /// <summary>
    /// The ticket dropped onto the working panel and not yet opened. When it is null, the panel
    /// shows the drag hint and the Open button is disabled.
    /// </summary>
    private Ticket newRandomBox = null;

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnUpdateView()
    {
        ResetLayout();
    }

    /// <summary>
    /// Records the time the menu was opened, releases the request lock, and rebuilds every slot
    /// from the avatar's random-box tickets before refreshing the working panel.
    /// </summary>
    public void ResetLayout()
    {
        ManagerBase<DataManager>.Instance.GetLocal().SetData(PlayerLocalData.Key.Timestamp_RandomMenuOpen, ManagerBase<NetworkManager>.Instance.Now);

        requestLock = false;

        // destroy boxes
        var allSlot = new List<Transform>();
        // Children are copied to a list before destroying, so the grid's transform is not changed
        // while it is being enumerated.
        foreach (Transform child in uiGrid.transform)
        {
            allSlot.Add(child);
        }
        for (int i = 0; i < allSlot.Count; i++)
        {
            // Detaching comes before Destroy because Unity destroys objects only at the end of the
            // frame. Without it, the Reposition call below would still lay out the old slots.
            allSlot[i].parent = null;
            GameObject.Destroy(allSlot[i].gameObject);
            allSlot[i] = null;
        }
        
        this.currentBox = ManagerBase<DataManager>.Instance.GetMyAvatar().RandomBox;

        // With no running box and no ticket store, only the timer is reset to zero and no slots
        // are created.
        if (currentBox == null)
        {
            if(ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket == null || ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.Items == null)
            {
                workingView.transform.Find("Timer/Label").GetComponent<UILabel>().text = StringUtil.GetShortTimeSpanString(new System.TimeSpan(0), false);
                return;
            }
        }

        List<Ticket> randomBoxTicketRefs = new List<Ticket>();
        foreach (var kv in ManagerBase<DataManager>.Instance.GetMyAvatar().Ticket.Items)
        {
            if (kv.Value.TicketRef.Type != TicketType.RandomBox)
                continue;
            
            randomBoxTicketRefs.Add(kv.Value.TicketRef);
        }

        transform.Find("Child/Boxes/Empty").gameObject.SetActive(randomBoxTicketRefs.Count == 0);
        UIScrollView scrollView = uiGrid.transform.parent.GetComponent<UIScrollView>();
        for (int i = 0; i < randomBoxTicketRefs.Count; i++)
        {
            var slot = NGUITools.AddChild(uiGrid.gameObject, boxSlot);
            // Slots are named by their index, so they keep the order of the avatar's ticket
            // collection.
            slot.name = i.ToString();
            slot.GetComponent<RandomBoxSlot>().UpdateSlot(randomBoxTicketRefs[i], scrollView);
        }

        uiGrid.Reposition();

        UpdateWorkinView();
    }

    /// <summary>
    /// Stopping every coroutine first keeps more than one countdown from running after repeated
    /// refreshes.
    /// </summary>
    void UpdateWorkinView()
    {
        requestLock = false;
        StopAllCoroutines();

        UITexture tex = workingView.transform.Find("Item/Icon").GetComponent<UITexture>();
        UILabel label = workingView.transform.Find("Item/Label").GetComponent<UILabel>();

        // Idle state: the panel previews the selected ticket. Its CoolTime is passed as the
        // minutes argument of TimeSpan, so a CoolTime of 90 shows as 1 hour 30 minutes.
        if (currentBox == null || currentBox.State == QuavaRix.RandomBoxState.Closed)
        {
            tex.mainTexture = newRandomBox != null ? ResourceHelper.GetTicketIconTextureByTicketRef(newRandomBox) : null;
            label.text = newRandomBox != null ? string.Empty : BlueprintStorage.Instance.GetUIString("Tooltip_Drag");

            if (newRandomBox != null)
            {
                var CoolTime = BlueprintStorage.Instance.Tables.RandomBox[newRandomBox.ID].CoolTime;
                workingView.transform.Find("Timer/Label").GetComponent<UILabel>().text = StringUtil.GetShortTimeSpanString(new System.TimeSpan(0, CoolTime, 0), false);
            }
            else
            {
                workingView.transform.Find("Timer/Label").GetComponent<UILabel>().text = StringUtil.GetShortTimeSpanString(new System.TimeSpan(0), false);
            }

            workingView.transform.Find("Name/Label").GetComponent<UILabel>().text = newRandomBox != null ? newRandomBox.L10N().ExtName : "-";
            workingView.transform.Find("Open").gameObject.SetActive(true);
            workingView.transform.Find("Open").GetComponent<TButtonEnabler>().enableButton = !(newRandomBox == null);
            workingView.transform.Find("Skip").gameObject.SetActive(false);
            workingView.transform.Find("Reward").gameObject.SetActive(false);
        }
        else
        {
            // Running state: the box's RandomBoxRef is used directly as the key into the Ticket
            // table.
            var ticketRef = BlueprintStorage.Instance.Tables.Ticket[currentBox.RandomBoxRef];

            tex.mainTexture = ResourceHelper.GetTicketIconTextureByTicketRef(ticketRef);
            label.text = string.Empty;

            bool alreadyExpired = ManagerBase<NetworkManager>.Instance.Now >= currentBox.ExpireAt;
            workingView.transform.Find("Open").gameObject.SetActive(false);
            // Skip shows only for an Opened box whose timer has not expired. Reward shows once the
            // server time reaches ExpireAt. Before that, the countdown coroutine updates the
            // timer.
            workingView.transform.Find("Skip").gameObject.SetActive(currentBox.State == QuavaRix.RandomBoxState.Opened && !alreadyExpired);
            workingView.transform.Find("Reward").gameObject.SetActive(alreadyExpired);

            workingView.transform.Find("Name/Label").GetComponent<UILabel>().text = ticketRef.L10N().ExtName;
            workingView.transform.Find("Timer/Label").GetComponent<UILabel>().text = StringUtil.GetShortTimeSpanString(new System.TimeSpan(), false);

            if (!alreadyExpired)
                StartCoroutine(UpdateRemainingTime());
        }
    }

    public void OnClickClose()
    {
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }
    
    void OnNavigateBack()
    {
        OnClickClose();
    }

    public void OnClickOpen()
    {
        if (newRandomBox == null)
            return;

        if (requestLock == true)
            return;

        requestLock = true;

        NetworkHelper.SendRandomBoxOpen(newRandomBox.ID, GOAction.New(gameObject)
        .OnLive(()=>
        {
            ResetLayout();
        }));

        // The selection is cleared right after sending, without waiting for a response. The layout
        // is rebuilt in the OnLive callback.
        newRandomBox = null;
    }

    public void OnClickSkipTime()
    {
        if (requestLock == true)
            return;

        requestLock = true;
        // The crystal cost is computed from ExpireAt at the moment of the click, so it follows the
        // remaining time that the countdown displays.
        NetworkHelper.SendRandomBoxCoolTimeSkip(DataHelper.CalcCrystalOnSkipRandomBoxWaiting(currentBox.ExpireAt), GOAction.New(gameObject)
        .OnLive(()=> 
        { 
            ResetLayout(); 
        }));
    }

    public void OnClickReward()
    {
        if (requestLock == true)
            return;

        requestLock = true;
        newRandomBox = null;
        // No callback is passed here. The lock stays set until something calls ResetLayout, such
        // as RandomBoxRewardWidget.OnClickClose.
        NetworkHelper.SendRandomBoxRewardCollect(null);
    }

    /// <summary>
    /// Every 0.2 seconds, refreshes the remaining time and the skip cost. At zero or below, it
    /// switches the panel to the Reward state by calling UpdateWorkinView, which also stops this
    /// coroutine.
    /// </summary>
    IEnumerator UpdateRemainingTime()
    {
        var timeLabel = workingView.transform.Find("Timer/Label").GetComponent<UILabel>();
        var crystalLabel = workingView.transform.Find("Skip/Qty").GetComponent<UILabel>();

        while (true)
        {
            var timespan = currentBox.ExpireAt - ManagerBase<NetworkManager>.Instance.Now;

            timeLabel.text = StringUtil.GetShortTimeSpanString(timespan, false);
            crystalLabel.text = DataHelper.CalcCrystalOnSkipRandomBoxWaiting(currentBox.ExpireAt).ToString();

            if (timespan <= System.TimeSpan.Zero)
            {
                UpdateWorkinView();
                yield break;
            }
            
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void OnDragStartSlot()
    {
        isSlotDragging = true;
    }

    /// <summary>
    /// Only previews the icon while a ticket hovers over the panel. The selection is committed by
    /// SetNewRandomBox and cleared by HidePossibleSlot.
    /// </summary>
    public void ShowPossibleSlot(GameObject slot)
    {
        Ticket tik = slot.GetComponent<RandomBoxSlot>().ticketRef;
        workingView.transform.Find("Item/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetTicketIconTextureByTicketRef(tik);
    }

    public void HidePossibleSlot()
    {
        newRandomBox = null;
        workingView.transform.Find("Item/Icon").GetComponent<UITexture>().mainTexture = null;
    }

    public void OnDragReleaseSlot()
    {
        isSlotDragging = false;
    }

    /// <summary>
    /// Ends the drag, stores the dropped slot's ticket as the box to open, and redraws the panel so
    /// that Open becomes enabled.
    /// </summary>
    public void SetNewRandomBox(GameObject slot)
    {
        isSlotDragging = false;
        newRandomBox = slot.GetComponent<RandomBoxSlot>().ticketRef;

        UpdateWorkinView();
    }
}
