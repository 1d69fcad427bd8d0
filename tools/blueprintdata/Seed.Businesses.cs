// Table records of the businesses: the advert paper of the road shops, the beauty shop and its grades, the
// furniture and equipment display shops.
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

        // The furniture display shop of the town, its four display slots (furniture on stands, Display 1) and its
        // interior with the slots' sockets.
        t.Shop.Records[101] = new Shop { ID = 101, GroupID = 1, ShopType = ShopType.FurnitureShop, Grade = 1, LevLimit = 1, StandCount = 4, BundleNumber = -1,
            Exterior = "FurnitureShop_01", Interior = "FurnitureShop_01_Interior", BGM = "BGM_Shop", Area = new QuavaRix.GrSize { Width = 4, Height = 4 }, PivotOffset = new QuavaRix.Vector2f() };
        t.L10N.Shop.Records[101] = new QuavaRix.Blueprint.L10N.Shop { ID = 101, ExtName = "Furniture shop", Desc = "Furniture on display" };
        // A display piece above a new player's level (the others on display are the furniture rows of the places).
        t.Furniture.Records[40101] = new Furniture { ID = 40101, Name = "Furniture_Sofa", Type = FurnitureType.Furniture, Fillter = FurnitureFillterType.Furniture, Area = new QuavaRix.Vector3f { X = 2, Y = 1, Z = 1 },
            PivotOffset = new QuavaRix.Vector2f(), Placement = 1, LevLimit = 10, BoardShopCoin = 200, DisplayShopCoin = 200, InteriorPoint = 20, BundleNumber = -1 };
        t.L10N.Furniture.Records[40101] = new QuavaRix.Blueprint.L10N.Furniture { ID = 40101, ExtName = "Sofa" };
        for (short slot = 1; slot <= 4; slot++)
            t.ShopSchedule.Records[slot] = new ShopSchedule { ID = slot, ShopID = 101, Display = 1 };

        // The equipment display shop: body accessories on its mannequins (shown spinning on their stands), two for
        // either gender and one for men only.
        t.Shop.Records[201] = new Shop { ID = 201, GroupID = 2, ShopType = ShopType.EquipmentShop, Grade = 1, LevLimit = 1, StandCount = 3, BundleNumber = -1,
            Exterior = "EquipmentShop_01", Interior = "EquipmentShop_01_Interior", BGM = "BGM_Shop", Area = new QuavaRix.GrSize { Width = 4, Height = 4 }, PivotOffset = new QuavaRix.Vector2f() };
        t.L10N.Shop.Records[201] = new QuavaRix.Blueprint.L10N.Shop { ID = 201, ExtName = "Clothes shop", Desc = "Clothes on display" };
        foreach (var e in new (int, string, Gender, string)[] { (21101, "Acc_Bag01", Gender.Both, "Shoulder bag"), (21102, "Acc_Wing01", Gender.Both, "Paper wings"), (21103, "Acc_Cape01", Gender.Male, "Knight's cape") })
        {
            t.Equipment.Records[e.Item1] = new Equipment { ID = e.Item1, Name = e.Item2, Socket = Socket.BodyAcc, Gender = e.Item3, Grade = EquipmentGrade.C, LevLimit = 1, DisplayShopCrystal = 5, DpRate = 1, BundleNumber = -1 };
            t.L10N.Equipment.Records[e.Item1] = new QuavaRix.Blueprint.L10N.Equipment { ID = e.Item1, ExtName = e.Item4 };
        }
        t.L10N.UIString.Records["Alert_ItemForMan"] = new QuavaRix.Blueprint.L10N.UIString { Name = "Alert_ItemForMan", T = "This is for men only" };
        t.L10N.UIString.Records["Alert_ItemForWoman"] = new QuavaRix.Blueprint.L10N.UIString { Name = "Alert_ItemForWoman", T = "This is for women only" };
    }
}
