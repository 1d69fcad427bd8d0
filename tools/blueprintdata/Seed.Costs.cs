// The prices and costs that the jobs read and that the groups' rows left at 0: the crystal price of every good (what a
// lacking one costs in crystals, DataHelper's CrystalCost), what the house's next grades take (the upgrade widget shows
// a house's price as its materials), and a bingo mission row (its text) for every action a bingo box may ask.
using QuavaRix.Blueprint;
using L10N = QuavaRix.Blueprint.L10N;

static partial class Program
{
    static partial void SeedCosts(BlueprintTables t)
    {
        // A good's crystal price, a tenth of its coin price, at least one.
        foreach (var stuff in t.Stuff.Records.Values)
            if (stuff.CrystalCost == 0)
                stuff.CrystalCost = System.Math.Max(1, stuff.Price / 10);

        // A house's next grade takes planks and nails, more for each grade.
        foreach (var house in t.House.Records.Values)
            if (house.Grade > 1 && house.Material1 == null)
            {
                house.Material1 = new QuavaRix.MaterialItem { ItemRef = 21002, Count = (short)(2 * (house.Grade - 1)) };
                house.Material2 = new QuavaRix.MaterialItem { ItemRef = 21001, Count = (short)(2 * (house.Grade - 1)) };
            }

        // A bingo box's mission: its action's row (keyed by the action), its goal, rewards and text.
        foreach (var (action, text) in new (BingoAction, string)[] {
            (BingoAction.FarmCropCollect, "Harvest crops"), (BingoAction.LivestockProductCollect, "Collect from the ranch's animals"),
            (BingoAction.FactoryProductCollect, "Collect goods from the factories"), (BingoAction.TreeFruitCollect, "Pick fruit from the trees"),
            (BingoAction.RoadShopItemSell, "Sell in your road shop"), (BingoAction.RoadShopItemBuy, "Buy from a road shop"),
            (BingoAction.BoardOrderComplete, "Fill orders on the order board"), (BingoAction.WildTreeCollect, "Cut wild trees"),
            (BingoAction.WildRockCollect, "Break wild rocks"), (BingoAction.WildFlowerCollect, "Pick wild flowers"),
            (BingoAction.WildShellfishCollect, "Dig up shellfish"), (BingoAction.RaftClose, "Send the raft"),
            (BingoAction.RaftBoxAssist, "Help fill a friend's raft"), (BingoAction.Fishing, "Catch fish"),
            (BingoAction.FriendTownVisit, "Visit friends' towns"), (BingoAction.WildAnimalKick, "Chase away wild animals"),
            (BingoAction.PondFishingJoin, "Join a pond fishing contest"), (BingoAction.FarmCropWater, "Water crops"),
            (BingoAction.LetterAdd, "Leave letters in friends' towns"), (BingoAction.Roulette, "Spin the roulette") })
        {
            int no = (int)action;
            if (t.BingoMissionReward.Records.ContainsKey(no))
                continue;
            t.BingoMissionReward.Records[no] = new BingoMission { No = no, Action = action, ActionCount = 5, LevLimit = 1,
                Coin = new QuavaRix.Vector2 { X = 10, Y = 50 }, Exp = new QuavaRix.Vector2 { X = 5, Y = 10 } };
            t.L10N.BingoMission.Records[no] = new L10N.BingoMission { No = no, ExtName = text };
        }
    }
}
