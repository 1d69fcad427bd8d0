// Table records of the places jobs: outdoor props, furniture, the house's next grade, sites and their field slots,
// slot buildings (the dock) and the prop store's themes.
using QuavaRix.Blueprint;
using L10N = QuavaRix.Blueprint.L10N;

static partial class Program
{
    static partial void SeedPlaces(BlueprintTables t)
    {
        // Two outdoor props (1x1), bought with coins; each adds to the town's field point.
        foreach (var a in new (int, string, string, int)[] { (30001, "Prop_Bench", "Bench", 100), (30002, "Prop_Lamp", "Lamp", 200) })
        {
            t.Artifact.Records[a.Item1] = new Artifact { ID = a.Item1, Exterior = a.Item2, Type = ArtifactType.Prop, Area = new QuavaRix.Vector3f { X = 1, Y = 1, Z = 1 },
                PivotOffset = new QuavaRix.Vector2f(), LevLimit = 1, Shop = true, PriceCoin = a.Item4, FieldPoint = 10, ViewPort = 1f, BundleNumber = -1 };
            t.L10N.Artifact.Records[a.Item1] = new L10N.Artifact { ExtName = a.Item3, Desc = a.Item3 };
        }

        // Three pieces of furniture that stand on the floor (the closet's tap opens its cabinet) and a wall item.
        foreach (var f in new (int, string, string, FurnitureFillterType, short)[] {
            (40001, "Furniture_Chair", "Chair", FurnitureFillterType.Furniture, 1), (40002, "Furniture_Table", "Table", FurnitureFillterType.Furniture, 1),
            (40003, "Furniture_Clock", "Wall clock", FurnitureFillterType.WallFurniture, 2), (40005, "Furniture_closet", "Closet", FurnitureFillterType.Furniture, 1) })
        {
            t.Furniture.Records[f.Item1] = new Furniture { ID = f.Item1, Name = f.Item2, Type = FurnitureType.Furniture, Fillter = f.Item4, Area = new QuavaRix.Vector3f { X = 1, Y = 1, Z = 1 },
                PivotOffset = new QuavaRix.Vector2f(), Placement = f.Item5, LevLimit = 1, BoardShopCoin = 50, DisplayShopCoin = 50, InteriorPoint = 5, BundleNumber = -1 };
            t.L10N.Furniture.Records[f.Item1] = new L10N.Furniture { ID = f.Item1, ExtName = f.Item3 };
        }
        // The closet is sold on the board, not on the furniture shop's stands.
        t.Furniture.Records[40005].DisplayShopCoin = 0;
        // A wallpaper, hung slot by slot on the house's walls (sold on the board, not on the furniture shop's stands).
        t.Furniture.Records[40004] = new Furniture { ID = 40004, Name = "Wallpaper_Stripe", Type = FurnitureType.Wallpaper, Fillter = FurnitureFillterType.Wallpaper,
            Area = new QuavaRix.Vector3f { X = 1, Y = 1, Z = 1 }, PivotOffset = new QuavaRix.Vector2f(), LevLimit = 1, BoardShopCoin = 50, InteriorPoint = 5, BundleNumber = -1 };
        t.L10N.Furniture.Records[40004] = new L10N.Furniture { ID = 40004, ExtName = "Striped wallpaper" };

        // The house's third grade (the server's state gives grades 1 and 2).
        t.House.Records[3] = new House { ID = 3, Name = "House_03", InteriorName = "House_03_Interior", Area = new QuavaRix.GrSize { Width = 6, Height = 6 }, PivotOffset = new QuavaRix.Vector2f(),
            Grade = 3, LevLimit = 8, GroupID = 1, LinoleumSlotCount = 1, WallPaperSlotCount = 1 };
        t.L10N.House.Records[3] = new L10N.House { ID = 3, ExtName = "House 3", Description = "A home of grade 3" };

        // The building materials a site asks for (barn items, bought with crystals where lacking).
        foreach (var m in new (int, string, string)[] { (21001, "Nail", "Nails"), (21002, "Plank", "Planks") })
        {
            t.Stuff.Records[m.Item1] = new Stuff { ID = m.Item1, Name = m.Item2, Type = StuffType.Barn, LevLimit = 1, Price = 10, CrystalCost = 2, Desc = m.Item3 };
            t.L10N.Stuff.Records[m.Item1] = new L10N.Stuff { ID = m.Item1, ExtName = m.Item3, Desc = m.Item3 };
        }

        // Two sites, each on a field slot of the town's map: the first opens at once, the second asks for field points and
        // is built of two nails and three planks.
        foreach (var s in new (int, string, int)[] { (1, "Site_01", 0), (2, "Site_02", 30) })
        {
            t.Site.Records[s.Item1] = new Site { ID = s.Item1, Name = s.Item2, Area = new QuavaRix.GrSize { Width = 4, Height = 4 }, PivotOffset = new QuavaRix.Vector2f(), LevLimit = 1, FieldPointLimit = s.Item3,
                Material1 = s.Item3 == 0 ? null : new QuavaRix.MaterialItem { ItemRef = 21001, Count = 2 }, Material2 = s.Item3 == 0 ? null : new QuavaRix.MaterialItem { ItemRef = 21002, Count = 3 } };
            t.L10N.Site.Records[s.Item1] = new L10N.Site { ID = s.Item1, ExtName = "Site " + s.Item1 };
            t.FieldSlot.Records[100 + s.Item1] = new QuavaRix.Blueprint.FieldSlot { Type = FieldSlotType.Site, ReferenceID = s.Item1 };
        }

        // The dock on its field slot: the broken one a town starts with, and the one it is rebuilt to.
        foreach (var b in new (int, int, int)[] { (1, 1, 0), (2, 2, 300) })
        {
            t.SlotBuilding.Records[b.Item1] = new SlotBuilding { ID = b.Item1, Type = SlotBuildingType.Dock, Grade = b.Item2, Dummy = b.Item2 == 1, LevLimit = 1, GroupID = 1, Exterior = "Dock_0" + b.Item2,
                Area = new QuavaRix.GrSize { Width = 4, Height = 4 }, PivotOffset = new QuavaRix.Vector2f(), Price = b.Item3, BundleNumber = -1 };
            t.L10N.SlotBuilding.Records[b.Item1] = new L10N.SlotBuilding { ID = b.Item1, ExtName = "Dock " + b.Item2, BuildDescription = "Builds the dock" };
        }

        // The prop store's two themes.
        foreach (var th in new (int, string)[] { (1, "Garden"), (2, "Street") })
        {
            t.ThemeShop.Records[th.Item1] = new ThemeShop { ID = th.Item1, Name = th.Item2, Activation = true, LevLimit = 1 };
            t.L10N.ThemeShop.Records[th.Item1] = new L10N.ThemeShop { ID = th.Item1, ExtName = th.Item2, Desc = th.Item2 };
        }
    }
}
