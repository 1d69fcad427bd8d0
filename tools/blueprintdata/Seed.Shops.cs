// The rows of gacha, bingo and random boxes, the wardrobe and profile, the shops, ads and coupons. The server's
// stand-in (stubs/GameServer/GameServer.Shops.cs) repeats the IDs and values it answers with.
using System.Collections.Generic;
using QuavaRix.Blueprint;
using L10N = QuavaRix.Blueprint.L10N;

static partial class Program
{
    static partial void SeedShops(BlueprintTables t)
    {
        // Gacha: the tickets of the first to fourth pick of a board.
        for (int pick = 1; pick <= 4; pick++)
            t.GachaCost.Records[pick] = new GachaCost { ID = pick, TicketCount = pick };

        // The roulette opens at level 3.
        t.ActionPermit.Records[(int)PermitActionType.Roulette] = new ActionPermit { No = (int)PermitActionType.Roulette, Action = PermitActionType.Roulette, Level = 3 };

        // Tickets: the gacha's, two random boxes (with their cool time) and the theme shop's.
        foreach (var (id, type, name) in new (int, TicketType, string)[] {
            (7301, TicketType.Gacha, "Gacha Ticket"), (7101, TicketType.RandomBox, "Wooden Box"),
            (7102, TicketType.RandomBox, "Silver Box"), (7201, TicketType.ThemeShop, "Theme Ticket") })
        {
            t.Ticket.Records[id] = new Ticket { ID = id, Type = type, Name = "Ticket_" + id, LevLimit = 1, Crystal = 5, Grade = TicketGrade.B };
            t.L10N.Ticket.Records[id] = new L10N.Ticket { ID = id, ExtName = name, Desc = name };
        }
        t.RandomBox.Records[7101] = new RandomBox { ID = 7101, TicketID = 7101, CoolTime = 30 };
        t.RandomBox.Records[7102] = new RandomBox { ID = 7102, TicketID = 7102, CoolTime = 60 };
        t.L10N.RandomBox.Records[7101] = new L10N.RandomBox { ID = 7101, ExtName = "Wooden Box", Desc = "Wooden Box" };
        t.L10N.RandomBox.Records[7102] = new L10N.RandomBox { ID = 7102, ExtName = "Silver Box", Desc = "Silver Box" };

        // The ticket shop: gacha tickets for crystals.
        t.TicketShopItem.Records[8701] = new TicketShopItem { ID = 8701, ShopType = TicketShopType.Gacha, CostCrystal = 3, Ticket = new QuavaRix.RewardItem { ItemRef = 7301, Count = 1 } };
        t.TicketShopItem.Records[8702] = new TicketShopItem { ID = 8702, ShopType = TicketShopType.Gacha, CostCrystal = 8, Ticket = new QuavaRix.RewardItem { ItemRef = 7301, Count = 3 } };
        // And the theme shop's tickets (of the prop store's picks).
        t.TicketShopItem.Records[8711] = new TicketShopItem { ID = 8711, ShopType = TicketShopType.ThemeShop, CostCrystal = 4, Ticket = new QuavaRix.RewardItem { ItemRef = 7201, Count = 1 } };
        t.TicketShopItem.Records[8712] = new TicketShopItem { ID = 8712, ShopType = TicketShopType.ThemeShop, CostCrystal = 10, Ticket = new QuavaRix.RewardItem { ItemRef = 7201, Count = 3 } };
        // The season's event shop (Pierre's, Seed.Social): megaphones for crystals until the season closes.
        t.TicketShopItem.Records[8731] = new TicketShopItem { ID = 8731, ShopType = TicketShopType.Season, CostCrystal = 3, Ticket = new QuavaRix.RewardItem { ItemRef = 3000, Count = 3 } };
        t.L10N.UIString.Records["Title_TicketShop_Season"] = new L10N.UIString { Name = "Title_TicketShop_Season", T = "Season Shop" };

        // The store: two coin packs and two crystal packs (Money rows), each bought through its Payment row; the coin
        // packs of level 1 to 10.
        foreach (var (id, coinPack, crystal) in new (int, int, int)[] { (9501, 1, 0), (9502, 2, 0), (9503, 0, 60), (9504, 0, 130) })
        {
            t.Money.Records[id] = new Money { ID = id, GoogleCoinPack = coinPack, AppleCoinPack = coinPack, GoogleCrystal = crystal, AppleCrystal = crystal };
            t.Payment.Records[id] = new Payment { ID = id, GoogleProductCode = "pack_" + id, AppleProductCode = "pack_" + id, AdbrixPrice = 0.99 };
        }
        // What the client says when a purchase's collect is refused (the stand-in can't verify a store's receipt).
        t.L10N.UIString.Records["Alert_PaymentError"] = new L10N.UIString { Name = "Alert_PaymentError", T = "The payment could not be confirmed" };
        for (short lv = 1; lv <= 10; lv++)
            t.CoinPack.Records[lv] = new CoinPack { Lv = lv, CoinPerCrystal = 10, CoinPack1 = 500 * lv, CoinPack2 = 1200 * lv };

        // The chance shop's offers: the first opens once the player has closed a site's widget without opening the site
        // (for crystals, coins its goods), the second after a second barn upgrade (through the store, barn space).
        foreach (var (id, action, value, title, desc) in new (int, ChanceShopAction, int, string, string)[] {
            (8801, ChanceShopAction.SiteOpen, 1, "Builder's Purse", "+1,000 coins"), (8802, ChanceShopAction.BarnCapacityIncrease, 2, "Bigger Barn", "+20 barn space") })
        {
            t.ChanceShop.Records[id] = new ChanceShop { ChanceShopID = id, Action = action, LevLimit = 1, Value = value };
            t.L10N.ChanceShop.Records[id] = new L10N.ChanceShop { ChanceShopID = id, Title = title, Desc = desc, ImageUrl = "" };
        }
        t.Payment.Records[8802] = new Payment { ID = 8802, GoogleProductCode = "chance_8802", AppleProductCode = "chance_8802", AdbrixPrice = 1.99 };
        // The level chance shop's offer at level 3 (keyed by its level), through the store (its Payment row of the same ID).
        t.LevelChanceShop.Records[3] = new LevelChanceShop { LevelChanceShopLv = 3 };
        t.L10N.LevelChanceShop.Records[3] = new L10N.LevelChanceShop { LevelChanceShopLv = 3, Title = "Level 3 Pack", Desc = "An offer for reaching level 3", ImageUrl = "" };
        t.Payment.Records[3] = new Payment { ID = 3, GoogleProductCode = "levelchance_3", AppleProductCode = "levelchance_3", AdbrixPrice = 2.99 };

        // The prop store's themes (named in Seed.Places.cs), each with its two picks for theme tickets (ThemeShopPick
        // 9611-9612); the first's exchange lists two props and a name plate, bought for coins.
        foreach (var (id, name) in new (int, string)[] { (1, "Garden"), (2, "Street") })
            t.ThemeShop.Records[id] = new ThemeShop { ID = id, Name = name, Activation = true, LevLimit = 1, Pick1 = 9611, Pick2 = 9612 };
        t.ThemeShopPick.Records[9611] = new ThemeShopPick { ID = 9611, CostTicketID = 7201, CostTicketQty = 1, RewardQty = 1, Group = 1 };
        t.ThemeShopPick.Records[9612] = new ThemeShopPick { ID = 9612, CostTicketID = 7201, CostTicketQty = 3, RewardQty = 3, Group = 1 };
        // The sets a pick draws from (its group's, by ratio): a bench or a lamp.
        t.ThemeShopPickSet.Records[9621] = new ThemeShopPickSet { ID = 9621, Group = 1, Ratio = 60, RewardType = ThemeShopItemType.Artifact, RewardID = 9601, RewardQtyMin = 1, RewardQtyMax = 1 };
        t.ThemeShopPickSet.Records[9622] = new ThemeShopPickSet { ID = 9622, Group = 1, Ratio = 40, RewardType = ThemeShopItemType.Artifact, RewardID = 9602, RewardQtyMin = 1, RewardQtyMax = 1 };
        // The outfits of the picker on the reveal's stage (GachaB01_SceneCamera), by the pick's grade 1-3.
        foreach (var (id, name) in new (int, string)[] { (10006, "Body_ThemePick01"), (10007, "Body_ThemePick02"), (10008, "Body_ThemePick03") })
            t.Equipment.Records[id] = new Equipment { ID = id, Name = name, Socket = Socket.Body, Gender = Gender.Both, Grade = EquipmentGrade.C, LevLimit = 1, BundleNumber = -1 };
        foreach (var (id, exterior, type, coin, name) in new (int, string, ArtifactType, int, string)[] {
            (9601, "Prop_Bench", ArtifactType.Prop, 100, "Bench"), (9602, "Prop_Lamp", ArtifactType.Prop, 200, "Lamp"), (9603, "Prop_Bench", ArtifactType.NamePlate, 50, "Name Plate") })
        {
            t.Artifact.Records[id] = new Artifact { ID = id, Exterior = exterior, Type = type, Area = new QuavaRix.Vector3f { X = 1, Y = 1, Z = 1 },
                PivotOffset = new QuavaRix.Vector2f(), LevLimit = 1, Shop = true, PriceCoin = coin, FieldPoint = 10, ViewPort = 1f, Collect = true, BundleNumber = -1 };
            t.L10N.Artifact.Records[id] = new L10N.Artifact { ExtName = name, Desc = name };
            t.ThemeShopExchange.Records[id] = new ThemeShopExchange { ID = id, ThemeShop = 1, Type = ThemeShopItemType.Artifact, ItemID = id, ItemQty = 1, RewardItemID = 7201 };
        }

        // Adverts: the letter's and the road shop's, with the heart their fail reward gives.
        t.Advert.Records[8901] = new Advert { ID = 8901, Type = AdvertType.Letter, CoolTime = 60, Crystal = 2, Heart = 3 };
        t.Advert.Records[8902] = new Advert { ID = 8902, Type = AdvertType.RoadShop, CoolTime = 60, Crystal = 0, Heart = 5 };

        // The wardrobe: two clothes, two hats and two bags of each gender (Equipment 10101-10116), the bags of each socket,
        // the collection of the first set.
        foreach (var (id, socket, gender, name) in new (int, Socket, Gender, string)[] {
            (10101, Socket.Body, Gender.Male, "Shirt"), (10102, Socket.Body, Gender.Male, "Coat"),
            (10103, Socket.HeadAcc, Gender.Male, "Cap"), (10104, Socket.HeadAcc, Gender.Male, "Hat"),
            (10105, Socket.BodyAcc, Gender.Male, "Scarf"), (10106, Socket.BodyAcc, Gender.Male, "Bag"),
            (10111, Socket.Body, Gender.Female, "Dress"), (10112, Socket.Body, Gender.Female, "Coat"),
            (10113, Socket.HeadAcc, Gender.Female, "Ribbon"), (10114, Socket.HeadAcc, Gender.Female, "Hat"),
            (10115, Socket.BodyAcc, Gender.Female, "Scarf"), (10116, Socket.BodyAcc, Gender.Female, "Bag") })
        {
            t.Equipment.Records[id] = new Equipment { ID = id, Name = "Equip_" + id, Socket = socket, Gender = gender, Grade = EquipmentGrade.C, LevLimit = 1, Collect = true, BundleNumber = -1 };
            t.L10N.Equipment.Records[id] = new L10N.Equipment { ID = id, ExtName = name };
        }
        foreach (ClothBagType type in new[] { ClothBagType.HeadAcc, ClothBagType.BodyAcc, ClothBagType.Body })
            t.ClothBag.Records[(int)type] = new ClothBag { Capacity = 20 };
        // The cloth collections: the women's and the men's first outfits, each previewed in two sets.
        t.ClothCollection.Records[1] = new ClothCollection { ID = 1, RewardCrystal = 5, Item1 = 10111, Item2 = 10113, Item3 = 10115,
            PreviewSet1 = new List<int> { 10111, 10113 }, PreviewSet2 = new List<int> { 10112, 10114, 10116 } };
        t.ClothCollection.Records[2] = new ClothCollection { ID = 2, RewardCrystal = 5, Item1 = 10101, Item2 = 10103, Item3 = 10105,
            PreviewSet1 = new List<int> { 10101, 10103 }, PreviewSet2 = new List<int> { 10102, 10104, 10106 } };
        t.L10N.ClothCollection.Records[1] = new L10N.ClothCollection { ID = 1, ExtName = "First Outfit" };
        t.L10N.ClothCollection.Records[2] = new L10N.ClothCollection { ID = 2, ExtName = "Gentleman's Outfit" };

        foreach (var (key, text) in new (string, string)[] {
            ("Title_TicketShop_Gacha", "Gacha Tickets"), ("Title_TicketShop_ThemeShop", "Theme Tickets"), ("Gacha_Result_Text", "{0} won {1}"), ("Tooltip_Drag", "Drag a box here"),
            ("Bingo_Complete", "Line {0}"), ("Coin", "Coins"), ("Crystal", "Diamonds"), ("Coupon_Input_Default", "Enter a coupon code"),
            ("Alert_InputNickname", "Enter a new nickname"), ("Alert_NickNamePattern", "Letters and digits only"), ("Alert_Filter_Words", "That name is not allowed"),
            ("Question_NameSubmit", "Change your name to {0}?"), ("Alert_NickNameChanged", "Your nickname is changed"), ("Free", "Free"),
            ("AvatarReset_Title", "A New Look"), ("AvatarReset_Desc", "Make your avatar anew?"),
            ("AvatarReset_Confirm", "Keep this new look?"), ("Password_Input", "Enter your code"), ("Alert_OutOfAdvert", "No advert to watch now"), ("Time_Hour", "h"), ("Time_Min", "m"), ("Time_Sec", "s"), ("Tutorial_ClickHere", "Tap here to write") })
            t.L10N.UIString.Records[key] = new L10N.UIString { Name = key, T = text };
    }
}
