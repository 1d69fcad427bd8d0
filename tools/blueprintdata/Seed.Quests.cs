// Table records of the event quests (their rows, 301 and 302, are in Seed.Orders.cs): the mayor who gives them as an
// agent of the town, the goods that NPC orders ask for, and the mayor's talk of each quest.
using System.Collections.Generic;
using QuavaRix.Blueprint;
using L10N = QuavaRix.Blueprint.L10N;

static partial class Program
{
    static partial void SeedQuests(BlueprintTables t)
    {
        // The mayor (his row is in Seed.Social.cs) becomes an agent of the town that stands at his fixed waypoint
        // (Map13.Npc.xml): AgentManager.AddAgent takes only an NPC with a default state, and an event quest's add
        // changes his state to OutdoorFixed_EventQuest. A tap on him talks (NpcActionTalk).
        var mayor = t.Npc.Records[2007];
        mayor.BoneName = "human";
        mayor.AnimSets = new List<string> { "human" };
        mayor.DefaultAgentState = "OutdoorFixed_Default";
        mayor.DefaultActionString = Action.Talk;

        // The goods of the NPC orders: an order pays their NpcOrderCoin and NpcOrderExp for each piece (EventQuestData.Coin).
        t.Stuff.Records[29111] = new Stuff { ID = 29111, Name = "NpcOrderJam", Type = StuffType.Barn, LevLimit = 1, Price = 20, NpcOrder = true, NpcOrderCoin = 30, NpcOrderExp = 4 };
        t.Stuff.Records[29112] = new Stuff { ID = 29112, Name = "NpcOrderHoney", Type = StuffType.Barn, LevLimit = 1, Price = 30, NpcOrder = true, NpcOrderCoin = 40, NpcOrderExp = 5 };
        t.L10N.Stuff.Records[29111] = new L10N.Stuff { ID = 29111, ExtName = "Jam", Desc = "A jar of jam." };
        t.L10N.Stuff.Records[29112] = new L10N.Stuff { ID = 29112, ExtName = "Honey", Desc = "A pot of honey." };

        // The mayor's talk of each event quest: on offering it, while its goods are short, and on taking them.
        foreach (var (id, what) in new[] { (301, "jam"), (302, "honey") })
            t.L10N.EventQuestString.Records[id] = new L10N.EventQuestString { Open = "Could you bring me some " + what + "?",
                Action1 = "I am still waiting for the " + what + ".", Action1Close = "The " + what + "! Thank you." };
        foreach (var (key, text) in new[] { ("Quest_DialogBtn_Open", "Accept"), ("Quest_DialogBtn_ItemSupplyClose", "Hand over"),
            ("Quest_DialogBtn_ItemSupplyNotEnough", "Later"), ("Quest_DialogBtn_No", "No"), ("Quest_DialogBtn_Complete", "Complete") })
            t.L10N.UIString.Records[key] = new L10N.UIString { Name = key, T = text };
    }
}
