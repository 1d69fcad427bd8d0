// Table records of the delivery pot's boats (the boats themselves and the goods they ask for are the orders' rows,
// Seed.Orders.cs): the rewards that a boat brings back, the building materials of the sites (Seed.Places.cs), the coin
// of helping to fill a boat, and the texts of the pot and its boats.
using QuavaRix.Blueprint;
using L10N = QuavaRix.Blueprint.L10N;

static partial class Program
{
    static partial void SeedBoats(BlueprintTables t)
    {
        t.BoatOrderReward.Records[1] = new BoatOrderReward { RewardItemId = 21001 };
        t.BoatOrderReward.Records[2] = new BoatOrderReward { RewardItemId = 21002 };
        // The coin a visitor earns for each of the boats' goods put in a box that asks for help.
        t.Stuff.Records[29101].BoatHelpCoin = 5;
        t.Stuff.Records[29102].BoatHelpCoin = 8;
        foreach (var (key, text) in new (string, string)[] { ("FieldProp_DeliveryPot", "Delivery Pot"), ("DragonBoat_Number", "Boat {0}"),
            ("DragonBoat_DeliveryTime", "Delivers in {0} minutes"), ("DragonBoat_RemainTime2", "Back in {0}"),
            ("CrystalPayment_LackGoods", "Not enough goods. Buy the rest with crystals?"), ("ShippingTooltip_TownOwnersBox", "Only the town's owner fills this box") })
            t.L10N.UIString.Records[key] = new L10N.UIString { Name = key, T = text };
    }
}
