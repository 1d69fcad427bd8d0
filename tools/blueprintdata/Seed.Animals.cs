// Table records of the wild animals and the aquarium's feeding: two wild animals of the town's closed sites (their models
// in the numbered bundle Animal_0 that a player above level 5 gets, their animation sets in the unnumbered Animal
// bundle), the slingshot (22002) that kicks them (UIStateKickAnimal), and the hearts a visitor gets for feeding a tank.
using QuavaRix.Blueprint;

static partial class Program
{
    static partial void SeedAnimals(BlueprintTables t)
    {
        foreach (var a in new (int, string, string)[] { (501, "WildAnimal_Rabbit", "rabbit"), (502, "WildAnimal_Fox", "fox") })
            t.Animal.Records[a.Item1] = new Animal { ID = a.Item1, Name = a.Item2, BoneName = a.Item3, LevLimit = 1, WalkSpeed = 1f, RunSpeed = 3f, BundleNumber = 0 };
        t.Equipment.Records[22002] = new Equipment { ID = 22002, Name = "tool_slingshot", Socket = Socket.RightHand, Gender = Gender.Both, Grade = EquipmentGrade.C, AnimSet = "slingshot", LevLimit = 1, BundleNumber = -1 };
        t.Constant.Records[ConstantType.AquariumFishFeedHelperRewardHeart] = new Constant { ID = ConstantType.AquariumFishFeedHelperRewardHeart, Value = "2" };
        t.L10N.UIString.Records["Alert_FishFeedCountMax"] = new QuavaRix.Blueprint.L10N.UIString { Name = "Alert_FishFeedCountMax", T = "No fish feed left" };
    }
}
