// Table records of the social jobs: friends, chat, letters, mail, the tutorial, settings.
using QuavaRix.Blueprint;

static partial class Program
{
    static partial void SeedSocial(BlueprintTables t)
    {
        // The NPC town that heads the friend list (FriendSlot.UpdateNpcTownView).
        t.Npc.Records[2007] = new Npc { ID = 2007, Name = "NPC_Mayor", Active = true };
        t.L10N.Npc.Records[2007] = new QuavaRix.Blueprint.L10N.Npc { ID = 2007, ExtName = "Mayor's Town" };

        // The friend list's alerts.
        t.L10N.UIString.Records["Alert_FriendCountMax"] = new QuavaRix.Blueprint.L10N.UIString { Name = "Alert_FriendCountMax", T = "Your friend list is full" };
        t.L10N.UIString.Records["Alert_Friend_Added"] = new QuavaRix.Blueprint.L10N.UIString { Name = "Alert_Friend_Added", T = "{0} is now your friend" };

        // The preferences that the settings' notification list shows (Push) or keeps elsewhere.
        foreach (AvatarPreferenceType type in System.Enum.GetValues(typeof(AvatarPreferenceType)))
            if (type != AvatarPreferenceType.Undefined)
                t.AvatarPreference.Records[type] = new AvatarPreference { Type = type, Push = type != AvatarPreferenceType.RaftHelp };

        // The tutorial's first steps (CutsceneManager plays "T_" + Name, in the order of their IDs), and the NPCs they
        // meet: each an agent standing at its fixed waypoint (Map13.Npc.xml), talking from its dialog script.
        t.Tutorial.Records[1] = new Tutorial { ID = 1, Name = "GreetJames", Activation = true, LevLimit = 1 };
        t.Tutorial.Records[2] = new Tutorial { ID = 2, Name = "MeetWiz", Activation = true, LevLimit = 1 };
        foreach (var npc in new[] { (1000, "NPC_James", "James"), (2001, "NPC_Wiz", "Wiz"), (1053, "NPC_Pierre", "Pierre") })
        {
            t.Npc.Records[npc.Item1] = new Npc { ID = npc.Item1, Name = npc.Item2, Active = true, BoneName = "human", AnimSets = new System.Collections.Generic.List<string> { "human" },
                DefaultAgentState = "OutdoorFixed_Default", DialogFiles = new System.Collections.Generic.List<string> { npc.Item3 } };
            t.L10N.Npc.Records[npc.Item1] = new QuavaRix.Blueprint.L10N.Npc { ID = npc.Item1, ExtName = npc.Item3 };
        }
        // Wiz's look, in which the theme pick's reveal dresses its picker too (PropStoreThemePick.SetEquipPart).
        var wiz = t.Npc.Records[2001];
        wiz.HairColorID = 1; wiz.SkinColorID = 1; wiz.Hair = 10003; wiz.Face = 10005;
        // Pierre keeps the season's event shop (EventShopActionSelect: an NPC whose actions hold the ticket shop).
        t.Npc.Records[1053].ActionStrings = new System.Collections.Generic.List<Action> { Action.TicketShop };
        t.L10N.Dialog.Records["t0_greet_1"] = new QuavaRix.Blueprint.L10N.Dialog { ID = "t0_greet_1", Text01 = "Welcome to town! I am James, the station master." };
        t.L10N.Dialog.Records["t00_meet_1"] = new QuavaRix.Blueprint.L10N.Dialog { ID = "t00_meet_1", Text01 = "Hello there, I am Wiz." };
        t.L10N.Dialog.Records["t00_greet_pierre_1"] = new QuavaRix.Blueprint.L10N.Dialog { ID = "t00_greet_pierre_1", Text01 = "And I am Pierre, the craftsman." };

        // The one-to-one chat's and the letters' texts.
        foreach (var (key, text) in new[] {
            ("Alert_OneToOne_Wait", "Waiting for an answer"), ("Alert_OneToOne_Block", "This player takes no one-to-one chat"),
            ("Chat_OneToOne_Info", "{0} would like to chat"), ("Chat_OneToOne_Denied", "The chat was declined"),
            ("Chat_OneToOne_Start", "The chat has begun"), ("Chat_OneToOne_End", "The chat has ended"), ("Tutorial_ClickHere", "Tap here"),
            ("Letter_GuideToWrite", "A letter can't be left here. Walk to a free spot?"), ("Letter_AutoDeleteAfter", "Gone in {0}"),
            ("HudLetter_MaxCount", "Full") })
            t.L10N.UIString.Records[key] = new QuavaRix.Blueprint.L10N.UIString { Name = key, T = text };

        // The parcel's stamp (PackageWidget.packageStampTicketRef) and the pink rose (RoseGiftWidget.pinkRoseTicketRef).
        t.Ticket.Records[6000] = new Ticket { ID = 6000, Type = TicketType.PackageStamp, Name = "Ticket_PackageStamp", LevLimit = 1, Crystal = 2, Grade = TicketGrade.B };
        t.L10N.Ticket.Records[6000] = new QuavaRix.Blueprint.L10N.Ticket { ID = 6000, ExtName = "Parcel stamp", Desc = "Sends a parcel." };
        // The chat's megaphone (MegaphoneWidget.megaphoneTicketRef), bought at the ticket shop's megaphone page.
        t.Ticket.Records[3000] = new Ticket { ID = 3000, Type = TicketType.Megaphone, Name = "Ticket_Megaphone", LevLimit = 1, Crystal = 1, Grade = TicketGrade.B };
        t.L10N.Ticket.Records[3000] = new QuavaRix.Blueprint.L10N.Ticket { ID = 3000, ExtName = "Megaphone", Desc = "Speaks to every channel." };
        t.TicketShopItem.Records[8721] = new TicketShopItem { ID = 8721, ShopType = TicketShopType.Megaphone, CostCrystal = 2, Ticket = new QuavaRix.RewardItem { ItemRef = 3000, Count = 1 } };
        t.L10N.UIString.Records["Title_TicketShop_Megaphone"] = new QuavaRix.Blueprint.L10N.UIString { Name = "Title_TicketShop_Megaphone", T = "Megaphones" };
        t.Ticket.Records[7000] = new Ticket { ID = 7000, Type = TicketType.Rose, Name = "Ticket_RosePink", LevLimit = 1, Crystal = 1, Grade = TicketGrade.B };
        t.L10N.Ticket.Records[7000] = new QuavaRix.Blueprint.L10N.Ticket { ID = 7000, ExtName = "Pink rose", Desc = "A rose to give." };
        // The rose shop: red rose buds (RoseShopWidget.redRoseBudTicketRef) bought for crystals; red roses
        // (RoseExchangeWidget.redRoseTicketRef) exchanged for crystals, ten a crystal.
        foreach (var (id, name, ext) in new[] { (7001, "Ticket_RoseRedBud", "Red rose bud"), (7002, "Ticket_RoseRed", "Red rose") })
        {
            t.Ticket.Records[id] = new Ticket { ID = id, Type = TicketType.Rose, Name = name, LevLimit = 1, Crystal = 1, Grade = TicketGrade.B };
            t.L10N.Ticket.Records[id] = new QuavaRix.Blueprint.L10N.Ticket { ID = id, ExtName = ext, Desc = "A rose to give." };
        }
        t.RoseShop.Records[9701] = new RoseShop { ID = 9701, Exchange = RoseShopExchangeType.CrystalToTicket, Crystal = 5, TicketAmount = 3 };
        t.RoseShop.Records[9702] = new RoseShop { ID = 9702, Exchange = RoseShopExchangeType.CrystalToTicket, Crystal = 12, TicketAmount = 10 };
        t.RoseShop.Records[9703] = new RoseShop { ID = 9703, Exchange = RoseShopExchangeType.TicketToCrystal, Crystal = 1, TicketAmount = 10 };
        foreach (var (key, text) in new[] {
            ("HudParcel_GuideToWrite", "A parcel can't be left here. Walk to a free spot?"), ("HudParcel_Warning_Full", "This town holds all the parcels it can"),
            ("HudParcel_Warning_Delete", "Delete the parcel and its items?"), ("Rose_GuideToWrite", "Roses can't be left here. Walk to a free spot?"),
            ("Rose_Pink", "Pink roses"), ("Rose_Red_Bud", "Red rose buds"), ("RoseGift_Desc2", "How many roses?"), ("RoseGift_Desc3", "No roses to give"),
            ("RoseGift_Warning_Full", "This town holds all the roses it can"), ("RoseGift_Warning_2", "Roses are given outdoors") })
            t.L10N.UIString.Records[key] = new QuavaRix.Blueprint.L10N.UIString { Name = key, T = text };

        // The help: two groups (a tab each) of two entries.
        foreach (var (id, group, title, sub, info) in new[] {
            (1, 1, "Friends", "Adding a friend", "Search a friend by the id that the profile shows."),
            (2, 1, "Friends", "Letters", "Leave a letter in a friend's town."),
            (3, 2, "Farming", "Crops", "Plant seeds in a plot and water them."),
            (4, 2, "Farming", "Harvest", "Tap a ripe crop to harvest it.") })
        {
            t.FAQ.Records[id] = new FAQ { ID = id, GroupID = group, Level = 1 };
            t.L10N.FAQ.Records[id] = new QuavaRix.Blueprint.L10N.FAQ { ID = id, Title = title, SubTitle = sub, Info = info };
        }

        // The account's and the notices' texts.
        foreach (var (key, text) in new[] {
            ("Password_Title", "Account code"), ("Password_Input", "Enter the code"), ("AvatarReset_Desc1", "Make a code to take this account to another device."),
            ("AvatarReset_Desc2", "Your code"), ("Password_Desc3", "Enter the code of the account to load."), ("Password_Desc4", "The code"),
            ("Setting_GooglePlayConnected", "Google Play linked"), ("Setting_GooglePlayDisconnected", "Link Google Play"),
            ("Setting_Facebook_Connected", "Facebook linked"), ("Setting_Facebook_Disconnected", "Link Facebook"),
            ("Setting_PushNotice", "Notifications: {0}") })
            t.L10N.UIString.Records[key] = new QuavaRix.Blueprint.L10N.UIString { Name = key, T = text };
    }
}
