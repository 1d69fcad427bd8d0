// Table records of walking the town, emotions, P2P, houses and visits: the emotions that the Emotion Widget offers
// (those marked Default) and one that is not offered until bought; the default wallpaper and linoleum that a house's
// interior is dressed in when it has none of its own; the houses' art (exterior and interior) in the unnumbered bundles
// that ship in data/AssetBundles.
using QuavaRix.Blueprint;
using L10N = QuavaRix.Blueprint.L10N;

static partial class Program
{
    static partial void SeedWalk(BlueprintTables t)
    {
        foreach (var e in new (int, EmotionState, FacialExpressions, bool, string)[] { (1, EmotionState.Smile, FacialExpressions.Smile, true, "Smile"), (2, EmotionState.Joy, FacialExpressions.Joy, true, "Joy"),
            (3, EmotionState.Sad, FacialExpressions.Sad, true, "Sad"), (4, EmotionState.Angry, FacialExpressions.Angry, false, "Angry") })
        {
            t.Emotion.Records[e.Item1] = new Emotion { ID = e.Item1, State = e.Item2, Default = e.Item4, Price = e.Item4 ? 0 : 10, Index = (short)e.Item1,
                MaleFacialExpr = e.Item3, FemaleFacialExpr = e.Item3 };
            t.L10N.Emotion.Records[e.Item1] = new L10N.Emotion { ExtName = e.Item5, MaleSpeak = e.Item5 + "!", FemaleSpeak = e.Item5 + "!" };
        }

        foreach (var f in new (int, string, FurnitureType, string)[] { (49001, "Wallpaper_Basic", FurnitureType.Wallpaper, "Plain wallpaper"), (49002, "Linoleum_Basic", FurnitureType.Linoleum, "Plain floor") })
        {
            t.Furniture.Records[f.Item1] = new Furniture { ID = f.Item1, Name = f.Item2, Type = f.Item3, Area = new QuavaRix.Vector3f { X = 1, Y = 1, Z = 1 }, BundleNumber = -1 };
            t.L10N.Furniture.Records[f.Item1] = new L10N.Furniture { ID = f.Item1, ExtName = f.Item4 };
        }
        // The buildings the town loads as it is entered (the houses, the aquarium) have their art in the unnumbered
        // bundles that ship in data/AssetBundles; a numbered one is in no bundle list, and its model is not made.
        foreach (var aquarium in t.Aquarium.Records.Values)
            aquarium.BundleNumber = -1;
        foreach (var house in t.House.Records.Values)
        {
            house.BundleNumber = -1;
            if (house.WallPaperID == 0)
                house.WallPaperID = 49001;
            if (house.LinoleumID == 0)
                house.LinoleumID = 49002;
        }
    }
}
