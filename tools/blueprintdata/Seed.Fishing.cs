// Table records of the fishing group: floats and fish (sea and river), fish grades and fillets, the fishing grades,
// the rods, pond fishing and its contest, the aquarium, the beauty shop, shellfish and wild animals, and what the road shop sells.
using QuavaRix.Blueprint;

static partial class Program
{
    static partial void SeedFishing(BlueprintTables t)
    {
        t.ActionPermit.Records[(int)PermitActionType.Fishing] = new ActionPermit { No = (int)PermitActionType.Fishing, Action = PermitActionType.Fishing, Level = 1 };

        // Floats (barn stuff, 202xx as the fishing tutorial names 20219): two of level 1, one above a new player's level.
        foreach (var f in new (int, string, short, int)[] { (20219, "FishingFloat01", 1, 1), (20220, "FishingFloat02", 1, 2), (20221, "FishingFloat03", 5, 3) })
        {
            t.Stuff.Records[f.Item1] = new Stuff { ID = f.Item1, Name = f.Item2, Type = StuffType.Barn, LevLimit = f.Item3, Price = 10 * f.Item4, CrystalCost = 2 };
            t.FishingFloat.Records[f.Item1] = new FishingFloat { ID = f.Item1, Grade = f.Item4 };
            t.L10N.Stuff.Records[f.Item1] = new QuavaRix.Blueprint.L10N.Stuff { ID = f.Item1, ExtName = "Float " + f.Item4 };
        }
        // The fillet a fish gives.
        t.Stuff.Records[20301] = new Stuff { ID = 20301, Name = "FishFillet01", Type = StuffType.Barn, LevLimit = 1, Price = 20 };
        t.L10N.Stuff.Records[20301] = new QuavaRix.Blueprint.L10N.Stuff { ID = 20301, ExtName = "Fish fillet" };

        // Fish: two of the sea, two of the river; the rarity matches the grade of the float that catches it.
        foreach (var f in new (int, string, FishHabitat, int, string)[] {
            (30101, "Fish_Mackerel", FishHabitat.Sea, 1, "Mackerel"), (30102, "Fish_Snapper", FishHabitat.Sea, 2, "Snapper"),
            (30001, "Fish_Carp", FishHabitat.River, 1, "Carp"), (30002, "Fish_Trout", FishHabitat.River, 2, "Trout") })
        {
            t.Fish.Records[f.Item1] = new Fish { ID = f.Item1, Name = f.Item2, Habitat = f.Item3, FishRarity = f.Item4 };
            t.L10N.Fish.Records[f.Item1] = new QuavaRix.Blueprint.L10N.Fish { ID = f.Item1, ExtName = f.Item5 };
            for (short grade = 1; grade <= 3; grade++)
                t.FishGrade.Records[f.Item1 * 10 + grade] = new FishGrade { FishID = f.Item1, Grade = grade, CoinPerTime = grade, CrystalReward = 5 * grade, StuffReward = new QuavaRix.RewardItem { ItemRef = 20301, Count = grade } };
        }

        t.FishingGrade.Records[1] = new FishingGrade { Grade = 1, GoalValue = 3000, RewardValue = 600, FishNibbleTime = 2f, FishPullTime = 2f };
        t.FishingGrade.Records[2] = new FishingGrade { Grade = 2, GoalValue = 10000, RewardValue = 2000, FishNibbleTime = 2f, FishPullTime = 2f };

        // The rods: the sea rod that casting equips (21015) and the pond's rod.
        t.Equipment.Records[21015] = new Equipment { ID = 21015, Name = "fishrod1", Socket = Socket.RightHand, Gender = Gender.Both, Grade = EquipmentGrade.C, AnimSet = "fishrod", LevLimit = 1, BundleNumber = -1 };
        t.Equipment.Records[21016] = new Equipment { ID = 21016, Name = "fishrod2", Socket = Socket.RightHand, Gender = Gender.Both, Grade = EquipmentGrade.C, AnimSet = "fishrod", LevLimit = 1, BundleNumber = -1 };
        // The pond's rod that its states equip (CharacterStatePondFishingCast).
        t.Equipment.Records[21017] = new Equipment { ID = 21017, Name = "fishrod2", Socket = Socket.RightHand, Gender = Gender.Both, Grade = EquipmentGrade.C, AnimSet = "fishrod", LevLimit = 1, BundleNumber = -1 };

        // The aquarium a new town holds, with tanks of two fish each (a third overflows).
        t.Aquarium.Records[1] = new Aquarium { ID = 1, GroupID = 1, Exterior = "Aquarium_01", Interior = "Aquarium_01_Interior", Area = new QuavaRix.GrSize { Width = 4, Height = 4 },
            PivotOffset = new QuavaRix.Vector2f(), Grade = 1, LevLimit = 1, Price = 100, SeaFishTank = 2, RiverFishTank = 2, CoinLimit = 100, VisitorMin = 1, VisitorMax = 2 };
        t.L10N.Aquarium.Records[1] = new QuavaRix.Blueprint.L10N.Aquarium { ExtName = "Aquarium", Desc = "Fish of the sea and the river" };

        // Shellfish on the beach (every shellfish is the row 1000, ShellfishData.cs): a clam for the barn, on the two
        // field slots of the beach.
        t.Stuff.Records[20401] = new Stuff { ID = 20401, Name = "Shellfish_Clam", Type = StuffType.Barn, LevLimit = 1, Price = 15 };
        t.L10N.Stuff.Records[20401] = new QuavaRix.Blueprint.L10N.Stuff { ID = 20401, ExtName = "Clam" };
        t.Shellfish.Records[1000] = new Shellfish { ID = 1000, Name = "Shellfish_Clam", Reward = 20401, BundleNumber = -1 };
        // Its name, the title of the menu that a tap on it opens (TargetActionInfoView).
        t.L10N.Shellfish.Records[1000] = new QuavaRix.Blueprint.L10N.Shellfish { ID = 1000, ExtName = "Clam" };
        // The hoe that digs a shellfish up (CharacterStatePickShellfish).
        t.Equipment.Records[21001] = new Equipment { ID = 21001, Name = "tool_clamhoe", Socket = Socket.RightHand, Gender = Gender.Both, Grade = EquipmentGrade.C, AnimSet = "clamhoe", LevLimit = 1, BundleNumber = -1 };
        foreach (var slot in new[] { 201, 202 })
            t.FieldSlot.Records[slot] = new QuavaRix.Blueprint.FieldSlot { Type = FieldSlotType.WildShellfish };

        // Pond fishing and its contest: from the first level; a contest plays for an hour, the next opens a day after
        // it closes (the token's count and cool time and the players' maximum are the town's constants).
        t.ActionPermit.Records[(int)PermitActionType.PondFishing] = new ActionPermit { No = (int)PermitActionType.PondFishing, Action = PermitActionType.PondFishing, Level = 1 };
        foreach (var c in new (ConstantType, string)[] { (ConstantType.PondFishingPlayTimeMinute, "60"), (ConstantType.PondFishingWaitTimeMinute, "1440") })
            t.Constant.Records[c.Item1] = new Constant { ID = c.Item1, Value = c.Item2 };
        // The contest's rewards: a row for each of the first three ranks and one for the ranks after, up to the 20th.
        foreach (var r in new (int, int, int)[] { (1, 300, 50), (2, 200, 30), (3, 100, 20), (20, 50, 10) })
            t.PondFishingReward.Records[r.Item1] = new PondFishingReward { RewardOrder = r.Item1, RewardExp = r.Item2, RewardFame = r.Item3 };
        // The crystals of a token now, by the minutes left until the next (the time cost rows' pond column).
        foreach (var c in new (int, int, int)[] { (1, 10, 1), (2, 30, 2) })
        {
            if (!t.TimeCost.Records.TryGetValue(c.Item1, out var cost))
                t.TimeCost.Records[c.Item1] = cost = new TimeCost { Crystal = c.Item3 };
            cost.PondFishingTokenTime = c.Item2;
        }

        // The road shop: four slots of eight, up to ten of an item a slot.
        t.ActionPermit.Records[(int)PermitActionType.RoadShop] = new ActionPermit { No = (int)PermitActionType.RoadShop, Action = PermitActionType.RoadShop, Level = 1 };
        foreach (var c in new (ConstantType, string)[] { (ConstantType.RoadShopCapacityDefault, "4"), (ConstantType.RoadShopCapacityMax, "8"), (ConstantType.RoadShopItemSellCountMax, "10"),
            (ConstantType.RoadShopCapacityIncrementFirstCostCrystal, "10"), (ConstantType.RoadShopCapacityIncrementCostCrystal, "5"), (ConstantType.RoadShopNoticeLengthMax, "40"),
            (ConstantType.RoadShopAdvertCoolTimeSkipCostCrystal, "3") })
            t.Constant.Records[c.Item1] = new Constant { ID = c.Item1, Value = c.Item2 };
    }
}
