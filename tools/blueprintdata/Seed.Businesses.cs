// Table records of the businesses: the advert paper of the road shops, the beauty shop and its grades.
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
    }
}
