/*
 * Holds the local player's avatar state on top of the shared avatar base: currency and storages,
 * mail, timed resources, events, attendance, collections and skills. Three loaders fill it.
 * SetMyData sets profile, mail, preferences and board orders. SetMyAssetData rebuilds the storages
 * from blueprint table lookups and then resets the effect baselines. SetMyEventData stores the
 * event lists and then rebuilds the active-event list. Later queries combine these fields with the
 * BlueprintStorage tables and NetworkManager's current time, so the loaders must run before the
 * queries and Update methods that dereference what they set.
 */
using System;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Mail = QuavaRix.Mail;
using Advert = QuavaRix.Advert;
using Achievement = QuavaRix.Achievement;
using BannerEvent = QuavaRix.BannerEvent;
using GoalItemEvent = QuavaRix.GoalItemEvent;
using GoalAchieveEvent = QuavaRix.GoalAchieveEvent;
using AttendanceBasic = QuavaRix.AttendanceBasic;
using AvatarPreference = QuavaRix.AvatarPreference;

/// <summary>
/// Extends the shared avatar data with the fields and queries that exist only for the player's own
/// avatar; Level, Stat and FXLevel come from the base class.
/// </summary>
public class MyAvatarData : AvatarData
{
    /// <summary>
    /// Creates the containers that later code writes into without a null check: SetMailInfo and
    /// SetMyData clear MailBoxList and AvatarPreferences, SetMyAssetData copies coins into Money
    /// field by field, and ResetFX resets the storages.
    /// </summary>
    public MyAvatarData()
    {
        Money = new AvatarMoneyData();
        SeedStorage = new StorageStuffData();
        StuffStorage = new StorageStuffData();
        EquipmentStorage = new StorageEquipmentData();
        FurnitureStorage = new StorageFurnitureData();
        Ticket = new TicketData();
        AvatarPreferences = new Dictionary<AvatarPreferenceType, bool>();
        MailBoxList = new Dictionary<long, Mail>();
        GachaNoti = new List<GachaChangePick>();
        EventData = new AvatarEventData();
    }

    #region // Asset

    /// <summary>
    /// Money is only assigned here. SetMyAssetData copies Coin, Heart and Crystal into this same
    /// object, so any reference held elsewhere stays current.
    /// </summary>
    public AvatarMoneyData Money { get; private set; }

    /// <summary>
    /// Replaced by a new storage whenever SetMyAssetData receives silo info, then filled from the
    /// silo item list. It is also read together with StuffStorage when checking whether an order
    /// can be delivered.
    /// </summary>
    public StorageStuffData SeedStorage { get; private set; }

    public StorageStuffData StuffStorage { get; private set; }

    /// <summary>
    /// Created here; SetMyAssetData does not rebuild it.
    /// </summary>
    public StorageEquipmentData EquipmentStorage { get; private set; }

    public StorageFurnitureData FurnitureStorage { get; private set; }

    /// <summary>
    /// Replaced only when SetMyAssetData gets a non-null ticket list, so a null list keeps the
    /// tickets from an earlier load.
    /// </summary>
    public TicketData Ticket { get; private set; }

    #endregion

    public QuavaRix.RandomBox RandomBox { get; set; }

    public ArtifactInfo ArtifactInfo { get; set; }

    public LetterPaperInfo LetterPaper { get; set; }

    public Bingo Bingo { get; set; }

    public bool BingoChanged { get; set; }

    /// <summary>
    /// Keyed by each mail's MailNo, so a mail number identifies at most one entry.
    /// </summary>
    public Dictionary<long, Mail> MailBoxList { get; set; }

    // 거래서
    public List<FishKeepnet> Keepnet { get; set; }

    public AvatarPondFishing PondFishing { get; set; }

    public AvatarFishingGrade FishingGrade { get; set; }

    // 도감
    public FishBook FishGuidebook { get; set; }
    public bool FishGuidebookNewFish { get; set; }
    public bool FishGuidebookNewRecord { get; set; }
    public bool FishGuidebookStateChanged { get; set; }

    public short GameFriendCount { get; set; }
    public string Greeting { get; set; }

    public long FacebookFriendListChecksum { get; set; }
    public int FacebookFriendRewardRef { get; set; }

    public bool TalkTreeUpdated { get; set; }
    
    public QuavaRix.Gacha Gacha { get; set; }

    public List<GachaChangePick> GachaNoti { get; set; }

    public QuavaRix.Tutorial Tutorial { get; set; }

    public short NicknameChangeCount { get; set; }

    public bool OutfitOriginReplaced { get; set; }

    public AvatarSpecialBoardOrder AvatarSpecialBoardOrder { get; set; }

    public BoardOrderItemData DeliveringOrder { get; set; }
    public bool OrderBoardChanged { get; set; }

    public FarmWaterBucketInfo WaterBucket { get; set; }

    public AquariumFishFeedInfo AquariumFeed { get; set; }

    public LoginFreq LoginFreq { get; set; }

    public List<Advert> LastAdverts { get; set; }

    public List<MarketOption> MarketOptions { get; set; }

    public List<Achievement> Achievements { get; set; }

    public List<SaleItem> PaymentEventList { get; set; }

    public AvatarEventData EventData { get; set; }

    public PaymentFirstEvent PaymentFirstEvent { get; set; }
    /// <summary>
    /// Passed as the avatar-side state of the first-payment event entry when ResetEventData builds
    /// the event list.
    /// </summary>
    public bool PaymentFirst { get; set; }

    public List<SpecialItemEvent> SpecialItemEventList { get; set; }
    public List<AvatarSpecialItemEvent> AvatarSpecialItemEventList { get; set; }

    public List<MoneyAccumulationEvent> MoneyAccumulationEventList { get; set; }
    public List<AvatarMoneyAccumulationEvent> AvatarMoneyAccumulationEventList { get; set; }

    public List<BannerEvent> BannerEventList { get; set; }

    public List<GoalItemEvent> GoalItemEventList { get; set; }
    public List<GoalAchieveEvent> GoalAchieveEventList { get; set; }

    public List<AvatarGoalAchieveEvent> AvatarGoalAchieveEventList { get; set; }
    public List<AvatarGoalItemEvent> AvatarGoalItemEventList { get; set; }

    public AvatarLevelChanceShop AvatarLevelChanceShop { get; set; }
    public List<AvatarChanceShop> AvatarChanceShopList { get; set; }

    public AttendanceComebackEvent AttendanceComebackEvent { get; set; }
    public AvatarAttendanceComebackEvent AvatarAttendanceComebackEvent { get; set; }

    public AttendanceBasic Attendance { get; set; }
    public AvatarAttendanceBasic AvatarAttendance { get; set; }

    public AttendanceEvent AttendanceEvent { get; set; }
    public AvatarAttendanceEvent AvatarAttendanceEvent { get; set; }

    /// <summary>
    /// The dictionary instance never changes. SetMyData clears it and refills it from the
    /// preference list, so its keys always match the last load.
    /// </summary>
    public Dictionary<AvatarPreferenceType, bool> AvatarPreferences { get; private set; }

    public List<SpecialtyItem> SpecialtyItemList { get; set; }

    public AvatarSpecialtyMakerHandInfo MyHandInfo { get; set; }

    public AvatarFame AvatarFame{ get; set; }

    public List<FameChangeBase> FameChangeList { get; set; }

    public List<AvatarSkill> AvatarSkills { get; set; }

    public List<int> OutfitBeautyBoughtList { get; set; }

    public List<QuavaRix.ClothBag> ClothBagList { get; set; }

    public QuavaRix.ClothCollection ClothCollection { get; set; }

    public List<ClothCabinetItem> ClothCabinetItemList { get; set; }

    public ClothRecord ClothRecord { get; set; }

    public FurnitureRecord FurnitureRecord { get; set; }

    public QuavaRix.FurnitureCollection FurnitureCollection { get; set; }

    public ArtifactRecord ArtifactRecord { get; set; }

    // 테마 상점 - 뽑기 포인트 누적치 
    public short ThemeShopPickPoint { get; set; }

    public List<QuavaRix.Survey> SurveyList { get; set; }

    /// <summary>
    /// Loads profile, social, mail, collection, preference, order and gacha data in one call.
    /// Adverts, achievements, the cloth cabinet, the beauty purchase list and fame changes are
    /// replaced by empty lists when null, while the other references are stored as given and may be
    /// null. avatarPreferenceList is iterated directly, so it must not be null. A null
    /// boardOrderItemList leaves the current Orders unchanged.
    /// </summary>
    public void SetMyData(Bingo bingo, QuavaRix.Tutorial tutorial, short gameFriendCount, string greeting, LoginFreq loginFreq, List<Mail> mailList, List<Advert> adverts, List<Achievement> achieves, List<MarketOption> marketOptionList, List<AvatarPreference> avatarPreferenceList,
        short nicknameChangeCount, int chatChannelRef, bool outfitOriginReplaced, AvatarSpecialBoardOrder avatarSpecialBoardOrder, AvatarSpecialtyMakerHandInfo handInfo, long facebookFriendListChecksum,
        int facebookFriendRewardRef, AvatarFishingGrade avatarFishingGrade, List<int> outfitBeautyBoughtList,List<QuavaRix.ClothBag> clothBagList,ClothRecord clothRecord, QuavaRix.ClothCollection clothCollection, List<ClothCabinetItem> clothCabinetItemList,
        FurnitureRecord furnitureRecord, QuavaRix.FurnitureCollection furnitureCollection, ArtifactRecord artifactRecord,AvatarFame avatarFame, List<FameChangeBase> fameChangeList, List<QuavaRix.Survey> surveyList, List<BoardOrderItem> boardOrderItemList,QuavaRix.Gacha gacha)
    {
        LoginFreq = loginFreq;
        FishingGrade = avatarFishingGrade;
        Bingo = bingo;
        LastAdverts = adverts;
        // Null becomes an empty list, so readers of LastAdverts and Achievements can iterate
        // without a null check.
        if (LastAdverts == null)
        {
            LastAdverts = new List<Advert>();
        }

        MarketOptions = marketOptionList;
        Achievements = achieves;
        if (Achievements == null)
        {
            Achievements = new List<Achievement>();
        }

        //도트 가방
        ClothBagList = clothBagList;
        ClothCollection = clothCollection;
        //도트 캐비닛
        if (clothCabinetItemList == null)
        {
            // A null cabinet list is stored as a new empty list, not as null.
            ClothCabinetItemList = new List<ClothCabinetItem>();
        }
        else
        {
            ClothCabinetItemList = clothCabinetItemList;
        }

        //도트 도감
        ClothRecord = clothRecord;

        FurnitureRecord = furnitureRecord;

        FurnitureCollection = furnitureCollection;

        ArtifactRecord = artifactRecord;

        // Set on every full load, whatever changed.
        TalkTreeUpdated = true;
        Tutorial = tutorial;
        NicknameChangeCount = nicknameChangeCount;
        OutfitOriginReplaced = outfitOriginReplaced;
        AvatarSpecialBoardOrder = avatarSpecialBoardOrder;
        GameFriendCount = gameFriendCount;
        Greeting = greeting;
        FacebookFriendListChecksum = facebookFriendListChecksum;
        FacebookFriendRewardRef = facebookFriendRewardRef;

        // SetMailInfo clears the mailbox first, so after this call it holds exactly the mails in
        // mailList.
        SetMailInfo(mailList);

        // Cleared before the refill so a second load does not collide with keys from the first. A
        // preference type that appears twice in the list makes Dictionary.Add throw
        // ArgumentException.
        AvatarPreferences.Clear();
        foreach (var preference in avatarPreferenceList)
        {
            AvatarPreferences.Add(preference.Type, preference.Active);
        }

        // The chat channel is stored on the DataManager singleton rather than on this object.
        DataManager.Instance.chatChannel = chatChannelRef;

        MyHandInfo = handInfo;

        // Same null-to-empty rule as the adverts, written as a conditional expression.
        OutfitBeautyBoughtList = outfitBeautyBoughtList == null ? new List<int>() : outfitBeautyBoughtList;

        AvatarFame = avatarFame;

        FameChangeList = fameChangeList;
        if (FameChangeList == null)
        {
            FameChangeList = new List<FameChangeBase>();
        }

        SurveyList = surveyList;

        // Only a non-null list replaces the orders. Each raw order is wrapped in a
        // BoardOrderItemData before it is stored.
        if (boardOrderItemList != null)
        {
            Orders.Clear();
            for (int i = 0; i < boardOrderItemList.Count; i++)
            {
                Orders.Add(new BoardOrderItemData(boardOrderItemList[i]));
            }  
            // Sorts ascending by SlotNo using subtraction. For example, slots 3, 1, 2 end up as 1,
            // 2, 3. Because GetDeliverableOrder and GetDeliveredOrder scan in list order, the
            // lowest slot that qualifies is returned.
            Orders.Sort((obj1,obj2)=> { return obj1.SlotNo - obj2.SlotNo; });
        }

        Gacha = gacha;
    }

    // 피드백 서베이 사용가능여부.
    public bool IsSupportedSurvey()
    {
        // Returns true when any feedback survey is inside its window. Both spans are truncated to
        // whole seconds and must be positive. For example, a survey that started 0.4 s ago gives a
        // start span of 0 and does not count yet. This check uses the device clock (DateTime.Now),
        // while the other time checks here use NetworkManager.Instance.Now.
        if (SurveyList != null && SurveyList.Count > 0)
        {
            foreach (var survey in SurveyList)
            {
                if (survey.Type == SurveyType.Feedback)
                {
                    var start = DateTime.Now - survey.StartAt;
                    var end = survey.EndAt - DateTime.Now;

                    if((int)start.TotalSeconds > 0 && (int)end.TotalSeconds > 0)
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Initialized at declaration and replaced only in content by SetMyData, which clears it, adds
    /// the wrapped orders and sorts them by slot.
    /// </summary>
    public List<BoardOrderItemData> Orders = new List<BoardOrderItemData>();
    public void SetSkillData(List<AvatarSkill> avatarSkillList)
    {
        // A null list is stored as an empty one. The skill queries still check for null, because
        // AvatarSkills stays null until this method has been called.
        AvatarSkills = avatarSkillList ?? new List<AvatarSkill>();
    }

    /// <summary>
    /// Rebuilds asset state from received data in two passes. First it copies money and creates
    /// fresh seed, stuff and furniture storages for each non-null info. Then it fills those
    /// storages from the item lists. Artifacts, tickets, specialty items and the keepnet follow,
    /// and ResetFX comes last so the effect baselines match the new values.
    /// </summary>
    public void SetMyAssetData(AvatarMoney money, SiloInfo seedInfo, BarnInfo stuffInfo, FurnitureInfo furnitureInfo,
        ArtifactInfo artifactInfo, List<SpecialtyItem> specialtyItems, List<TicketItem> ticketList, QuavaRix.RandomBox randomBox,LetterPaperInfo letterPaperInfo, FarmWaterBucketInfo farmWaterBucketInfo, AquariumFishFeedInfo aquariumFishFeedInfo, FishKeepnet keepnet)
    {
        // 돈
        if (money != null)
        {
            // Money is updated in place only when money data arrives; a null leaves the previous
            // amounts.
            Money.Coin = money.Coin;
            Money.Heart = money.Heart;
            Money.Crystal = money.Crystal;
        }

        // 씨앗
        if (seedInfo != null)
        {
            // TotalCount comes from the info's TypeCount, Capacity from the silo capacity, and the
            // new object is typed as crop storage.
            SeedStorage = new StorageStuffData
            {
                StorageType = StorageType.Crop,
                TotalCount = seedInfo.TypeCount,
                Capacity = seedInfo.SiloCapacity,
                WareHouseRef = seedInfo.SiloWareHouseRef
            };
        }

        // 자재
        if (stuffInfo != null)
        {
            StuffStorage = new StorageStuffData
            {
                StorageType = StorageType.Stuff,
                TotalCount = stuffInfo.TypeCount,
                Capacity = stuffInfo.BarnCapacity,
                WareHouseRef = stuffInfo.BarnWareHouseRef
            };
        }

        // 가구
        if (furnitureInfo != null)
        {
            // Only the storage type is set; the furniture counts come from the items loaded below.
            FurnitureStorage = new StorageFurnitureData
            {
                StorageType = StorageType.Furniture,
            };
        }


        // 씨앗
        if (seedInfo != null && seedInfo.SiloItemList != null)
        {
            foreach (SiloItem item in seedInfo.SiloItemList)
            {
                // Each silo entry is resolved to its Stuff blueprint. A null result is logged and
                // skipped, so one bad reference does not stop the rest of the list from loading.
                QuavaRix.Blueprint.Stuff itemRef = BlueprintStorage.Instance.Tables.Stuff[item.SiloItemRef];

                if (itemRef == null)
                {
                    DCon.LogError("ItemRef is null: ItemRefID=" + item.SiloItemRef);
                    continue;
                }

                StorageStuffItemData itemData = new StorageStuffItemData();
                itemData.StuffRef = itemRef;
                itemData.Count = item.SiloItemCount;

                // Entries are keyed by the blueprint's ID. This pass runs only when seedInfo is
                // non-null, which means the storage being filled is the fresh one created above.
                SeedStorage.Items.Add(itemData.StuffRef.ID, itemData);
            }
        }

        if (stuffInfo != null && stuffInfo.BarnItemList != null)
        {
            // 창고
            foreach (BarnItem item in stuffInfo.BarnItemList)
            {
                // Same resolution as the silo pass, but for barn items into StuffStorage. Seeds
                // and materials both use the Stuff table.
                QuavaRix.Blueprint.Stuff itemRef = BlueprintStorage.Instance.Tables.Stuff[item.BarnItemRef];

                if (itemRef == null)
                {
                    DCon.LogError("ItemRef is null: ItemRefID=" + item.BarnItemRef);
                    continue;
                }

                StorageStuffItemData itemData = new StorageStuffItemData();
                itemData.StuffRef = itemRef;
                itemData.Count = item.BarnItemCount;

                StuffStorage.Items.Add(itemData.StuffRef.ID, itemData);
            }
        }

        // 가구 저장
        if (furnitureInfo != null && furnitureInfo.FurnitureItemList != null)
        {
            foreach (FurnitureItem item in furnitureInfo.FurnitureItemList)
            {
                // Furniture uses the Furniture table. Each item keeps both its used and unused
                // counts, keyed by the raw reference ID.
                QuavaRix.Blueprint.Furniture itemRef = BlueprintStorage.Instance.Tables.Furniture[item.FurnitureRef];

                if (itemRef == null)
                {
                    DCon.LogError("ItemRef is null: ItemRefID=" + item.FurnitureRef);
                    continue;
                }

                StorageFurnitureItemData itemData = new StorageFurnitureItemData();
                itemData.RefID = item.FurnitureRef;
                itemData.FurnitureRef = itemRef;
                itemData.UnusedCount = item.UnusedCount;
                itemData.UsedCount = item.UsedCount;
                FurnitureStorage.Items.Add(itemData.RefID, itemData);
            }
        }

        // 뽑기 아이템 파트
        if (artifactInfo != null)
        {
            // After this branch ArtifactInfo is never null. GetUnusedArtifactItemCount and
            // IsExistUnusedArtifactItem dereference it without a check.
            ArtifactInfo = artifactInfo;
        }
        else
        {
            ArtifactInfo = new ArtifactInfo();
        }
        
        // Stored as given, even when null.
        RandomBox = randomBox;

        // 티켓
        if (ticketList != null)
        {
            // A fresh ticket store is built, so tickets from an earlier load are dropped. Entries
            // whose Ticket blueprint is null are logged and skipped.
            Ticket = new TicketData();
            foreach (TicketItem ticket in ticketList)
            {
                QuavaRix.Blueprint.Ticket ticketRef = BlueprintStorage.Instance.Tables.Ticket[ticket.TicketRef];

                if (ticketRef == null)
                {
                    DCon.LogError("ticketRef is null: ticketRefID=" + ticket.TicketRef);
                    continue;
                }

                TicketItemData itemData = new TicketItemData();
                itemData.RefID = ticket.TicketRef;
                itemData.Count = ticket.Count;
                itemData.TicketRef = ticketRef;
                Ticket.Items.Add(itemData.RefID, itemData);
            }
        }

        //특산물 제작기
        if (specialtyItems != null)
        {
            // Same null-to-empty rule, so the specialty maker queries only need to check for a
            // null list before the first load.
            SpecialtyItemList = specialtyItems;
        }
        else
        {
            SpecialtyItemList = new List<SpecialtyItem>();
        }

        // These three are stored as given. UpdateLetterPaper, UpdateWaterBucket and
        // UpdateAquariumFeed dereference them, so they must be set before those are called.
        LetterPaper = letterPaperInfo;
        WaterBucket = farmWaterBucketInfo;
        AquariumFeed = aquariumFishFeedInfo;

        //거래서
        Keepnet = new List<FishKeepnet>();
        // The keepnet list is recreated on every call, so it holds at most the one keepnet passed
        // in.
        if (keepnet != null)
        {
            Keepnet.Add(keepnet);
        }

        // Runs after all assets are loaded, so the effect baselines start from the loaded values.
        ResetFX();
    }


    /// <summary>
    /// Stores all event and attendance data as given, then marks the starter-set ribbon.
    /// ResetEventData runs last because it reads every field assigned before it; moving it earlier
    /// would build the list from stale data.
    /// </summary>
    public void SetMyEventData(AttendanceBasic attendance,AvatarAttendanceBasic attendanceDays, AttendanceEvent attendanceEvent, AvatarAttendanceEvent avatarAttendanceEvent, PaymentFirstEvent paymentFirstEvent, bool paymentFirst, List<SpecialItemEvent> limitedSaleEvent,
        List<AvatarSpecialItemEvent> avatarLimitedSaleEvent, List<MoneyAccumulationEvent> moneyAccumulationEventList,
        List<AvatarMoneyAccumulationEvent> avatarMoneyAccumulationEventList, List<BannerEvent> bannerEventList,
        List<GoalItemEvent> goalItemEventList, List<AvatarGoalItemEvent> avatarGoalItemEventList,
        AvatarLevelChanceShop avatarLevelChanceShop, List<AvatarChanceShop> avatarChanceShopList,AttendanceComebackEvent attendanceComebackEvent,AvatarAttendanceComebackEvent avatarAttendanceComebackEvent, List<GoalAchieveEvent> goalAchieveEventList, List<AvatarGoalAchieveEvent> avatarGoalAchieveEventList, List<SaleItem> paymentEventList)
    {
        PaymentFirstEvent = paymentFirstEvent;
        PaymentFirst = paymentFirst;
        SpecialItemEventList = limitedSaleEvent;
        AvatarSpecialItemEventList = avatarLimitedSaleEvent;
        MoneyAccumulationEventList = moneyAccumulationEventList;
        AvatarMoneyAccumulationEventList = avatarMoneyAccumulationEventList;
        BannerEventList = bannerEventList;
        GoalItemEventList = goalItemEventList;
        AvatarGoalItemEventList = avatarGoalItemEventList;
        AvatarLevelChanceShop = avatarLevelChanceShop;
        AvatarChanceShopList = avatarChanceShopList;
        GoalAchieveEventList = goalAchieveEventList;
        AvatarGoalAchieveEventList = avatarGoalAchieveEventList;
        PaymentEventList = paymentEventList;

        if(SpecialItemEventList!=null)
        {
            // The starter set is found by UI string key, and the ribbon step is skipped when the
            // lookup gives null or an empty string.
            string starterSetTitle = StringUtil.GetUIString("Beginner");
            if (!string.IsNullOrEmpty(starterSetTitle))
            {
                // Find returns the first special item event whose title contains the localized
                // text. String.Contains is ordinal and case-sensitive.
                SpecialItemEvent starterSet = SpecialItemEventList.Find(obj => (obj.Title != null && obj.Title.Contains(starterSetTitle)));
                if (starterSet != null)
                {
                    // Any avatar-side record for the same event reference counts as a purchase.
                    // Only when none exists is the ribbon pointed at the starter set.
                    bool purchase = (AvatarSpecialItemEventList == null) ? false : (AvatarSpecialItemEventList.Exists(obj => (obj.SpecialItemEventRef == starterSet.SpecialItemEventRef)));
                    if (purchase == false)
                    {
                        EventData.RibbonEventId = starterSet.SpecialItemEventRef;
                    }
                }
            }

        }


        Attendance = attendance;
        AvatarAttendance = attendanceDays;
        AttendanceEvent = attendanceEvent;
        AvatarAttendanceEvent = avatarAttendanceEvent;
        AttendanceComebackEvent = attendanceComebackEvent;
        AvatarAttendanceComebackEvent = avatarAttendanceComebackEvent;

        // Rebuilds EventData.EventList from the fields just assigned.
        ResetEventData();
    }

    // 배달 완료되지 않았고 배달 할 수 있는 주문 리턴
    public BoardOrderItemData GetDeliverableOrder()
    {
        // Returns the first Requested order whose material list DataHelper.IsEnoughOrder accepts
        // against the seed and stuff storages, or null.
        if (Orders == null)
            return null;

        for (int i = 0; i < Orders.Count; i++)
        {
            if (Orders[i].State == BoardOrderItemState.Requested &&
                DataHelper.IsEnoughOrder(SeedStorage, StuffStorage, Orders[i].MaterialList))
            {
                return Orders[i];
            }
        }
        return null;
    }

    // 보상받지 않은 배달 주문 리턴
    public BoardOrderItemData GetDeliveredOrder()
    {
        if (Orders == null)
            return null;

        for (int i = 0; i < Orders.Count; i++)
        {
            // The first order still waiting for its reward to be collected, in slot order, or
            // null.
            if (Orders[i].State == BoardOrderItemState.WaitForCollectReward)
            {
                return Orders[i];
            }
        }
        return null;
    }


    public LetterPaperInfo UpdateLetterPaper()
    {
        // Regenerates letter paper for each full cooldown that has passed. For example, with a
        // 10-minute cooldown, last update 12:00, now 12:35, count 2 and max 9: the count rises at
        // 12:10, 12:20 and 12:30 to 5, and the last update becomes 12:30. The leftover 5 minutes
        // count toward the next sheet. The loop also stops once the maximum is reached.
        DateTime nextTime = LetterPaper.LetterPaperLastUpdateAt + BlueprintStorage.Const.LetterCoolTime;
        while (nextTime <= NetworkManager.Instance.Now && LetterPaper.LetterPaperCount < BlueprintStorage.Const.MaxLetterCount)
        {
            LetterPaper.LetterPaperCount++;
            LetterPaper.LetterPaperLastUpdateAt = nextTime;
            nextTime = nextTime + BlueprintStorage.Const.LetterCoolTime;
        }
        return LetterPaper;
    }

    public FarmWaterBucketInfo UpdateWaterBucket()
    {
        // Unlike the letter paper loop, this adds at most one bucket per call. With a 10-minute
        // cooldown and 35 minutes elapsed, one call raises the count by 1 and moves the last
        // update forward 10 minutes, and each further call can add one more.
        DateTime nextTime = WaterBucket.FarmWaterBucketLastUpdateAt + BlueprintStorage.Const.WaterCoolTime;
        if (nextTime <= NetworkManager.Instance.Now && WaterBucket.FarmWaterBucketCount < BlueprintStorage.Const.MaxWaterCount)
        {
            WaterBucket.FarmWaterBucketCount++;
            WaterBucket.FarmWaterBucketLastUpdateAt = nextTime;
        }
        return WaterBucket;
    }
    
    public AquariumFishFeedInfo UpdateAquariumFeed()
    {
        // Same single-step rule as the water bucket: at most one feed per call, moving the last
        // update forward by one cooldown.
        DateTime nextTime = AquariumFeed.AquariumFishFeedLastUpdateAt + BlueprintStorage.Const.FeedCoolTime;
        if (nextTime <= NetworkManager.Instance.Now && AquariumFeed.AquariumFishFeedCount < BlueprintStorage.Const.MaxFeedCount)
        {
            AquariumFeed.AquariumFishFeedCount++;
            AquariumFeed.AquariumFishFeedLastUpdateAt = nextTime;
        }
        return AquariumFeed;
    }

    public AvatarPondFishing UpdatePondFishingToken()
    {
        // Catch-up loop like the letter paper one. The last update advances in whole cooldown
        // steps up to the cap, so partial progress carries over. PondFishing must be set first.
        DateTime nextTime = PondFishing.TokenLastUpdateAt + BlueprintStorage.Const.PondFishingTokenCoolTime;
        while (nextTime <= NetworkManager.Instance.Now && PondFishing.TokenCount < BlueprintStorage.Const.MaxPondFishingTokenCount)
        {
            PondFishing.TokenCount++;
            PondFishing.TokenLastUpdateAt = nextTime;
            nextTime = nextTime + BlueprintStorage.Const.PondFishingTokenCoolTime;
        }
        return PondFishing;
    }

    public AvatarSpecialtyMakerHandInfo UpdateSpecialtyCount()
    {
        // Same catch-up loop for specialty maker hands, capped at MaxHandCount and reading
        // MyHandInfo without a null check.
        DateTime nextTime = MyHandInfo.LastUpdateAt + BlueprintStorage.Const.HandCoolTime;
        while (nextTime <= NetworkManager.Instance.Now && MyHandInfo.HandCount < BlueprintStorage.Const.MaxHandCount)
        {
            MyHandInfo.HandCount++;
            MyHandInfo.LastUpdateAt = nextTime;
            nextTime = nextTime + BlueprintStorage.Const.HandCoolTime;
        }
        return MyHandInfo;
    }

    public bool HasPondFishingLevel()
    {
        // Compares the base avatar Level with the level the blueprint data requires for the
        // PondFishing action; reaching that level exactly is enough.
        return Level >= BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.PondFishing);
    }

    public int GetFishingGrade()
    {
        // Grade 1 is returned when no grade data has been loaded.
        return FishingGrade != null ? FishingGrade.Grade : 1;
    }

    #region 메일박스

    public void SetMailInfo(List<Mail> mails)
    {
        // Clearing first makes the mailbox mirror the given list; a null list leaves it empty.
        MailBoxList.Clear();
        if (mails == null) return;

        foreach (var mail in mails)
        {
            // Dictionary.Add throws ArgumentException if two mails share a MailNo.
            MailBoxList.Add(mail.MailNo, mail);
        }
    }

    public void AddMailBox(Mail mailBox)
    {
        // The indexer overwrites an existing mail with the same number, so adding twice does not
        // throw.
        MailBoxList[mailBox.MailNo] = mailBox;
    }

    public void DelMailBox(long mailBoxId)
    {
        // Removing a number that is not present does nothing.
        MailBoxList.Remove(mailBoxId);
    }

    #endregion




    #region 이벤트 데이터

    public void ResetEventData()
    {
        // Builds the active-event list from scratch on each call. Every windowed check uses strict
        // comparisons against NetworkManager time, so an event whose StartAt or EndAt equals the
        // current time is excluded.
        EventData.EventList = new List<EventData>();

        // 출석 이벤트
        var attEvent = AttendanceEvent;
        if (attEvent != null &&
            attEvent.EndAt > NetworkManager.Instance.Now &&
            attEvent.StartAt < NetworkManager.Instance.Now)
        {
            EventData data = new EventData(PayEventType.AttendanceEvent, attEvent.AttendanceEventRef, attEvent, AvatarAttendanceEvent);
            EventData.EventList.Add(data);
        }

        // 출석 귀향 이벤트
        var comebackEvent = AttendanceComebackEvent;
        // Unlike the plain attendance event, the comeback event is listed only when the avatar
        // also has a comeback record.
        if (comebackEvent != null &&
            comebackEvent.EndAt > NetworkManager.Instance.Now &&
            comebackEvent.StartAt < NetworkManager.Instance.Now && AvatarAttendanceComebackEvent != null)
        {
            EventData data = new EventData(PayEventType.AttendanceComebackEvent, comebackEvent.AttendanceComebackEventRef, comebackEvent, AvatarAttendanceComebackEvent);
            EventData.EventList.Add(data);
        }

        // 출석
        var att = Attendance;
        // Monthly attendance is listed when its Month equals the current month. Only the month
        // number is compared, and the event id is 0.
        if (att != null && att.Month == NetworkManager.Instance.Now.Month)
        {
            EventData data = new EventData(PayEventType.Attendance, 0, att, AvatarAttendance);
            EventData.EventList.Add(data);
        }


        // 첫결제 보상 이벤트
        var payment = PaymentFirstEvent;
        if (payment != null &&
            payment.EndAt > NetworkManager.Instance.Now &&
            payment.StartAt < NetworkManager.Instance.Now)
        {
            // The avatar-side state for first payment is the PaymentFirst flag, not a record
            // object.
            EventData data = new EventData(PayEventType.PaymentFirstEvent, payment.PaymentFirstEventRef, payment, PaymentFirst);
            EventData.EventList.Add(data);
        }

        // 결제 판매 이벤트
        if (SpecialItemEventList != null)
        {
            foreach (var data in SpecialItemEventList)
            {
                if (data.EndAt > NetworkManager.Instance.Now &&
                    data.StartAt < NetworkManager.Instance.Now && data.SlotList != null && data.SlotList.Count > 0)
                {

                    // The avatar record may be null when the player has none for this event.
                    // Events with no sale slots are skipped.
                    AvatarSpecialItemEvent avatarEvent = AvatarSpecialItemEventList != null ? AvatarSpecialItemEventList.Find(a => a.SpecialItemEventRef == data.SpecialItemEventRef) : null;
                    // Basic events map to SpecialItemEvent, and every other type maps to
                    // LuxuryItemEvent.
                    PayEventType evnetType = data.EventType == SpecialItemEventType.Basic ? PayEventType.SpecialItemEvent : PayEventType.LuxuryItemEvent;
                    EventData eData = new EventData(evnetType, data.SpecialItemEventRef, data, avatarEvent);
                    EventData.EventList.Add(eData);
                }
            }
        }

        // 돈 수입 이벤트
        if (MoneyAccumulationEventList != null && MoneyAccumulationEventList.Count > 0)
        {
            foreach (var data in MoneyAccumulationEventList)
            {
                if (data.EndAt > NetworkManager.Instance.Now &&
                    data.StartAt < NetworkManager.Instance.Now && data.StepList != null && data.StepList.Count > 0)
                {
                    // Every money accumulation event uses the same type; they differ only by
                    // reference ID.
                    PayEventType evnetType = PayEventType.Money_Incomming_All;
                    EventData eData = new EventData(evnetType, data.MoneyAccumulationEventRef, data,
                        AvatarMoneyAccumulationEventList != null ? AvatarMoneyAccumulationEventList.Find(a => a.MoneyAccumulationEventRef == data.MoneyAccumulationEventRef) : null);
                    EventData.EventList.Add(eData);
                }
            }
        }


        // 홍보 이벤트
        if (BannerEventList != null)
        {
            foreach (var data in BannerEventList)
            {
                if (data.EndAt > NetworkManager.Instance.Now &&
                    data.StartAt < NetworkManager.Instance.Now)
                {
                    // Banner events carry no avatar-side record.
                    EventData eData = new EventData(PayEventType.CafeEvent, data.BannerEventRef, data, null);
                    EventData.EventList.Add(eData);
                }
            }
        }


        // 기간 내 목표 달성 이벤트 - 아이템
        if (GoalItemEventList != null && GoalItemEventList.Count > 0)
        {
            foreach (var data in GoalItemEventList)
            {
                // Goal item events without steps are never listed.
                if (data.StepList == null || data.StepList.Count == 0)
                    continue;

                bool isDone = false;

                // With an avatar record, the event stays listed until RewardExpireAt, even after
                // EndAt. Without one, it is listed only inside its start and end window. For
                // example, a record with RewardExpireAt already passed excludes the event even if
                // the window is still open.
                if (AvatarGoalItemEventList != null && AvatarGoalItemEventList.Exists(a => a.SaleItemRef == data.SaleItemRef))
                {
                    if (data.RewardExpireAt > NetworkManager.Instance.Now)
                        isDone = true;
                }
                else if (data.EndAt > NetworkManager.Instance.Now && data.StartAt < NetworkManager.Instance.Now)
                {
                    isDone = true;
                }

                if (isDone == true)
                {
                    // The record is looked up again here and may be null when the event was listed
                    // through its time window.
                    var avatarEvent = AvatarGoalItemEventList != null ? AvatarGoalItemEventList.Find(a => a.SaleItemRef == data.SaleItemRef) : null;
                    EventData eData = new EventData(PayEventType.GoalItemEvent, data.SaleItemRef, data, avatarEvent);
                    EventData.EventList.Add(eData);
                }
            }
        }

        // 기간 내 목표 달성 이벤트 - 행동
        if (GoalAchieveEventList != null && GoalAchieveEventList.Count > 0)
        {
            foreach (var data in GoalAchieveEventList)
            {
                if (data.StepList == null || data.StepList.Count == 0)
                    continue;

                if (data.EndAt > NetworkManager.Instance.Now && data.StartAt < NetworkManager.Instance.Now)
                {
                    AvatarGoalAchieveEvent avatarEvent = AvatarGoalAchieveEventList != null ? AvatarGoalAchieveEventList.Find(a => a.GoalAchieveEventRef == data.GoalAchieveEventRef) : null;

                    // For a repeatable event whose avatar record has expired, ActionValue and
                    // RewardStep are set to zero on that record itself, so
                    // AvatarGoalAchieveEventList sees the reset too.
                    if (data.Repeat && avatarEvent != null && NetworkManager.Instance.Now > avatarEvent.ExpireAt)
                    {
                        avatarEvent.ActionValue = 0;
                        avatarEvent.RewardStep = 0;
                    }

                    EventData eData = new EventData(PayEventType.GoalAchieveEvent, data.GoalAchieveEventRef, data, avatarEvent);
                    EventData.EventList.Add(eData);
                }
            }
        }

        // 시간 제한 이벤트들을 등록
        UIManager.Instance.AddEventPopup();
    }

    /// <summary>
    /// Reads the event list through DataManager.Instance.GetMyAvatar() rather than this instance.
    /// It walks the UIEvent records with ShowType 3 in the table's enumeration order and returns
    /// the first listed event of that type that is not complete, or null if none is found.
    /// </summary>
    public EventData GetShortCutEvent()
    {
        AvatarEventData eventdata = DataManager.Instance.GetMyAvatar().EventData;
        if (eventdata != null && eventdata.EventList != null && eventdata.EventList.Count > 0)
        {
            foreach (var pair in BlueprintStorage.Instance.Tables.UIEvent.Records)
            {
                if (pair.Value.ShowType == 3)
                {
                    // The record's Type text is parsed case-insensitively into PayEventType.
                    // Enum.Parse throws ArgumentException when the text names no member.
                    object obj = Enum.Parse(typeof(PayEventType), pair.Value.Type, true);

                    if (obj != null)
                    {
                        // An EventID of 0 matches any event of the parsed type; any other value
                        // must equal the event's id.
                        EventData data = eventdata.EventList.Find(a => a.EventType == (PayEventType)obj && (pair.Value.EventID == 0 || pair.Value.EventID == a.EventId) && (a.isComplete() == false));
                        if (data != null)
                        {
                            return data;
                        }
                    }
                }
            }
        }

        return null;
    }



    #endregion


    #region 뽑기

    /// <summary>
    /// Returns the count of the first artifact entry with this reference, or 0 when there is none.
    /// ArtifactInfo must already be set by SetMyAssetData.
    /// </summary>
    public int GetUnusedArtifactItemCount(int refID)
    {
        int itemCount = 0;

        if (ArtifactInfo.ArtifactItemList != null)
        {
            var itemData = ArtifactInfo.ArtifactItemList.Find(obj => obj.ArtifactRef == refID);
            if (itemData != null)
                itemCount = itemData.ItemCount;
        }

        return itemCount;
    }

    /// <summary>
    /// True when any artifact whose blueprint is of the Complete assembly type has a positive
    /// count, or when any specialty item has a positive count.
    /// </summary>
    public bool IsExistUnusedArtifactItem()
    {
        //아티팩트
        if (ArtifactInfo.ArtifactItemList != null)
        {
            foreach (var item in ArtifactInfo.ArtifactItemList)
            {
                // The blueprint is looked up for each item and used without a null check.
                var bp = BlueprintStorage.Instance.Tables.Artifact[item.ArtifactRef];
                if (bp.AssemblyType == ArtifactAssemblyType.Complete && item.ItemCount > 0)
                    return true;
            }
        }

        //특산품 제작기
        if (SpecialtyItemList != null)
        {
            foreach (var item in SpecialtyItemList)
            {
                if (item.ItemCount > 0)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same first-match lookup as the artifact count, over the specialty items; 0 when the list is
    /// null or has no entry.
    /// </summary>
    public int GetUnusedSpecialtyMakerCount(int refID)
    {
        int itemCount = 0;

        if (SpecialtyItemList != null)
        {
            var itemData = SpecialtyItemList.Find(obj => obj.SpecialtyRef == refID);
            if (itemData != null)
                itemCount = itemData.ItemCount;
        }

        return itemCount;
    }


    /// <summary>
    /// Plain data holder pairing a blueprint type with a reference ID, a count and a storage count.
    /// </summary>
    public class AssetAcquisition
    {
        public Type blueprintType;
        public int refID;
        public int count;
        public int storageCount;
    }

    #endregion

    #region 연출

    public void ResetFX()
    {
        // Brings the effect baseline level up to the current level and resets the effects on
        // stats, money and the stuff and seed storages. The furniture storage and tickets are not
        // included.
        FXLevel = Level;
        Stat.ResetFX();
        Money.ResetFX();
        StuffStorage.ResetFX();
        SeedStorage.ResetFX();
    }


    #endregion

    #region 프리미엄 우체통

    public bool IsExistSpecialItemAdPaper()
    {
        // Only the first event with category 9 and the Luxury type is examined. It returns true if
        // that event is inside its window and has sale slots, and false otherwise.
        if (SpecialItemEventList == null || SpecialItemEventList.Count <= 0)
            return false;

        foreach (var item in SpecialItemEventList)
        {
            if (item.EventCategory == 9 && item.EventType == SpecialItemEventType.Luxury)
            {
                if (item.EndAt > NetworkManager.Instance.Now && item.StartAt < NetworkManager.Instance.Now && item.SlotList != null && item.SlotList.Count > 0)
                    return true;

                return false;
            }
        }

        return false;
    }

    public SpecialItemEvent GetSpecialAdItem()
    {
        // Returns the first event matching the same category and type, with no time check. The
        // list is iterated directly, so it must not be null.
        foreach (var item in SpecialItemEventList)
        {
            if (item.EventCategory == 9 && item.EventType == SpecialItemEventType.Luxury)
                return item;
        }

        return null;
    }

    #endregion

    #region //-- Skill
    
    /// <summary>
    /// Finds the avatar's skill of this type, then returns ExpBoostPml from the first table row
    /// with the same type and level. It returns 0 when skills are missing, the skill is not owned,
    /// or no row matches.
    /// </summary>
    public int GetSkillExpBoost(SkillType skillType)
    {
        if (AvatarSkills == null)
        {
            return 0;
        }

        var bp = AvatarSkills.Find(a => a.SkillType == skillType);
        if(bp != null)
        {
            foreach (var item in BlueprintStorage.Instance.Tables.Skill.Records)
            {
                if(item.Value.SkillType == skillType && item.Value.SkillLevel == bp.SkillLevel)
                {
                    return item.Value.ExpBoostPml;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// A skill can level up when its row has a positive Exp, the skill's experience reaches it,
    /// coins cover CostCoin, and the held tickets cover CostTicket if there is one. For example,
    /// with Exp 100, skill exp 120, cost 500 coins, 800 held and a 2-ticket cost with 1 held, the
    /// result is false.
    /// </summary>
    public bool CanSkillLevelUp(SkillType skillType)
    {
        if (AvatarSkills == null)
        {
            return false;
        }

        var bp = AvatarSkills.Find(a => a.SkillType == skillType);
        if (bp == null)
        {
            return false;
        }

        foreach (var item in BlueprintStorage.Instance.Tables.Skill.Records)
        {
            if(item.Value.SkillType == bp.SkillType && item.Value.SkillLevel == bp.SkillLevel)
            {
                if(item.Value.Exp > 0 && bp.SkillExp >= item.Value.Exp && Money.Coin >= item.Value.CostCoin)
                {
                    if (item.Value.CostTicket != null)
                    {
                        if (Ticket.FindItemByRefID(item.Value.CostTicket.ItemRef) >= item.Value.CostTicket.Count)
                            return true;
                    }
                    else
                        return true;
                }
                // Stops at the first row matching the skill's type and level, so only that row
                // decides.
                break;
            }
        }

        return false;
    }

    // 레벨업을 할 수 있는 스킬이 하나라도 있나 여부
    public bool CanSkillLevelUp()
    {
        // Applies the same test as the single-skill check to every owned skill and returns true at
        // the first one that passes. There is no break, so all rows are scanned for each skill.
        if (AvatarSkills == null)
        {
            return false;
        }

        foreach (var skill in AvatarSkills)
        {
            foreach (var item in BlueprintStorage.Instance.Tables.Skill.Records)
            {
                if (item.Value.SkillType == skill.SkillType && item.Value.SkillLevel == skill.SkillLevel)
                {
                    if (item.Value.Exp > 0 && skill.SkillExp >= item.Value.Exp && Money.Coin >= item.Value.CostCoin)
                    {
                        if (item.Value.CostTicket != null)
                        {
                            if (Ticket.FindItemByRefID(item.Value.CostTicket.ItemRef) >= item.Value.CostTicket.Count)
                                return true;
                        }
                        else
                            return true;
                    }
                }
            }
        }

        return false;
    }



    #endregion

    #region //-- 도트 컬랙션

    /// <summary>
    /// True when any cloth collection not yet rewarded has every one of its item slots owned. When
    /// ClothCollection is null, no collection counts as rewarded.
    /// </summary>
    public bool EnableRewardClothCollection()
    {
        foreach (var data in BlueprintStorage.Instance.Tables.ClothCollection.Records)
        {
            var bp = data.Value;
            //보상 받은경우 체크 필요없음
            if (ClothCollection != null && ClothCollection.RewardedList.Contains(bp.ID))
                continue;

            if (CheckExistClothCollectionItem(bp))
                return true;

        }

        return false;
    }

    /// <summary>
    /// Checks the twelve item slots in order; a slot value of 0 means the slot is empty and is
    /// skipped. A collection whose slots are all 0 therefore counts as complete.
    /// </summary>
    private bool CheckExistClothCollectionItem(QuavaRix.Blueprint.ClothCollection collection)
    {
        if (collection.Item1 != 0 && CheckExistClothItem(collection.Item1) == false)
            return false;
        if (collection.Item2 != 0 && CheckExistClothItem(collection.Item2) == false)
            return false;
        if (collection.Item3 != 0 && CheckExistClothItem(collection.Item3) == false)
            return false;
        if (collection.Item4 != 0 && CheckExistClothItem(collection.Item4) == false)
            return false;
        if (collection.Item5 != 0 && CheckExistClothItem(collection.Item5) == false)
            return false;
        if (collection.Item6 != 0 && CheckExistClothItem(collection.Item6) == false)
            return false;
        if (collection.Item7 != 0 && CheckExistClothItem(collection.Item7) == false)
            return false;
        if (collection.Item8 != 0 && CheckExistClothItem(collection.Item8) == false)
            return false;
        if (collection.Item9 != 0 && CheckExistClothItem(collection.Item9) == false)
            return false;
        if (collection.Item10 != 0 && CheckExistClothItem(collection.Item10) == false)
            return false;
        if (collection.Item11 != 0 && CheckExistClothItem(collection.Item11) == false)
            return false;
        if (collection.Item12 != 0 && CheckExistClothItem(collection.Item12) == false)
            return false;

        return true;
    }

    private bool CheckExistClothItem(int clothID)
    {
        // Without a cloth record, every nonzero slot counts as missing, so no collection with
        // items qualifies.
        if (ClothRecord == null)
            return false;

        bool isExist = ClothRecord.ClothList.Contains(clothID);

        return isExist;
    }

    #endregion

    #region //-- 가구 컬랙션
    /// <summary>
    /// Furniture version of the cloth collection check, using FurnitureCollection.RewardedList and
    /// FurnitureRecord.
    /// </summary>
    public bool EnableRewardFurnitureCollection()
    {
        foreach (var data in BlueprintStorage.Instance.Tables.FurnitureCollection.Records)
        {
            var bp = data.Value;
            //보상 받은경우 체크 필요없음
            if (FurnitureCollection != null && FurnitureCollection.RewardedList.Contains(bp.ID))
                continue;

            if (CheckExistFurnitureCollectionItem(bp))
                return true;

        }

        return false;
    }


    /// <summary>
    /// Same slot rule as the cloth version: zero slots are skipped and every nonzero slot must be
    /// owned.
    /// </summary>
    private bool CheckExistFurnitureCollectionItem(QuavaRix.Blueprint.FurnitureCollection collection)
    {

        if (collection.Item1 != 0 && CheckExistFurnitureItem(collection.Item1) == false)
            return false;
        if (collection.Item2 != 0 && CheckExistFurnitureItem(collection.Item2) == false)
            return false;
        if (collection.Item3 != 0 && CheckExistFurnitureItem(collection.Item3) == false)
            return false;
        if (collection.Item4 != 0 && CheckExistFurnitureItem(collection.Item4) == false)
            return false;
        if (collection.Item5 != 0 && CheckExistFurnitureItem(collection.Item5) == false)
            return false;
        if (collection.Item6 != 0 && CheckExistFurnitureItem(collection.Item6) == false)
            return false;
        if (collection.Item7 != 0 && CheckExistFurnitureItem(collection.Item7) == false)
            return false;
        if (collection.Item8 != 0 && CheckExistFurnitureItem(collection.Item8) == false)
            return false;
        if (collection.Item9 != 0 && CheckExistFurnitureItem(collection.Item9) == false)
            return false;
        if (collection.Item10 != 0 && CheckExistFurnitureItem(collection.Item10) == false)
            return false;
        if (collection.Item11 != 0 && CheckExistFurnitureItem(collection.Item11) == false)
            return false;
        if (collection.Item12 != 0 && CheckExistFurnitureItem(collection.Item12) == false)
            return false;

        return true;
    }

    private bool CheckExistFurnitureItem(int furnitureID)
    {
        // Without a furniture record, every nonzero slot counts as missing.
        if (FurnitureRecord == null)
            return false;

        bool isExist = FurnitureRecord.FurnitureList.Contains(furnitureID);

        return isExist;
    }

    #endregion

    #region // 결제
    public bool IsPaymentEnabled()
    {
        // Payment stays enabled unless a Payment market option exists; then the Active flag of the
        // first such option decides.
        if(MarketOptions != null)
        {
            var paymentData = MarketOptions.Find(a => a.OptionType == MarketOptionType.Payment);
            if(paymentData != null)
            {
                return paymentData.Active;
            }
        }
        return true;
    }
    #endregion


    #region // 도트 가방 관련 체크
    //도트 가방에 아이템 추가 가능 체크
    public bool IsEnableAddClothBag(int itemRef,int itemCount)
    {
        // Maps the equipment socket to a bag type; any socket other than the three listed falls
        // back to Body. Item counts are summed over all bags of that type, and capacity is taken
        // from the matching bag's blueprint (the last one if several match).
        var equipBp = BlueprintStorage.Instance.Tables.Equipment[itemRef];
        ClothBagType bagType = ClothBagType.Body;
        switch (equipBp.Socket)
        {
            case Socket.Body:
                bagType = ClothBagType.Body;
                break;
            case Socket.HeadAcc:
                bagType = ClothBagType.HeadAcc;
                break;
            case Socket.BodyAcc:
                bagType = ClothBagType.BodyAcc;
                break;
        }

        int capacity = 0;
        int itemSum = 0;

        foreach (var bag in ClothBagList)
        {
            if(bagType==bag.ClothBagType)
            {
                var bagBp = BlueprintStorage.Instance.Tables.ClothBag[bag.ClothBagRef];
                capacity = bagBp.Capacity;
                for (int i = 0; i < bag.ItemList.Count; i++)
                {
                    var itemdata = bag.ItemList[i];

                    itemSum += itemdata.ItemCount;
                }
            }
        }

        // Filling the bag exactly is allowed. For example, with capacity 20 and 18 held, adding 2
        // is accepted but adding 3 is not. With no matching bag the capacity stays 0, so any
        // positive count is refused.
        if (capacity < itemSum+itemCount)
        {
            return false;
        }
        
        return true;
    }
#endregion
}
