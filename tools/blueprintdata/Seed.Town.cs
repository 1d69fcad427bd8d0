// The town's records: the constants that the start and the jobs read, the fame grades the HUD shows, and the avatar maker's choices (a second hair,
// face and body of each gender, more hair and skin colours).
using QuavaRix.Blueprint;

static partial class Program
{
    /// <summary>
    /// Every record is stored under the same key as its own ID field, so a lookup by key and the
    /// record's ID always agree; the constants below are keyed by their ConstantType and the other
    /// tables by an int.
    /// </summary>
    static partial void SeedTown(BlueprintTables t)
    {
        // Values are kept as strings, so whatever reads a constant has to parse it. The pairs set
        // ranges the readers depend on: each PondFishing Min is no larger than its Max (1 to 3,
        // and 2 to 5), RoadShopCapacityDefault 4 sits below RoadShopCapacityMax 10, and
        // RankingDailyTurnIntervalMinute 1440 is 24 × 60 minutes, one day. A ConstantType listed
        // twice would keep only its later value.
        foreach (var c in new (ConstantType, string)[] {
            (ConstantType.EventQuestOccurCheckCycle, "10"), (ConstantType.ChatChannelSendCoolTimeSec, "5"),
            (ConstantType.ChatSpecialMegaphoneCostTicketCount, "1"), (ConstantType.LocalPushIgnoreTimeMinute, "10"),
            (ConstantType.LocalPushTotalCount, "10"), (ConstantType.SocialInfoCacheMinute, "5"),
            (ConstantType.AttendanceBasicExtraAttendCost1, "10"), (ConstantType.AttendanceBasicExtraAttendCost2, "20"),
            (ConstantType.AttendanceBasicExtraAttendCost3, "30"), (ConstantType.DwellerTicketExchangeRatio, "10"),
            (ConstantType.FameHallCommentAddCoolTimeSec, "60"), (ConstantType.FameHallCommentMax, "50"),
            (ConstantType.FameHallCommentTextLengthMax, "40"), (ConstantType.FreePlayFactoryCompleteNowLevel, "5"),
            (ConstantType.FreePlayFactoryProductFinishNowLevel, "5"), (ConstantType.FreePlayLivestockProductFinishNowLevel, "5"),
            (ConstantType.LetterCountMax, "10"), (ConstantType.LetterTextLengthMax, "100"),
            (ConstantType.NamePlateTextLengthMax, "20"), (ConstantType.NicknameChangeCrystal, "100"),
            (ConstantType.NpcTownRoadShopCoinCapacityDefault, "4"), (ConstantType.NpcTownRoadShopCrystalCapacityDefault, "2"),
            (ConstantType.OutfitOriginReplaceCostCrystal, "10"), (ConstantType.PackageCountMax, "10"),
            (ConstantType.PackageItemCountMax, "5"), (ConstantType.PosyCountMax, "10"), (ConstantType.PosySpecialCount, "3"),
            (ConstantType.RankingDailyTurnIntervalMinute, "1440"),
            (ConstantType.PondFishingFishHealth, "100"), (ConstantType.PondFishingFishHealthDecrease, "10"),
            (ConstantType.PondFishingFishHealthIncrease, "5"), (ConstantType.PondFishingFishHealthFullTimeOut, "5"),
            (ConstantType.PondFishingFishNonResistTimeMin, "1"), (ConstantType.PondFishingFishNonResistTimeMax, "3"),
            (ConstantType.PondFishingFishResistTimeMin, "1"), (ConstantType.PondFishingFishResistTimeMax, "3"),
            (ConstantType.PondFishingFishTensionIncrease, "10"), (ConstantType.PondFishingNibbleTimeMin, "2"),
            (ConstantType.PondFishingNibbleTimeMax, "5"), (ConstantType.PondFishingPlayerCountMax, "20"),
            (ConstantType.RoadShopAdvertCoolTimeSkipCostCrystal, "5"), (ConstantType.RoadShopAdvertPaperItemCount, "1"),
            (ConstantType.RoadShopCapacityDefault, "4"), (ConstantType.RoadShopCapacityMax, "10"),
            (ConstantType.RoadShopCapacityIncrementCostCrystal, "10"), (ConstantType.RoadShopCapacityIncrementFirstCostCrystal, "5"),
            (ConstantType.RoadShopItemDeleteCostCrystal, "1"), (ConstantType.RoadShopItemSellCountMax, "10"),
            (ConstantType.RoadShopNoticeLengthMax, "40"), (ConstantType.ShopItemUpdateCostCrystal, "5"),
            (ConstantType.SpecialBoardOrderCountMax, "3") })
            t.Constant.Records[c.Item1] = new Constant { ID = c.Item1, Value = c.Item2 };

        // A second hair, body and face of each gender for the avatar maker.
        foreach (var e in new (int, string, Socket, Gender)[] {
            (10010, "Hair_M02", Socket.Hair, Gender.Male), (10011, "Body_M02", Socket.Body, Gender.Male),
            (10012, "Face_M02", Socket.Face, Gender.Male), (10013, "Hair_F02", Socket.Hair, Gender.Female),
            (10014, "Body_F02", Socket.Body, Gender.Female), (10015, "Face_F02", Socket.Face, Gender.Female) })
        {
            // The numbers 10010–10015 serve as both the Equipment ID and the AvatarMakeItem ID.
            // The two records of a part are tied by that shared number and by the same Gender.
            // Each part is grade C and has LevLimit 1.
            t.Equipment.Records[e.Item1] = new Equipment { ID = e.Item1, Name = e.Item2, Socket = e.Item3, Gender = e.Item4, Grade = EquipmentGrade.C, LevLimit = 1, BundleNumber = -1 };
            // SortKey is the same for all six items, so it does not set an order among them.
            t.AvatarMakeItem.Records[e.Item1] = new AvatarMakeItem { ID = e.Item1, Gender = e.Item4, SortKey = 2 };
        }

        // The fame grades that the Main HUD shows (a new player starts at the first).
        t.Fame.Records[1] = new Fame { ID = 1, FameIcon = "Fame01", IconCount = "1", FrameID = "1", UpScore = 100, DownScore = 0, GraphSize = 1 };
        // The two grades' scores meet without a gap: grade 1 runs from DownScore 0 to UpScore 100,
        // and grade 2 starts at DownScore 100, which is the same as grade 1's UpScore. IconCount
        // and GraphSize grow with the ID, and IconCount and FrameID are stored as strings.
        t.Fame.Records[2] = new Fame { ID = 2, FameIcon = "Fame02", IconCount = "2", FrameID = "2", UpScore = 300, DownScore = 100, GraphSize = 2 };
        // Display names use the same IDs as the Fame records above, so each grade finds its name
        // by its own ID.
        t.L10N.Fame.Records[1] = new QuavaRix.Blueprint.L10N.Fame { ID = 1, ExtName = "Newcomer" };
        // A Fame ID added without a matching L10N entry here would have no name to show.
        t.L10N.Fame.Records[2] = new QuavaRix.Blueprint.L10N.Fame { ID = 2, ExtName = "Neighbour" };

        // Two more hair colours and skin colours to choose from.
        t.HairColor.Records[2] = new HairColor { ID = 2, ColorR = Rgb(30, 25, 20), ColorG = Rgb(25, 20, 15), ColorB = Rgb(20, 15, 10), RimColor = Rgb(120, 100, 80), RimPower = 2f, GUIColor = Rgb(30, 25, 20), AvatarMaker = true, HueSortKey = 2 };
        // In both hair colours GUIColor repeats ColorR, the R, G and B channels darken step by
        // step (here 230 → 210 → 180 in red), and HueSortKey equals the ID. AvatarMaker is set to
        // true.
        t.HairColor.Records[3] = new HairColor { ID = 3, ColorR = Rgb(230, 190, 110), ColorG = Rgb(210, 170, 90), ColorB = Rgb(180, 140, 70), RimColor = Rgb(255, 230, 170), RimPower = 2f, GUIColor = Rgb(230, 190, 110), AvatarMaker = true, HueSortKey = 3 };
        // For skin colours GUIColor repeats BaseColor, and the flag set is Shop rather than
        // AvatarMaker.
        t.SkinColor.Records[2] = new SkinColor { ID = 2, BaseColor = Rgb(230, 190, 150), RimColor = Rgb(240, 180, 150), RimPower = 2f, GUIColor = Rgb(230, 190, 150), Shop = true };
        t.SkinColor.Records[3] = new SkinColor { ID = 3, BaseColor = Rgb(160, 110, 80), RimColor = Rgb(190, 130, 100), RimPower = 2f, GUIColor = Rgb(160, 110, 80), Shop = true };
    }
}
