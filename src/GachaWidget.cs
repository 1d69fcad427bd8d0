/*
 * Runs a 12-box gacha board. Start reads the avatar's gacha state and then either requests a
 * renewal or draws the slots, buttons and pick history, and it starts the idle light loops.
 * OnClickStart checks tickets, swaps the idle coroutines for spinning ones and sends the pick
 * request. The reply stores the won box and its rewards through SetRewardData, and PlaySlotAnim
 * steps a light around the board until it slows onto that box, shows the rewards, calls
 * OnRefreshData and restarts the idle loops. boxNo, selectedSlotBoxNo and selectedSlot are shared
 * by the coroutines and the network callback.
 */
using Blueprint = QuavaRix.Blueprint;

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GachaWidget : PopupBaseType1
{
    /// <summary>
    /// Spin tuning: playSec is the deceleration time, maxSpeed and minSpeed bound the steps per
    /// second, curSpeed is rewritten every frame by PlaySlotAnim, and the spin may stop only once
    /// curSpeed is at most minSpeed + breakSpeed (2 with these defaults).
    /// </summary>
    public float playSec = 3.0f;
    public float maxSpeed = 10.0f;
    public float minSpeed = 1.0f;
    public float curSpeed = 1.0f;
    public float breakSpeed = 1.0f;
    /// <summary>
    /// Durations of a single light fade: the Play values are used while spinning, the Wait values
    /// while idle.
    /// </summary>
    public float slotLightPlaySpeed = 0.2f;
    public float frameLightPlaySpeed = 0.5f;
    public float slotLightWaitSpeed = 0.7f;
    public float frameLightWaitSpeed = 0.5f;

    public GameObject historyPrefab;
    public GameObject slotPrefab;

    private float originalFixedDeltaTime;
    private MyAvatarData avatarData;
    private AssetArgs assetArgs;
    private List<QuavaRix.MailChangeBase> mailChangeList;

    /// <summary>
    /// Grid cell (column, row) for box numbers 1 to 12, indexed by BoxNo - 1, walking clockwise
    /// round the border of a 4 by 4 grid from the top-left. UpdateSlots multiplies by xPadding and
    /// yPadding, so box 5 gives (3, 1) and the local position (450, -120).
    /// </summary>
    int[,] slotPos = new int[12, 2] { { 0, 0 }, { 1, 0 }, { 2, 0 }, { 3, 0 }, { 3, 1 }, { 3, 2 }, { 3, 3 }, { 2, 3 }, { 1, 3 }, { 0, 3 }, { 0, 2 }, { 0, 1 } };

    private Transform btnStart;
    private Transform btnClose;
    private Transform btnRestart;
    private Transform btnChallenge;
    private Transform slots;
    private Transform lights;
    private Transform historyView;
    private Transform selectedSlot;
    /// <summary>
    /// Box the light sits on. It starts at 0, so the first idle step lands on box 1.
    /// </summary>
    private int selectedSlotBoxNo;
    /// <summary>
    /// Box chosen by the server. OnClickStart sets it to 0 so the spin cannot stop until
    /// SetRewardData supplies the real number.
    /// </summary>
    private int boxNo;
    /// <summary>
    /// Name for the next history entry. AddHistory counts it down from 99, and UpdateNoti sets it
    /// back to 99 when it clears the list.
    /// </summary>
    private int historyIndex = 99;
    private Coroutine frameAnim;
    private Coroutine slotAnim;

    private const int xPadding = 150;
    private const int yPadding = -120;

    /// <summary>
    /// Newest notification already added to the history, so UpdateNoti appends only later ones.
    /// </summary>
    private QuavaRix.GachaChangePick lastNoti = null;

    protected override void Start()
    {
        base.Start();
        this.btnStart = transform.Find("Panel/Left/BtnStart");
        this.btnClose = transform.Find("Panel/Close");
        this.btnRestart = transform.Find("Panel/Left/BtnRestart");
        this.btnChallenge = transform.Find("Panel/Left/BtnChallenge");
        this.lights = transform.Find("Panel/Left/Lights");
        this.slots = transform.Find("Panel/Left/Slots");
        this.historyView = transform.Find("Panel/Right/HistoryView");

        SetupViewTransform(transform.Find("Panel"));

        // The fixed timestep is lowered while this widget exists, and OnDestroy puts the saved
        // value back.
        originalFixedDeltaTime = Time.fixedDeltaTime;
        Time.fixedDeltaTime = 0.001f;
        avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        // A missing gacha, four or more picks or an expired board leads to a renewal request with
        // every button hidden. UpdateView is skipped because every update method reads
        // avatarData.Gacha, which may be null here.
        if (avatarData.Gacha == null || avatarData.Gacha.PickCount >= 4 || avatarData.Gacha.ExpireAt < ManagerBase<NetworkManager>.Instance.Now)
        {
            NetworkHelper.SendGachaRenew();
            this.btnRestart.gameObject.SetActive(false);
            this.btnChallenge.gameObject.SetActive(false);
            this.btnStart.gameObject.SetActive(false);
        }
        else
        {
            UpdateView();
        }

        // Clears any running coroutine and keeps handles to the two idle loops, so OnClickStart
        // can stop exactly these.
        StopAllCoroutines();
        frameAnim = StartCoroutine(WaitFrameAnim());
        slotAnim = StartCoroutine(WaitSlotAnim());

        ManagerBase<SoundManager>.Instance.PlayBackground(0, "BGM-Gacha", 0.3f);
        ManagerBase<SoundManager>.Instance.StopAmbience();
    }

    /// <summary>
    /// Close, back navigation and the history spring are enabled only after the expand ends.
    /// </summary>
    protected override void OnEndExpand()
    {
        this.btnClose.gameObject.SetActive(true);
        this.gameObject.GetComponent<TBackNavigation>().enabled = true;
        this.historyView.GetComponent<SpringPanel>().enabled = true;
    }

    protected override void OnEndShrink()
    {
        ManagerBase<SoundManager>.Instance.PlayBgmAndAmbienceSound();
    }

    /// <summary>
    /// All three steps read avatarData.Gacha, so it must be non-null when this is called.
    /// </summary>
    public void UpdateView()
    {
        UpdateSlots();
        UpdateButton();
        UpdateNoti();
    }

    /// <summary>
    /// Re-enables the close button and back navigation that OnClickStart disabled, which also makes
    /// IsRunning return false, and then redraws.
    /// </summary>
    public void OnRefreshData()
    {	
        this.btnClose.gameObject.SetActive(true);
        this.gameObject.GetComponent<TBackNavigation>().enabled = true;

        UpdateView();
    }

    private void UpdateSlots()
    {
        // Slots are created when missing and named by box number, so later calls find and reuse
        // them. BoxNo must be 1 to 12 to index slotPos.
        List<QuavaRix.GachaBox> gachaBoxes = avatarData.Gacha.BoxList;
        foreach (QuavaRix.GachaBox box in gachaBoxes)
        {
            Transform slot = slots.Find(box.BoxNo.ToString());
            if (slot == null)
            {
                slot = NGUITools.AddChild(this.slots.gameObject, this.slotPrefab).transform;
                slot.gameObject.name = box.BoxNo.ToString();
                slot.localPosition = new Vector3(slotPos[box.BoxNo - 1, 0] * xPadding, slotPos[box.BoxNo - 1, 1] * yPadding);
            }
            slot.GetComponent<GachaSlot>().UpdateSlot(box.BoxNo, box.BoxState, box.ItemType, box.ItemRef, box.ItemCount, box.DisplayGrade);
        }
    }

    private void UpdateButton()
    {
        // Button sets: no picks yet or expired gives start only, 1 to 3 picks give start and
        // restart, and 4 or more give challenge only.
        if (avatarData.Gacha.PickCount == 0 || avatarData.Gacha.ExpireAt < ManagerBase<NetworkManager>.Instance.Now)
        {
            this.btnRestart.gameObject.SetActive(false);
            this.btnChallenge.gameObject.SetActive(false);
            this.btnStart.gameObject.SetActive(true);
        }
        else if (avatarData.Gacha.PickCount < 4)
        {
            this.btnRestart.gameObject.SetActive(true);
            this.btnChallenge.gameObject.SetActive(false);
            this.btnStart.gameObject.SetActive(true);
        }
        else
        {
            this.btnRestart.gameObject.SetActive(false);
            this.btnChallenge.gameObject.SetActive(true);
            this.btnStart.gameObject.SetActive(false);
        }

        // The cost and ticket labels are refreshed only while the start button is shown.
        if (!btnStart.gameObject.activeSelf)
        {
            return;
        }

        // The cost row is for the next pick, so PickCount 2 reads row 3. The owned gacha tickets
        // are summed over all matching items.
        var gachaCost = BlueprintStorage.Instance.Tables.GachaCost[avatarData.Gacha.PickCount + 1];
        List<TicketItemData> ticketItems = new List<TicketItemData>();
        avatarData.Ticket.FindItemByRefType(QuavaRix.Blueprint.TicketType.Gacha, ticketItems);

        int ticketCount = 0;
        foreach (var item in ticketItems)
        {
            ticketCount += item.Count;
        }

        this.transform.Find("Panel/Left/Ticket/Number").GetComponent<UILabel>().text = ticketCount.ToString();
        this.btnStart.Find("Ticket/Qty").GetComponent<UILabel>().text = NumberExternsions.ToNumberString(gachaCost.TicketCount);
        // The cost turns red when the owned tickets fall short of it.
        this.btnStart.Find("Ticket/Qty").GetComponent<UILabel>().color = gachaCost.TicketCount > ticketCount ? Color.red : Color.white;
    }

    public void UpdateNoti()
    {
        // The history is built only while the widget is expanded.
        if (!IsExpanded())
        {
            return;
        }

        var fullNotis = ManagerBase<DataManager>.Instance.GetMyAvatar().GachaNoti;

        // -1 when lastNoti is null or not found, so the loop below starts from the first entry.
        int lastShow = fullNotis.FindIndex(obj => obj != null && obj.Equals(lastNoti));
        // Reset path: clears the history entries, forgets lastNoti and redraws through UpdateView,
        // which calls this method again with historyIndex 99 and lastShow -1. With historyIndex at
        // 99, the reset needs more than 99 entries after the last shown one.
        if (historyIndex < fullNotis.Count - lastShow)
        {
            historyIndex = 99;
            lastNoti = null;
            NGUITools.DestroyChildren(historyView.FindChild("Slots"));
            UpdateView();
            return;
        }

        // Appends only entries after the last shown one and skips nulls. lastNoti moves forward so
        // the next call continues from there.
        for (int i = lastShow + 1; i < fullNotis.Count; i++)
        {
            QuavaRix.GachaChangePick noti = fullNotis[i];
            if (noti == null)
            {
                continue;
            }
            AddHistory(noti);
            lastNoti = noti;
        }
        // The table is repositioned once, after all entries are added.
        this.historyView.FindChild("Slots").GetComponent<UITable>().Reposition();
    }

    protected override void OnDestroy()
    {
        // Restores the timestep that Start lowered.
        Time.fixedDeltaTime = originalFixedDeltaTime;
    }

    private void ShowRewardItem()
    {
        // The reward tooltip is anchored at the screen point of the slot the spin stopped on,
        // which PlaySlotAnim sets. Assets are run only when non-empty, and mail only when a list
        // arrived.
        Vector2 tooltipScreenPosition = GUIUtil.UIWorldToUIScreenPoint(selectedSlot.position);
        if (!assetArgs.IsEmpty())
        {
            JobHelper.Run(Jobs.AcquireAssets(tooltipScreenPosition, this.assetArgs, false));
        }
        if (mailChangeList != null)
        {
            JobHelper.Push(Jobs.AcquireMail(tooltipScreenPosition, this.mailChangeList));
        }
    }

    /// <summary>
    /// Stores the pick result from the network callback. PlaySlotAnim checks boxNo every frame to
    /// decide where to stop, and ShowRewardItem uses the other two.
    /// </summary>
    public void SetRewardData(int boxNo, AssetArgs assetArgs, List<QuavaRix.MailChangeBase> mailChangeList)
    {
        this.boxNo = boxNo;
        this.assetArgs = assetArgs;
        this.mailChangeList = mailChangeList;
    }

    private IEnumerator WaitFrameAnim()
    {
        // Idle frame loop: each second it fades either the odd-named or the even-named lights,
        // starting with the odd ones. Child names must parse as integers.
        bool oddOn = false;
        while (true)
        {
            foreach (Transform child in lights)
            {
                foreach (Transform childChild in child)
                {
                    // == binds tighter than ^, so this reads (name is odd) XOR oddOn.
                    bool turnOn = Int32.Parse(childChild.name) % 2 == 1 ^ oddOn;
                    if (turnOn)
                    {
                        var tween = GOHelper.GetComponent<TweenAlpha>(childChild.FindChild("Light").gameObject);
                        tween.ResetToBeginning();
                        tween.duration = this.frameLightWaitSpeed;
                        tween.Play(turnOn);
                    }
                }
            }
            oddOn = !oddOn;
            yield return new WaitForSeconds(1.0f);
        }
    }

    private IEnumerator PlayFrameAnim()
    {
        // Spinning chase: every 0.1 s it fades the child named index + 1 in each group, cycling
        // through names 1 to 9.
        int index = 0;
        while (true)
        {
            foreach (Transform child in lights)
            {
                foreach (Transform childChild in child)
                {
                    bool turnOn = Int32.Parse(childChild.name) == index + 1;
                    if (turnOn)
                    {
                        var tween = GOHelper.GetComponent<TweenAlpha>(childChild.FindChild("Light").gameObject);
                        tween.ResetToBeginning();
                        tween.duration = this.frameLightPlaySpeed;
                        tween.Play(turnOn);
                    }
                }
            }

            index = (index + 1) % 9;
            yield return new WaitForSeconds(0.1f);
        }
    }

    private IEnumerator WaitSlotAnim()
    {
        while (true)
        {
            // Steps to the next box every 0.7 s, wrapping 12 to 1.
            int newSlot = selectedSlotBoxNo % 12 + 1;
            foreach (Transform child in slots)
            {
                int childNumber = Int32.Parse(child.name);
                if (childNumber == newSlot)
                {
                    bool turnOn = (childNumber == newSlot);
                    var tween = GOHelper.GetComponent<TweenAlpha>(child.FindChild("Light").gameObject);
                    tween.ResetToBeginning();
                    tween.duration = this.slotLightWaitSpeed;
                    tween.Play(turnOn);
                }
            }
            selectedSlotBoxNo = newSlot;
            yield return new WaitForSeconds(0.7f);
        }
    }

    private IEnumerator PlaySlotAnim(List<QuavaRix.GachaBox> gachaBoxes)
    {
        float totalDelta = 0.0f;
        float lastDelta = 0.0f;
        while (true)
        {
            // Stop rule: the light must be on the server's box and the speed must have dropped to
            // minSpeed + breakSpeed or less. While boxNo is 0, no box matches.
            if (boxNo == selectedSlotBoxNo && curSpeed <= minSpeed + breakSpeed)
            {
                break;
            }

            totalDelta += Time.deltaTime;
            // Progress is clamped to 1 after playSec. Subtracting the curve value from maxSpeed +
            // minSpeed mirrors it within that range, so a curve rising from minSpeed to maxSpeed
            // gives a speed falling from maxSpeed to minSpeed.
            curSpeed = maxSpeed + minSpeed - MathFunctions.TweenCurve(LeanTweenType.easeOutQuart, minSpeed, maxSpeed, Mathf.Min(totalDelta, playSec) / playSec);

            lastDelta += Time.deltaTime;
            // One step for each 1 / curSpeed seconds of gathered time, several in one frame if
            // needed: a step every 0.1 s at speed 10 and every second at speed 1.
            while (lastDelta - (1.0f / curSpeed) > 0.0f)
            {
                lastDelta -= (1.0f / curSpeed);
                int newSlot = selectedSlotBoxNo;
                // Skips boxes whose state is Closed. The target box ends the search even if
                // closed.
                do
                {
                    newSlot = newSlot % 12 + 1;
                } while (boxNo != newSlot && avatarData.Gacha.BoxList.Find(o => { return o.BoxNo == newSlot; }).BoxState == QuavaRix.GachaBoxState.Closed);

                foreach (Transform child in slots)
                {
                    int childNumber = Int32.Parse(child.name);
                    if (childNumber == newSlot)
                    {
                        bool turnOn = childNumber == newSlot;
                        if (turnOn)
                        {
                            ManagerBase<SoundManager>.Instance.PlayUI(0, "2D-Gacha-Step", 0.6f, false);
                            var tween = GOHelper.GetComponent<TweenAlpha>(child.FindChild("Light").gameObject);
                            tween.ResetToBeginning();
                            tween.duration = this.slotLightPlaySpeed;
                            tween.Play(turnOn);
                            // Kept for ShowRewardItem and the flashing below.
                            selectedSlot = child;
                            break;
                        }
                    }
                }
                selectedSlotBoxNo = newSlot;
            }
            yield return null;
        }

        // Once stopped, the chase ends, and the chosen slot and all frame lights flash three
        // times, half a second apart.
        StopCoroutine(frameAnim);
        var selectedLightAnim = GOHelper.GetComponent<TweenAlpha>(selectedSlot.FindChild("Light").gameObject);
        selectedLightAnim.from = 0f;
        selectedLightAnim.to = 1f;
        selectedLightAnim.duration = 0.3f;
        for (int i = 0; i < 3; ++i)
        {
            yield return new WaitForSeconds(0.5f);
            selectedLightAnim.ResetToBeginning();
            selectedLightAnim.duration = i < 3 ? this.slotLightPlaySpeed : 1f;
            selectedLightAnim.Play(true);

            foreach (Transform child in lights)
            {
                foreach (Transform childChild in child)
                {
                    TweenAlpha tween = GOHelper.GetComponent<TweenAlpha>(childChild.FindChild("Light").gameObject);
                    tween.ResetToBeginning();
                    tween.duration = i < 3 ? this.frameLightPlaySpeed : 1f;
                    tween.Play(true);
                }
            }
        }
        ManagerBase<SoundManager>.Instance.PlayUI(0, "2D-Gacha-Stop", 0.2f, false);
        ShowRewardItem();
        yield return new WaitForSeconds(1.0f);

        // One second after the rewards show, the controls come back and the idle loops restart.
        // The slotAnim handle is replaced because this coroutine is ending.
        OnRefreshData();
        frameAnim = StartCoroutine(WaitFrameAnim());
        slotAnim = StartCoroutine(WaitSlotAnim());
    }

    private void AddHistory(QuavaRix.GachaChangePick noti)
    {
        if (historyView == null)
        {
            return;
        }

        // An entry is a history prefab with a slot prefab under its Child/Item node. The slot is
        // filled first so its itemName and displayGrade can be passed to the history row.
        GameObject gachaHistorySlot = NGUITools.AddChild(historyView.FindChild("Slots").gameObject, historyPrefab);
        GameObject gachaSlot = NGUITools.AddChild(gachaHistorySlot.transform.Find("Child/Item").gameObject, slotPrefab);
        GachaSlot slotComponent = gachaSlot.GetComponent<GachaSlot>();
        if (slotComponent == null)
        {
            return;
        }
        slotComponent.UpdateSlot(0, QuavaRix.GachaBoxState.Opened, noti.ItemType, noti.ItemRef, noti.ItemCount, noti.DisplayGrade);
        gachaHistorySlot.GetComponent<GachaHistorySlot>().UpdateSlot(historyView.GetComponent<UIScrollView>(), noti.AvatarId, noti.Nickname, slotComponent.itemName, slotComponent.displayGrade);
        // Post-decrement, so the first entry is named 99 and the next 98.
        gachaHistorySlot.name = (historyIndex--).ToString();
    }

    public void OnClickStart()
    {
        if (!IsExpanded())
        {
            return;
        }

        var gachaCost = BlueprintStorage.Instance.Tables.GachaCost[avatarData.Gacha.PickCount + 1];
        List<TicketItemData> ticketItems = new List<TicketItemData>();
        avatarData.Ticket.FindItemByRefType(QuavaRix.Blueprint.TicketType.Gacha, ticketItems);

        int ticketCount = 0;
        foreach (var item in ticketItems)
        {
            ticketCount += item.Count;
        }

        // A pick needs a positive cost and enough tickets. Otherwise the ticket shop opens.
        bool isConsumeable = gachaCost.TicketCount > 0 && (ticketCount >= gachaCost.TicketCount);

        if (isConsumeable)
        {
			// Hiding close also makes IsRunning return true until OnRefreshData.
			btnStart.gameObject.SetActive(false);
			btnClose.gameObject.SetActive(false);
			btnChallenge.gameObject.SetActive(false);
			btnRestart.gameObject.SetActive(false);

            gameObject.GetComponent<TBackNavigation>().enabled = false;

            StopCoroutine(frameAnim);
            StopCoroutine(slotAnim);
            boxNo = 0;
            frameAnim = StartCoroutine(PlayFrameAnim());
            slotAnim = StartCoroutine(PlaySlotAnim(avatarData.Gacha.BoxList));

            // The OnLive handler stores the pick for the running spin. The OnDead handler applies
            // mail and asset changes directly through jobs instead. Both log the pick.
            NetworkHelper.SendGachaStart(GOAction<QuavaRix.GachaPickAck>.New(gameObject).OnLive(
            (QuavaRix.GachaPickAck po) =>
            {
                AssetArgs aargs = AssetArgs.New()
                .Set(po.MoneyChangeList)
                .Set(po.BarnChangeList)
                .Set(po.SiloChangeList)
                .Set(po.ClothBagChangeList)
                .Set(po.FurnitureChangeList)
                .Set(po.ArtifactChangeList)
                .Set(po.TicketChangeList);

                SetRewardData(po.BoxNo, aargs, po.MailChangeList);

				JobHelper.Run(() =>
				{
					ManagerBase<EventLogManager>.Instance.OnGachaPick(aargs, po.MailChangeList);
				});
            }).OnDead(
            (QuavaRix.GachaPickAck po) =>
            {
                AssetArgs aargs = AssetArgs.New()
                .Set(po.MoneyChangeList)
                .Set(po.BarnChangeList)
                .Set(po.SiloChangeList)
                .Set(po.ClothBagChangeList)
                .Set(po.FurnitureChangeList)
                .Set(po.ArtifactChangeList)
                .Set(po.TicketChangeList);

                JobHelper.RunIf(po.MailChangeList, Jobs.ApplyMailChange(po.MailChangeList));
                JobHelper.RunIf(!aargs.IsEmpty(), Jobs.ApplyAssets(aargs));

				JobHelper.Run(() =>
				{
					ManagerBase<EventLogManager>.Instance.OnGachaPick(aargs, po.MailChangeList);
				});

            })
            );
        }
        else
        {
            // Hides this view and opens the ticket shop on its gacha tab.
            viewTransform.gameObject.SetActive(false);
            ManagerBase<UIManager>.Instance.ChangeToGUIView("Ticket Shop Widget", GUIViewOption.Default, (widget) =>
            {
                (widget as TicketShopWidget).ShopType = QuavaRix.Blueprint.TicketShopType.Gacha;
            }
            );
        }
    }

    public void OnClickClose()
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Gacha");

        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    void OnNavigateBack()
    {
        OnClickClose();
    }

    public void OnClickRefresh()
    {
        // Ignored in tutorial mode. Otherwise all three buttons are hidden before the renewal
        // request is sent.
        if (ManagerBase<UIManager>.Instance.IsTutorialMode())
        {
            return;
        }

        this.btnChallenge.gameObject.SetActive(false);
        this.btnRestart.gameObject.SetActive(false);
        this.btnStart.gameObject.SetActive(false);

        NetworkHelper.SendGachaRenew();
    }

    public bool IsRunning()
    {
        // A spin counts as running while the close button is hidden.
        return !this.btnClose.gameObject.activeSelf;
    }

    public void OnClickGuide()
    {
        // The guide tooltip opens only when the widget is fully expanded.
        if (!IsExpanded())
        {
            return;
        }

        ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Gacha");
    }
}
