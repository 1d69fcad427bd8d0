/*
 * Builds the mailbox popup's list of unexpired mails and claims every single-reward mail at once.
 * SetupView runs on each view update: it shows the empty marker, then calls UpdateSlots, which
 * refills the reuse grid with one MailBoxData per live mail and enables the claim-all button only
 * when storage and the clothing bag can take what the mails hold. OnClickGetAll walks the grid
 * items, plays reward effects for what fits in the remaining storage room, sends one read request
 * for the claimed mail numbers and sets isRequestLock until the next SetupView clears it.
 * SaveYPosition and SetupView(true) keep the scroll position across a partial claim.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;

public class MailBoxWidget : PopupBaseType1
{
    /// <summary>
    /// Reuse grid whose parent carries the UIPanel and UIReuseScrollView that SaveYPosition and
    /// UpdateSlots read and move.
    /// </summary>
    public UIReuseGrid                      slotGrid;


    /// <summary>
    /// Both storages are cached once in Start from the avatar, and UpdateSlots and OnClickGetAll
    /// read their free room from these references.
    /// </summary>
    StorageStuffData                        stuffStorage;               // 자원 창고
    StorageStuffData                        seedStorage;                // 종자 창고

    /// <summary>
    /// Set after a read request is sent, here or by MailBoxSlot.ReadMail, and cleared at the top of
    /// SetupView; while it is set, OnClickGetAll and single-mail reads return at once, so neither
    /// sends a second request before the view is rebuilt.
    /// </summary>
    [NonSerialized] public bool             isRequestLock = false;
    /// <summary>
    /// Vertical clip offset stored by SaveYPosition and put back by UpdateSlots when isRemain is
    /// true.
    /// </summary>
    float                                   remainScrollY;

    protected override void Start()
    {
        base.Start();

        SetupViewTransform(transform.Find("Child"));
        this.stuffStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
        this.seedStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage;
    }

    protected override void OnUpdateView()
    {
        SetupView();
    }

    protected override void OnBeginShrink()
    {
        MainHUDWidget.SetDirtyNewIcon();

        // UTStringExtension.Format 과정중 GC 어딘가의 위젯이 Active될때 미완성된 UI를 그린다. 하여, 강제로 숨김
        ManagerBase<WidgetManager>.Instance.HideWidget("MailBox Gift Widget");
    }

    /// <summary>
    /// Clearing the lock here is what reopens claiming. The Empty check counts expired mails too,
    /// because expiry filtering happens only in UpdateSlots, so a list holding only expired mails
    /// shows neither rows nor the empty marker.
    /// </summary>
    public void SetupView(bool isRemain = false)
    {
        isRequestLock = false;

        var mailBoxSlot = ManagerBase<DataManager>.Instance.GetMyAvatar().MailBoxList;

        transform.Find("Child/Panel/Empty").gameObject.SetActive((mailBoxSlot == null || mailBoxSlot.Count == 0) ? true : false);

        UpdateSlots(isRemain);
    }

    public void SaveYPosition()
    {
        // MailBoxSlot.ReadMail calls this before locking, so that a later SetupView(true) can
        // restore the list to this offset.
        remainScrollY = slotGrid.transform.parent.GetComponent<UIPanel>().clipOffset.y;
    }

    /// <summary>
    /// Rebuilds the grid from scratch. Index i counts only the mails that are shown, so indices
    /// stay contiguous when expired mails are skipped between them.
    /// </summary>
    void UpdateSlots(bool isRemain = false)
    {
        // canGetItem turns true on the first live mail. minInsertableSeed and minInsertableStuff
        // keep the smallest stack of each storage kind over all live mails, and int.MaxValue means
        // that kind never appeared. Example: live silo stacks of 30 and 12 leave minInsertableSeed
        // at 12.
        var canGetItem = false;
        var isEnableItem = true;
        var minInsertableStuff = int.MaxValue;
        var minInsertableSeed  = int.MaxValue;

        // The scroll reset runs first, so the isRemain restore further down has to come after it.
        slotGrid.ResetPosition();
        slotGrid.ClearItem();

        int i = 0;
        var mailBoxSlot = ManagerBase<DataManager>.Instance.GetMyAvatar().MailBoxList;
        if(mailBoxSlot != null)
        {
            foreach (var mail in mailBoxSlot.Values)
            {
                // 만료된 우편 제외 처리
                if(ManagerBase<NetworkManager>.Instance.Now >= mail.ExpireAt)
                    continue;

                canGetItem = true;

                slotGrid.AddItem(new MailBoxData(i, mail.MailNo, mail));

                // 자원획득 가능여부 확인
                if(mail.Stuff != null)
                {
                    for (int j = 0; j < mail.Stuff.Count; j++)
                    {
                        // Silo-type stuff is matched to the seed storage and every other type to
                        // the stuff storage, the same split that OnClickGetAll and
                        // MailBoxSlot.ReadMail use.
                        var baseStuffData = BlueprintStorage.Instance.Tables.Stuff[mail.Stuff[j].ItemRef];

                        if(baseStuffData.Type == StuffType.Silo)
                        {
                            if(minInsertableSeed > mail.Stuff[j].Count)
                                minInsertableSeed = mail.Stuff[j].Count;
                        }
                        else
                        {
                            if(minInsertableStuff > mail.Stuff[j].Count)
                                minInsertableStuff = mail.Stuff[j].Count;
                        }
                    }
                }

                // 장비획득 가능여부 확인
                if(mail.Equipment != null)
                {
                    for (int j = 0; j < mail.Equipment.Count; j++)
                    {
                        isEnableItem = isEnableItem && ManagerBase<DataManager>.Instance.GetMyAvatar().IsEnableAddClothBag(mail.Equipment[j].ItemRef, mail.Equipment[j].Count);
                        // Stops at the first equipment that fails; once false, isEnableItem stays
                        // false for every later mail.
                        if(!isEnableItem)
                            break;
                    }
                }

                i++;
            }
        }

        // An OR, so the button is enabled when no mail carries stuff or either storage can take its smallest stack.
        // Example: seed storage full but stuff storage has room, and the button is still enabled.
        var isEnableStorage = (minInsertableSeed == int.MaxValue && minInsertableStuff == int.MaxValue) || this.seedStorage.CanInsertToStorage(minInsertableSeed) || this.stuffStorage.CanInsertToStorage(minInsertableStuff);

        transform.Find("Child/Button").gameObject.SetActive(true);
        // The button needs all three conditions: at least one live mail, room in storage, and bag
        // room for every equipment entry checked.
        transform.Find("Child/Button/BG").GetComponent<TButtonEnabler>().enableButton = isEnableStorage && canGetItem && isEnableItem;

        // 부분 획득 후 남은 우편을 안원위치 시킨다
        if (isRemain)
        {
            // The panel position and the clip offset are set as an opposite-sign pair, as NGUI
            // clipped panels expect, so the saved region shows again without shifting the content.
            this.slotGrid.transform.parent.GetComponent<UIPanel>().transform.localPosition = new Vector2(0, -remainScrollY);
            this.slotGrid.transform.parent.GetComponent<UIPanel>().clipOffset = new Vector2(0, remainScrollY);
        }

        this.slotGrid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
        this.slotGrid.UpdateAll();
    }

    public void OnClickClose()
    {
        // Clicks while the popup is not fully expanded are ignored.
        if (!IsExpanded())
            return;

        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    void OnNavigateBack()
    {
        OnClickClose();
    }

    /// <summary>
    /// Claims only grid items whose MultiItemCount is exactly 1. That count is filled in by
    /// MailBoxSlot.UpdateMailView, so a mail whose slot has not drawn it yet still holds 0 and is
    /// skipped. Multi-reward mails are skipped as well and are left to the detail view.
    /// </summary>
    public void OnClickGetAll()
    {
        if (isRequestLock)
            return;

        // stuffRemainCount holds the seed storage's free room and cropRemainCount holds the stuff
        // storage's. Both shrink as stacks are accepted, so later mails see what earlier ones
        // used. Example: with 100 free seed room and silo stacks of 60 then 50, the first is taken
        // leaving 40, and the second sets isLimitedCount.
        var stuffRemainCount = (this.seedStorage.Capacity - this.seedStorage.TotalCount);
        var cropRemainCount = (this.stuffStorage.Capacity - this.stuffStorage.TotalCount);
        bool isLimitedCount = false;
        List<int> removeMailId = new List<int> { };

        foreach (var item in this.slotGrid.Items)
        {
            var mailData = ((MailBoxData)item);
            bool getItem = false;

            // 모든 아이템을 받을 수 있을때
            if (mailData.MailData.Coin > 0 && mailData.MultiItemCount == 1)
            {
                getItem = true;
                ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectCoin(transform.Find("Child/Button"), mailData.MailData.Coin);
            }

            if (mailData.MailData.Crystal > 0 && mailData.MultiItemCount == 1)
            {
                getItem = true;
                ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectCrystal(transform.Find("Child/Button"), mailData.MailData.Crystal);
            }

            if (mailData.MailData.Heart > 0 && mailData.MultiItemCount == 1)
            {
                getItem = true;
                ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectHeart(transform.Find("Child/Button"), mailData.MailData.Heart);
            }

            // Equipment is not checked against the clothing bag on this path; the bag check in
            // UpdateSlots only decides whether the button is enabled.
            if(mailData.MailData.Equipment != null && mailData.MultiItemCount == 1)
            {
                getItem = true;
                for (int i = 0; i < mailData.MailData.Equipment.Count; i++)
                {
                    ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectEquip(transform.Find("Child/Button"), mailData.MailData.Equipment[i]);
                }
            }

            if(mailData.MailData.Furniture != null && mailData.MultiItemCount == 1)
            {
                getItem = true;
                for (int i = 0; i < mailData.MailData.Furniture.Count; i++)
                {
                    ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectFurniture(transform.Find("Child/Button"), mailData.MailData.Furniture[i]);
                }
            }

            if(mailData.MailData.Artifact != null && mailData.MultiItemCount == 1)
            {
                getItem = true;
                for (int i = 0; i < mailData.MailData.Artifact.Count; i++)
                {
                    ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectArtifact(transform.Find("Child/Button"), mailData.MailData.Artifact[i]);
                }
            }

            if(mailData.MailData.Specialty != null && mailData.MultiItemCount == 1)
            {
                getItem = true;
                for (int i = 0; i < mailData.MailData.Specialty.Count; i++)
                {
                    ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectSpecialty(transform.Find("Child/Button"), mailData.MailData.Specialty[i]);
                }
            }

            if (mailData.MailData.Ticket != null && mailData.MultiItemCount == 1)
            {
                getItem = true;
                for (int i = 0; i < mailData.MailData.Ticket.Count; i++)
                {
                    ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectTicket(this.transform.Find("Child/Button"), mailData.MailData.Ticket[i]);
                }
            }

            // Stuff entries are taken one by one. getItem turns true if any single entry fits, so
            // such a mail is listed in removeMailId even when some of its stacks did not fit.
            if(mailData.MailData.Stuff != null && mailData.MultiItemCount == 1)
            {
                for (int i = 0; i < mailData.MailData.Stuff.Count; i++)
                {
                    var baseStuffData = BlueprintStorage.Instance.Tables.Stuff[mailData.MailData.Stuff[i].ItemRef];

                    if(baseStuffData.Type == StuffType.Silo)
                    {
                        if(stuffRemainCount >= mailData.MailData.Stuff[i].Count)
                        {
                            getItem = true;
                            stuffRemainCount -= mailData.MailData.Stuff[i].Count;
                            ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectStuff(transform.Find("Child/Button"), mailData.MailData.Stuff[i]);
                        }
                        else
                        {
                            isLimitedCount = true;
                        }
                    }
                    else
                    {
                        if(cropRemainCount >= mailData.MailData.Stuff[i].Count)
                        {
                            getItem = true;
                            cropRemainCount -= mailData.MailData.Stuff[i].Count;
                            ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectStuff(transform.Find("Child/Button"), mailData.MailData.Stuff[i]);
                        }
                        else
                        {
                            isLimitedCount = true;
                        }
                    }
                }

            }

            if (getItem)
            {
                removeMailId.Add(mailData.MailData.MailNo);
            }
        }

        // The request and the lock happen only when something was claimed; otherwise the button
        // can be pressed again at once.
        if(removeMailId.Count > 0)
        {
            NetworkHelper.SendMailRead(removeMailId);
            isRequestLock = true;
        }

        // The storage-full alert can show together with a sent request when only some stacks fit.
        if (isLimitedCount)
        {
            ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "Alert_StorageFull");
        }
    }
}
