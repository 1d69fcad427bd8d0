// Table records of the places jobs: outdoor props, furniture, the house, sites, slot buildings, field slots, theme shop.
using QuavaRix.Blueprint;

static partial class Program
{
    static partial void SeedPlaces(BlueprintTables t)
    {
        // Two outdoor props: a bench (1x1) and a lamp (1x1), bought with coins or crystals.
        foreach (var a in new (int, string, string, int, int)[] { (30001, "Prop_Bench", "Bench", 100, 2), (30002, "Prop_Lamp", "Lamp", 200, 3) })
        {
            t.Artifact.Records[a.Item1] = new Artifact { ID = a.Item1, Exterior = a.Item2, Type = ArtifactType.Prop, Area = new QuavaRix.Vector3f { X = 1, Y = 1, Z = 1 },
                PivotOffset = new QuavaRix.Vector2f { X = 0, Y = 0 }, LevLimit = 1, Shop = true, PriceCoin = a.Item4, PriceCrystal = a.Item5, FieldPoint = 10, ViewPort = 1f };
            t.L10N.Artifact.Records[a.Item1] = new QuavaRix.Blueprint.L10N.Artifact { ExtName = a.Item3, Desc = a.Item3 };
        }
    }
}
