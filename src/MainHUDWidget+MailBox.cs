/*
 * Shows one mail per reuse-grid cell, counts its rewards and claims single-reward mails.
 * UpdateData binds a MailBoxData, and UpdateMailView sets its MultiItemCount, which picks the icon
 * and whether the row offers View or Collect; MailBoxWidget.OnClickGetAll reads the same count.
 * Update ticks the expiry label every frame and, once the mail expires, deletes it from the avatar
 * and rebuilds the mailbox popup. A click either opens the detail widget for mails with two or
 * more rewards, or checks storage and bag room, plays reward effects and sends a read request,
 * locking the popup until its next SetupView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;

public partial class MailBoxSlot : UIReuseScrollViewCell
{
    /// <summary>
    /// Rewritten every frame with the time left until the mail expires.
    /// </summary>
    public                      UILabel              timeText;

    /// <summary>
    /// Cell data from the last UpdateData call. Its MailData is nulled when the mail expires, which
    /// stops Update and OnClickGetItem from acting on it.
    /// </summary>
    [NonSerialized] public      MailBoxData          itemData;
    /// <summary>
    /// Names for row art: the background texture names are loaded from under Textures/Tab/, and
    /// DwellerSpriteName and EventSpriteName are set on the Child/Icon sprite.
    /// </summary>
    const string SeedTextureName        = "Storage_Ic01Goods";
    const string StuffTextureName       = "Storage_Ic02SecGoods";
    const string EquipName              = "InShop_Ic01All";
    const string FurnitureName          = "Userinfo_IcFurniture";
    const string ArtifactName           = "Main_UserButtonMenu_04";
    const string DwellerSpriteName      = "BtBg_12_Npc";
    const string EventSpriteName        = "Event_Ic";
    const string EventSpriteName2       = "Event_Ic2";

    public override void UpdateData(IReuseCellData cellData)
    {
        // Each reuse of the cell rebinds the data and redraws the row from scratch.
        itemData = cellData as MailBoxData;
        UpdateMailView();
    }

    void Update()
    {
        if(itemData != null && itemData.MailData != null)
        {
            TimeSpan remainDate = itemData.MailData.ExpireAt - ManagerBase<NetworkManager>.Instance.Now;
            // Uses whole seconds, so at 0.9 s left the cast gives 0 and the mail is timed out
            // then.
            if((int)remainDate.TotalSeconds > 0)
                timeText.text = remainDate.GetShortTimeSpanString();
            else
                MailBoxTimeOut();
        }
    }

    void MailBoxTimeOut()
    {
        // The mail is removed from the avatar's list before the rebuild, so UpdateSlots no longer
        // adds a row for it.
        ManagerBase<DataManager>.Instance.GetMyAvatar().DelMailBox(itemData.MailData.MailNo);

        itemData.MailData   = null;

        var mailBoxWidget = ManagerBase<WidgetManager>.Instance.GetWidget<MailBoxWidget>("MailBox Widget");
        // Rebuilds only while the popup is active. Passing true reuses the scroll offset last
        // stored by SaveYPosition.
        if(mailBoxWidget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("MailBox Widget"))
            mailBoxWidget.SetupView(true);
    }

    void UpdateMailView()
    {
        // Reset because cells are reused. Coin, crystal and heart each add one, and each reward
        // list adds its entry count.
        itemData.MultiItemCount = 0;

        // Background, icon and grade are cleared first so a reused cell keeps nothing from its
        // previous mail.
        transform.Find("Child/Texture")        .GetComponent<UITexture>().mainTexture = null;//reward back
        transform.Find("Child/Icon")                .GetComponent<UISprite>().spriteName = string.Empty;
        transform.Find("Child/Item/Grade")          .gameObject.SetActive(false);

        if (itemData.MailData.Coin > 0) {
            itemData.MultiItemCount++;
            transform.Find("Child/Icon")            .GetComponent<UISprite>().spriteName = EventSpriteName;
            transform.Find("Child/Item")            .GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Coin");
            transform.Find("Child/Item/Count")      .GetComponent<UILabel>().text = itemData.MailData.Coin.ToNumberString();
        }

        if (itemData.MailData.Crystal > 0) {
            itemData.MultiItemCount++;
            transform.Find("Child/Icon")            .GetComponent<UISprite>().spriteName = EventSpriteName;
            transform.Find("Child/Item")            .GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Crystal");
            transform.Find("Child/Item/Count")      .GetComponent<UILabel>().text = itemData.MailData.Crystal.ToNumberString();
        }

        if(itemData.MailData.Heart > 0)
        {
            itemData.MultiItemCount++;
            transform.Find("Child/Icon")            .GetComponent<UISprite>().spriteName = EventSpriteName;
            transform.Find("Child/Item")            .GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("Heart");
            transform.Find("Child/Item/Count")      .GetComponent<UILabel>().text = itemData.MailData.Heart.ToNumberString();
        }

        // Only entry 0 of each list is drawn. When the count ends at 1, exactly one reward kind
        // was present, so the order in which these blocks overwrite each other does not change
        // what is shown; with 2 or more, the multi icon below replaces them.
        if(itemData.MailData.Stuff != null)
        {
            itemData.MultiItemCount += itemData.MailData.Stuff.Count;

            var st      = BlueprintStorage.Instance.Tables.Stuff[itemData.MailData.Stuff[0].ItemRef];

            // Silo stuff gets the seed background, the same silo split used when claiming.
            var bgName  = st.Type == StuffType.Silo ? SeedTextureName : StuffTextureName;

            transform.Find("Child/Texture")        .GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("Textures/Tab/" + bgName );
            transform.Find("Child/Item")            .GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName(st.Name);
            transform.Find("Child/Item/Count")      .GetComponent<UILabel>().text = itemData.MailData.Stuff[0].Count.ToString();
        }

        if(itemData.MailData.Equipment != null)
        {
            itemData.MultiItemCount += itemData.MailData.Equipment.Count;

            transform.Find("Child/Texture")         .GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("Textures/Tab/InShop_Ic01All");
            transform.Find("Child/Item")            .GetComponent<UITexture>().mainTexture = ResourceHelper.GetEquipmentIconTextureById(itemData.MailData.Equipment[0].ItemRef);
            transform.Find("Child/Item/Count")      .GetComponent<UILabel>().text = itemData.MailData.Equipment[0].Count.ToString();
            transform.Find("Child/Item/Grade")      .GetComponent<UISprite>().SetEquipmentGrade(BlueprintStorage.Instance.Tables.Equipment[itemData.MailData.Equipment[0].ItemRef].Grade);
        }

        if(itemData.MailData.Furniture != null)
        {
            itemData.MultiItemCount += itemData.MailData.Furniture.Count;

            transform.Find("Child/Texture")        .GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("Textures/Tab/" + FurnitureName);
            transform.Find("Child/Item")            .GetComponent<UITexture>().mainTexture = ResourceHelper.GetFurnitureIconTextureById(itemData.MailData.Furniture[0].ItemRef);
            transform.Find("Child/Item/Count")      .GetComponent<UILabel>().text = itemData.MailData.Furniture[0].Count.ToString();
        }

        if(itemData.MailData.Artifact != null)
        {
            itemData.MultiItemCount += itemData.MailData.Artifact.Count;

            transform.Find("Child/Texture")        .GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("Textures/Tab/" + ArtifactName);
            transform.Find("Child/Item")            .GetComponent<UITexture>().mainTexture = ResourceHelper.GetFieldDecoIconTextureById(itemData.MailData.Artifact[0].ItemRef);
            transform.Find("Child/Item/Count")      .GetComponent<UILabel>().text = itemData.MailData.Artifact[0].Count.ToString();
        }

        if(itemData.MailData.Specialty != null)
        {
            itemData.MultiItemCount += itemData.MailData.Specialty.Count;

            transform.Find("Child/Texture")        .GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("Textures/Tab/" + ArtifactName);
            transform.Find("Child/Item")            .GetComponent<UITexture>().mainTexture = ResourceHelper.GetSpecialtyTextureById(itemData.MailData.Specialty[0].ItemRef);
            transform.Find("Child/Item/Count")      .GetComponent<UILabel>().text = itemData.MailData.Specialty[0].Count.ToString();
        }

        if (itemData.MailData.Ticket != null)
        {
            itemData.MultiItemCount += itemData.MailData.Ticket.Count;

            transform.Find("Child/Icon")            .GetComponent<UISprite>().spriteName = DwellerSpriteName;
            transform.Find("Child/Item")            .GetComponent<UITexture>().mainTexture = ResourceHelper.GetTicketIconTextureById(itemData.MailData.Ticket[0].ItemRef);
            transform.Find("Child/Item/Count")      .GetComponent<UILabel>().text = itemData.MailData.Ticket[0].Count.ToString();
        }

        // Example: 100 coins plus one stuff entry gives a count of 2, so the row shows the
        // multi-mail icon with no count and the View button instead of Collect.
        if(itemData.MultiItemCount >= 2) {
            transform.Find("Child/Icon")            .GetComponent<UISprite>().spriteName = EventSpriteName;
            transform.Find("Child/Item")            .GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName("MultiMailBox");
            transform.Find("Child/Item/Count")      .GetComponent<UILabel>().text = string.Empty;
        }

        transform.Find("Child/View")                .gameObject.SetActive(itemData.MultiItemCount >= 2);
        transform.Find("Child/Collect")             .gameObject.SetActive(itemData.MultiItemCount < 2);

        // MailRef 0 marks a mail with no table entry; such a mail shows IconE instead of Icon.
        transform.Find("Child/Icon")                .gameObject.SetActive(itemData.MailData.MailRef != 0 ? true : false);
        transform.Find("Child/IconE")               .gameObject.SetActive(itemData.MailData.MailRef == 0 ? true : false);

        // Without a table entry the title is blank and the text is the mail's own Message;
        // otherwise both come from the localized Mail table row.
        if(itemData.MailData.MailRef == 0)
        {
            transform.Find("Child/Title")           .GetComponent<UILabel>().text = string.Empty;
            transform.Find("Child/Text")            .GetComponent<UILabel>().text = itemData.MailData.Message;
        }
        else
        {
            var mail = BlueprintStorage.Instance.Tables.Mail[itemData.MailData.MailRef];
            if(mail != null)
            {
                transform.Find("Child/Title")       .GetComponent<UILabel>().text = mail.L10N().Title;
                transform.Find("Child/Text")        .GetComponent<UILabel>().text = mail.L10N().Msg;
            }
        }
    }

    public void OnClickGetItem()
    {
        if(itemData != null && itemData.MailData != null)
            ReadMail();
    }

    /// <summary>
    /// Mails with two or more rewards go to the detail widget before the lock check, so they can be
    /// opened while a request is pending.
    /// </summary>
    public void ReadMail()
    {
        // 우편이 한개가 아닐경우 우편 상세 보기로 이동한다
        if (itemData.MultiItemCount >= 2)
        {
            var widget = ManagerBase<WidgetManager>.Instance.ShowWidget("MailBox Multi Widget") as MailBoxMultiWidget;
            widget.SetMailData(itemData.MailData);
            return;
        }

        // The popup's lock is checked only on the single-reward path, since that path ends in the
        // read request the lock guards.
        var mailBoxWidget = ManagerBase<WidgetManager>.Instance.GetWidget<MailBoxWidget>("MailBox Widget");
        if (mailBoxWidget != null && mailBoxWidget.isRequestLock)
            return;

        // 아이템 획득 가능여부 확인한다
        if(itemData.MailData.Stuff != null)
        {
            // Past the multi check the mail holds at most one reward entry, so checking entry 0
            // covers it. A failed check shows an alert and sends nothing.
            var baseStuffData = BlueprintStorage.Instance.Tables.Stuff[itemData.MailData.Stuff[0].ItemRef];

            if(baseStuffData.Type == StuffType.Silo)
            {
                if(!ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.CanInsertToStorage(itemData.MailData.Stuff[0].Count))
                {
                    ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_StorageFull");
                    return;
                }
            }
            else
            {
                if(!ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.CanInsertToStorage(itemData.MailData.Stuff[0].Count))
                {
                    ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_StorageFull");
                    return;
                }
            }
        }

        if(itemData.MailData.Equipment != null)
        {
            // 장비 획득 가능여부 확인
            if(!ManagerBase<DataManager>.Instance.GetMyAvatar().IsEnableAddClothBag(itemData.MailData.Equipment[0].ItemRef, itemData.MailData.Equipment[0].Count))
            {
                ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "Alert_NotEnoughClothBag");
                return;
            }
        }

        // Effects start from the row's Collect button; coin, crystal and heart each play only when
        // positive.
        if(itemData.MailData.Coin > 0)
            ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectCoin(transform.Find("Child/Collect"), itemData.MailData.Coin);

        if(itemData.MailData.Crystal > 0)
            ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectCrystal(transform.Find("Child/Collect"), itemData.MailData.Crystal);

        if (itemData.MailData.Heart > 0)
            ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectHeart(transform.Find("Child/Collect"), itemData.MailData.Heart);

        if(itemData.MailData.Stuff != null)
            ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectStuff(transform.Find("Child/Collect"), itemData.MailData.Stuff[0]);

        if(itemData.MailData.Equipment != null)
            ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectEquip(transform.Find("Child/Collect"), itemData.MailData.Equipment[0]);

        if(itemData.MailData.Furniture != null)
            ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectFurniture(transform.Find("Child/Collect"), itemData.MailData.Furniture[0]);

        if(itemData.MailData.Artifact != null)
            ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectArtifact(transform.Find("Child/Collect"), itemData.MailData.Artifact[0]);

        if(itemData.MailData.Specialty != null)
            ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectSpecialty(transform.Find("Child/Collect"), itemData.MailData.Specialty[0]);

        if (itemData.MailData.Ticket != null)
            ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectTicket(this.transform.Find("Child/Collect"), this.itemData.MailData.Ticket[0]);

        // One mail number per request. SaveYPosition runs before locking so that a later
        // SetupView(true) restores the list where it was.
        NetworkHelper.SendMailRead(new List<int>() { itemData.MailData.MailNo });

        // If no popup is found, the request is still sent but nothing is locked.
        if (mailBoxWidget != null)
        {
            mailBoxWidget.SaveYPosition();

            mailBoxWidget.isRequestLock = true;
        }
    }
}

/// <summary>
/// Cell data for one grid row: its position among the shown mails, the mail number and the mail
/// itself. MultiItemCount starts at 0 and is set only by MailBoxSlot.UpdateMailView, and
/// OnClickGetAll relies on that value.
/// </summary>
public class MailBoxData : IReuseCellData
{
    [NonSerialized] private  int index        = 0;
    [NonSerialized] private  long mailID      = 0;
    [NonSerialized] private  int multiItemCount = 0;
    [NonSerialized] private  QuavaRix.Mail mailData;


    /// <summary>
    /// MailBoxWidget.UpdateSlots passes the mail's MailNo as mailId and the count of shown mails so
    /// far as index.
    /// </summary>
    public MailBoxData(int index, long mailId, QuavaRix.Mail mailData)
    {
        Index   = index;
        MailId  = mailId;
        MailData = mailData;
        MultiItemCount = 0;
    }

    public int Index                { get { return this.index;} set { this.index = value; } }
    public long MailId              { get { return this.mailID;} set { this.mailID = value; } }
    public QuavaRix.Mail MailData      { get { return this.mailData;} set { this.mailData = value; } }
    public int MultiItemCount       { get { return this.multiItemCount;} set { this.multiItemCount = value; } }

}
