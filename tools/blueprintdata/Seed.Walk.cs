// Table records of walking the town, emotions, P2P, houses and visits: the emotions that the Emotion Widget offers
// (those marked Default) and one that is not offered until bought.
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
    }
}
