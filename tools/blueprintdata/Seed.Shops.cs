// The rows of gacha, bingo and random boxes, the wardrobe and profile, the shops, ads and coupons. The server's
// stand-in (stubs/GameServer/GameServer.Shops.cs) repeats the IDs and values it answers with.
using QuavaRix.Blueprint;
using L10N = QuavaRix.Blueprint.L10N;

static partial class Program
{
    static partial void SeedShops(BlueprintTables t)
    {
        // Gacha: the tickets of the first to fourth pick of a board.
        for (int pick = 1; pick <= 4; pick++)
            t.GachaCost.Records[pick] = new GachaCost { ID = pick, TicketCount = pick };

        // Tickets: the gacha's, two random boxes (with their cool time) and the theme shop's.
        foreach (var (id, type, name) in new (int, TicketType, string)[] {
            (7001, TicketType.Gacha, "Gacha Ticket"), (7101, TicketType.RandomBox, "Wooden Box"),
            (7102, TicketType.RandomBox, "Silver Box"), (7201, TicketType.ThemeShop, "Theme Ticket") })
        {
            t.Ticket.Records[id] = new Ticket { ID = id, Type = type, Name = "Ticket_" + id, LevLimit = 1, Crystal = 5, Grade = TicketGrade.B };
            t.L10N.Ticket.Records[id] = new L10N.Ticket { ID = id, ExtName = name, Desc = name };
        }
        t.RandomBox.Records[7101] = new RandomBox { ID = 7101, TicketID = 7101, CoolTime = 30 };
        t.RandomBox.Records[7102] = new RandomBox { ID = 7102, TicketID = 7102, CoolTime = 60 };

        // The ticket shop: gacha tickets for crystals.
        t.TicketShopItem.Records[8701] = new TicketShopItem { ID = 8701, ShopType = TicketShopType.Gacha, CostCrystal = 3, Ticket = new QuavaRix.RewardItem { ItemRef = 7001, Count = 1 } };
        t.TicketShopItem.Records[8702] = new TicketShopItem { ID = 8702, ShopType = TicketShopType.Gacha, CostCrystal = 8, Ticket = new QuavaRix.RewardItem { ItemRef = 7001, Count = 3 } };

        foreach (var (key, text) in new (string, string)[] {
            ("Title_TicketShop_Gacha", "Gacha Tickets"), ("Gacha_Result_Text", "{0} won {1}"), ("Tooltip_Drag", "Drag a box here"),
            ("Bingo_Complete", "Line {0}") })
            t.L10N.UIString.Records[key] = new L10N.UIString { Name = key, T = text };
    }
}
