// Table records of the server's starting state: the house, farm plots and factory a new player's town holds
// (the lowest-numbered row of each table) and the farm plot count by level. Bundle number -1: the shipped bundle of the
// kind (data/StreamingAssets/.../AssetBundleMeta lists no numbered ones).
using QuavaRix.Blueprint;
using L10N = QuavaRix.Blueprint.L10N;

static partial class Program
{
    static partial void SeedServer(BlueprintTables t)
    {
        foreach (var h in new (int, string, short, short)[] { (1, "House_01", 1, 1), (2, "House_02", 2, 5) })
        {
            t.House.Records[h.Item1] = new House { ID = h.Item1, Name = h.Item2, InteriorName = h.Item2 + "_Interior", Area = new QuavaRix.GrSize { Width = 6, Height = 6 }, PivotOffset = new QuavaRix.Vector2f(),
                Grade = h.Item3, LevLimit = h.Item4, GroupID = 1, BundleNumber = -1, LinoleumSlotCount = 1, WallPaperSlotCount = 1 };
            t.L10N.House.Records[h.Item1] = new L10N.House { ID = h.Item1, ExtName = "House " + h.Item3, Description = "A home of grade " + h.Item3 };
        }

        t.Farm.Records[1] = new Farm { ID = 1, Exterior = "Farm_01", Area = new QuavaRix.GrSize { Width = 2, Height = 2 }, PivotOffset = new QuavaRix.Vector2f(), Price = 10, BundleNumber = -1 };
        t.L10N.Farm.Records[1] = new L10N.Farm { ID = 1, ExtName = "Farm plot" };
        for (short lv = 1; lv <= 10; lv++)
            t.FarmQty.Records[lv] = new FarmQty { Lv = lv, MaxQty = 3 + lv };

        foreach (var f in new (int, string, FactoryType)[] { (1, "Juicer", FactoryType.Juicer), (2, "Grill", FactoryType.Grill) })
        {
            t.Factory.Records[f.Item1] = new Factory { ID = f.Item1, Name = f.Item2, Type = f.Item3, Area = new QuavaRix.GrSize { Width = 3, Height = 3 }, PivotOffset = new QuavaRix.Vector2f(),
                DefaultSlot = 2, LevLimit1 = 1, Price1 = 100 * f.Item1, BundleNumber = -1 };
            t.L10N.Factory.Records[f.Item1] = new L10N.Factory { ID = f.Item1, ExtName = f.Item2 };
        }
    }
}
