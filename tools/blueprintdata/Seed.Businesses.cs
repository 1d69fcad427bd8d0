// Table records of the businesses: the advert paper of the road shops, the beauty shop, its grades, its hair designer and
// her makeover's hairs, faces and hair colours, the furniture and equipment display shops, a broken furniture shop.
using QuavaRix.Blueprint;

static partial class Program
{
    static partial void SeedBusinesses(BlueprintTables t)
    {
        // The advert paper opens from level 1 and shows up to eight advertised items (two pages).
        t.ActionPermit.Records[(int)PermitActionType.RoadShopAdvertPaper] = new ActionPermit { No = (int)PermitActionType.RoadShopAdvertPaper, Action = PermitActionType.RoadShopAdvertPaper, Level = 1 };
        t.Constant.Records[ConstantType.RoadShopAdvertPaperItemCount] = new Constant { ID = ConstantType.RoadShopAdvertPaperItemCount, Value = "8" };

        // The beauty shop of the town (group 1, the hair designer NPC 1371): its broken first grade (Dummy), opened
        // into the second; the third asks a higher level than a new player's.
        foreach (var b in new (int, sbyte, bool, short, string)[] { (1, 1, true, 1, "Beauty shop (broken)"), (2, 2, false, 1, "Beauty shop"), (3, 3, false, 10, "Grand beauty shop") })
        {
            t.BeautyShop.Records[b.Item1] = new BeautyShop { ID = b.Item1, GroupID = 1, Grade = b.Item2, Dummy = b.Item3, LevLimit = b.Item4, Npc = 1371, BundleNumber = -1,
                Exterior = "BeautyShop_0" + b.Item2, Interior = b.Item3 ? null : "BeautyShop_0" + b.Item2 + "_Interior", BGM = "BGM_BeautyShop", Area = new QuavaRix.GrSize { Width = 4, Height = 4 }, PivotOffset = new QuavaRix.Vector2f() };
            t.L10N.BeautyShop.Records[b.Item1] = new QuavaRix.Blueprint.L10N.BeautyShop { ID = b.Item1, ExtName = b.Item5, Desc = "Hair and faces made over" };
        }

        // The hair designer of the beauty shop (group 1, by its opened grade's row): she stands at the shop's keeper
        // socket and makes the player over (her default action).
        t.Npc.Records[1371] = new Npc { ID = 1371, Name = "NPC_HairDesigner", Gender = Gender.Female, Active = true, BuildingID = 2, IndoorPos = new QuavaRix.Vector2f { X = 2, Y = 2 },
            BoneName = "human", AnimSets = new System.Collections.Generic.List<string> { "human" }, DefaultAgentState = "HairDesigner_Default", DefaultActionString = Action.Makeover };
        t.L10N.Npc.Records[1371] = new QuavaRix.Blueprint.L10N.Npc { ID = 1371, ExtName = "Hair designer" };
        // Her hairs and faces (for either gender): two for hearts, one for crystals, and a hair above a new player's
        // crystals.
        foreach (var e in new (int, string, Socket, int, int, string)[] { (10301, "Hair_B11", Socket.Hair, 5, 0, "Bob cut"), (10302, "Hair_B12", Socket.Hair, 0, 5, "Long waves"),
            (10303, "Hair_B13", Socket.Hair, 0, 500, "Golden braid"), (10311, "Face_B11", Socket.Face, 5, 0, "Smiling face"), (10312, "Face_B12", Socket.Face, 10, 0, "Freckled face") })
        {
            t.Equipment.Records[e.Item1] = new Equipment { ID = e.Item1, Name = e.Item2, Socket = e.Item3, Gender = Gender.Both, Grade = EquipmentGrade.C, LevLimit = 1, BeautyShop = 1,
                DisplayShopHeart = e.Item4, DisplayShopCrystal = e.Item5, BundleNumber = -1 };
            t.L10N.Equipment.Records[e.Item1] = new QuavaRix.Blueprint.L10N.Equipment { ID = e.Item1, ExtName = e.Item6 };
        }
        // The hues of hair: the browns of the avatar maker (its group 0, the pure brown first) and a group of reds.
        t.HairColor.Records[11] = new HairColor { ID = 11, ColorR = Rgb(120, 80, 50), ColorG = Rgb(95, 60, 40), ColorB = Rgb(70, 45, 30), RimColor = Rgb(210, 170, 130), RimPower = 2f,
            GUIColor = Rgb(120, 80, 50), HueGroup = 0, PureHue = true, HueSortKey = 2, SortKey = 9, PriceHeart = 2 };
        t.HairColor.Records[21] = new HairColor { ID = 21, ColorR = Rgb(170, 40, 30), ColorG = Rgb(140, 30, 20), ColorB = Rgb(110, 20, 15), RimColor = Rgb(240, 120, 100), RimPower = 2f,
            GUIColor = Rgb(170, 40, 30), HueGroup = 1, PureHue = true, HueSortKey = 1, SortKey = 2, PriceHeart = 3 };
        t.HairColor.Records[22] = new HairColor { ID = 22, ColorR = Rgb(110, 25, 20), ColorG = Rgb(90, 20, 15), ColorB = Rgb(70, 15, 10), RimColor = Rgb(200, 90, 80), RimPower = 2f,
            GUIColor = Rgb(110, 25, 20), HueGroup = 1, HueSortKey = 1, SortKey = 1, PriceHeart = 3 };

        // The furniture display shop of the town, its four display slots (furniture on stands, Display 1) and its
        // interior with the slots' sockets.
        t.Shop.Records[101] = new Shop { ID = 101, GroupID = 1, ShopType = ShopType.FurnitureShop, Grade = 1, LevLimit = 1, StandCount = 4, BundleNumber = -1,
            Exterior = "FurnitureShop_01", Interior = "FurnitureShop_01_Interior", BGM = "BGM_Shop", Area = new QuavaRix.GrSize { Width = 4, Height = 4 }, PivotOffset = new QuavaRix.Vector2f() };
        t.L10N.Shop.Records[101] = new QuavaRix.Blueprint.L10N.Shop { ID = 101, ExtName = "Furniture shop", Desc = "Furniture on display" };
        // A broken furniture shop (Dummy) of the same group, opened into the second grade, that asks a higher level than a
        // new player's and the main quest of the parcels done.
        t.Shop.Records[102] = new Shop { ID = 102, GroupID = 1, ShopType = ShopType.FurnitureShop, Grade = 1, Dummy = true, LevLimit = 1, BundleNumber = -1,
            Exterior = "FurnitureShop_Broken", BGM = "BGM_Shop", Area = new QuavaRix.GrSize { Width = 4, Height = 4 }, PivotOffset = new QuavaRix.Vector2f() };
        t.L10N.Shop.Records[102] = new QuavaRix.Blueprint.L10N.Shop { ID = 102, ExtName = "Furniture shop (broken)", Desc = "Furniture on display" };
        t.Shop.Records[103] = new Shop { ID = 103, GroupID = 1, ShopType = ShopType.FurnitureShop, Grade = 2, LevLimit = 10, QuestLimit = 102, StandCount = 4, BundleNumber = -1,
            Exterior = "FurnitureShop_01", Interior = "FurnitureShop_01_Interior", BGM = "BGM_Shop", Area = new QuavaRix.GrSize { Width = 4, Height = 4 }, PivotOffset = new QuavaRix.Vector2f() };
        t.L10N.Shop.Records[103] = new QuavaRix.Blueprint.L10N.Shop { ID = 103, ExtName = "Grand furniture shop", Desc = "More furniture on display" };
        t.L10N.UIString.Records["QuestLimit"] = new QuavaRix.Blueprint.L10N.UIString { Name = "QuestLimit", T = "Quest: {0}" };
        // A display piece above a new player's level (the others on display are the furniture rows of the places).
        t.Furniture.Records[40101] = new Furniture { ID = 40101, Name = "Furniture_Sofa", Type = FurnitureType.Furniture, Fillter = FurnitureFillterType.Furniture, Area = new QuavaRix.Vector3f { X = 2, Y = 1, Z = 1 },
            PivotOffset = new QuavaRix.Vector2f(), Placement = 1, LevLimit = 10, BoardShopCoin = 200, DisplayShopCoin = 200, InteriorPoint = 20, BundleNumber = -1 };
        t.L10N.Furniture.Records[40101] = new QuavaRix.Blueprint.L10N.Furniture { ID = 40101, ExtName = "Sofa" };
        for (short slot = 1; slot <= 4; slot++)
            t.ShopSchedule.Records[slot] = new ShopSchedule { ID = slot, ShopID = 101, Display = 1 };

        // The equipment display shop: body accessories on its mannequins (shown spinning on their stands), two for
        // either gender and one for men only; each a piece of the collection (the talk tree's All Category Widget).
        t.Shop.Records[201] = new Shop { ID = 201, GroupID = 2, ShopType = ShopType.EquipmentShop, Grade = 1, LevLimit = 1, StandCount = 3, BundleNumber = -1,
            Exterior = "EquipmentShop_01", Interior = "EquipmentShop_01_Interior", BGM = "BGM_Shop", Area = new QuavaRix.GrSize { Width = 4, Height = 4 }, PivotOffset = new QuavaRix.Vector2f() };
        t.L10N.Shop.Records[201] = new QuavaRix.Blueprint.L10N.Shop { ID = 201, ExtName = "Clothes shop", Desc = "Clothes on display" };
        foreach (var e in new (int, string, Gender, string)[] { (21101, "Acc_Bag01", Gender.Both, "Shoulder bag"), (21102, "Acc_Wing01", Gender.Both, "Paper wings"), (21103, "Acc_Cape01", Gender.Male, "Knight's cape") })
        {
            t.Equipment.Records[e.Item1] = new Equipment { ID = e.Item1, Name = e.Item2, Socket = Socket.BodyAcc, Gender = e.Item3, Grade = EquipmentGrade.C, LevLimit = 1, DisplayShopCrystal = 5, DpRate = 1, BundleNumber = -1,
                Collect = true, DecoOrder = e.Item1 - 21100 };
            t.L10N.Equipment.Records[e.Item1] = new QuavaRix.Blueprint.L10N.Equipment { ID = e.Item1, ExtName = e.Item4 };
        }
        t.L10N.UIString.Records["Alert_ItemForMan"] = new QuavaRix.Blueprint.L10N.UIString { Name = "Alert_ItemForMan", T = "This is for men only" };
        t.L10N.UIString.Records["Alert_ItemForWoman"] = new QuavaRix.Blueprint.L10N.UIString { Name = "Alert_ItemForWoman", T = "This is for women only" };
    }
}
