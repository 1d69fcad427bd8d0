// Table records of the orders, quests and progress jobs: achievements, ...
using QuavaRix.Blueprint;
using L10N = QuavaRix.Blueprint.L10N;

static partial class Program
{
    static partial void SeedOrders(BlueprintTables t)
    {
        // Achievements: two groups of one step each; the first gives the exp of two levels (100 + 200, see the levels).
        t.Achievement.Records[1001] = new Achievement { ID = 1001, GroupID = 1, Name = "Achieve_Harvest", Step = 1, TargetCount = 10, Coin = 100, Exp = 300 };
        t.Achievement.Records[2001] = new Achievement { ID = 2001, GroupID = 2, Name = "Achieve_Friend", Step = 1, TargetCount = 5, Coin = 50, Crystal = 5 };
        t.L10N.Achievement.Records[1001] = new L10N.Achievement { Title = "Harvester", Desc = "Harvest 10 crops." };
        t.L10N.Achievement.Records[2001] = new L10N.Achievement { Title = "Good neighbour", Desc = "Make 5 friends." };
    }
}
