// Stand-in for the game's servers: the orders, quests and progress jobs. A new player holds the achievements, quests,
// time order, raft, boats, dwellers, attendance and banner events of the tables; the answers carry the changes of a
// request (rewards from the tables' rows, levels from the level table) and keep them in the player's bags.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuavaRix;
using QuavaRix.Blueprint;
using Achievement = QuavaRix.Achievement;

public partial class GameServer
{
    /// <summary>The tables as the game ships them (data/AssetBundles/GameData/Blueprints), read once.</summary>
    static class OrdersTables
    {
        static readonly Dictionary<Type, object> loaded = new Dictionary<Type, object>();

        public static T Get<T>() where T : class
        {
            lock (loaded)
            {
                object table;
                if (!loaded.TryGetValue(typeof(T), out table))
                {
                    string file = Path.Combine(UnityEngine.Application.gameDataPath, "AssetBundles", "GameData", "Blueprints", typeof(T).Name.Replace("Table", string.Empty) + ".bytes");
                    using (var stream = File.OpenRead(file))
                        loaded[typeof(T)] = table = ProtocolSerializerFactory.Create().Deserialize<T>(stream);
                }
                return (T)table;
            }
        }
    }

    /// <summary>Coin, crystal and heart added to the player's money, as the change list of an ack.</summary>
    static List<AvatarMoneyChangeBase> OrdersMoney(Player player, int coin, int crystal = 0, int heart = 0)
    {
        var money = player.Avatar.AvatarMoney;
        var changes = new List<AvatarMoneyChangeBase>();
        if (coin != 0)
            changes.Add(new AvatarMoneyChangeBase { AvatarMoneyChangeCoin = new AvatarMoneyChangeCoin { DeltaCoin = coin, NewCoin = money.Coin += coin } });
        if (crystal != 0)
            changes.Add(new AvatarMoneyChangeBase { AvatarMoneyChangeCrystal = new AvatarMoneyChangeCrystal { DeltaCrystal = crystal, NewCrystal = money.Crystal += crystal } });
        if (heart != 0)
            changes.Add(new AvatarMoneyChangeBase { AvatarMoneyChangeHeart = new AvatarMoneyChangeHeart { DeltaHeart = heart, NewHeart = money.Heart += heart } });
        return changes;
    }

    /// <summary>Exp added to the player's level: each level's row of the level table holds the exp it takes to the next.</summary>
    static List<AvatarLevelChangeBase> OrdersExp(Player player, int exp)
    {
        if (exp == 0)
            return null;
        var level = player.Avatar.AvatarLevel;
        var levels = OrdersTables.Get<UserLevelTable>();
        short oldLevel = level.Level;
        level.Exp += exp;
        while (levels[level.Level] != null && levels[level.Level + 1] != null && level.Exp >= levels[level.Level].Exp)
        {
            level.Exp -= levels[level.Level].Exp;
            level.Level++;
        }
        var change = level.Level != oldLevel
            ? new AvatarLevelChangeBase { AvatarLevelChangeLevel = new AvatarLevelChangeLevel { NewLevel = level.Level, DeltaLevel = (short)(level.Level - oldLevel), NewExp = level.Exp, DeltaExp = exp } }
            : new AvatarLevelChangeBase { AvatarLevelChangeExp = new AvatarLevelChangeExp { NewExp = level.Exp, DeltaExp = exp } };
        return new List<AvatarLevelChangeBase> { change };
    }

    partial void RegisterOrders()
    {
        startingState.Add(player =>
        {
            // Each achievement group at its first step.
            player.Avatar.AchievementList = OrdersTables.Get<AchievementTable>().Records.Values.Where(a => a.Step == 1)
                .Select(a => new Achievement { AchivementRef = a.ID, GroupRef = a.GroupID, State = AchievementState.Closed, Value = (int)a.TargetCount }).ToList();
            player.Avatar.AvatarLevel.RewardLevel = player.Avatar.AvatarLevel.Level;
        });

        // A level's reward: the level table's coin; the reward level moves on to it.
        On<LevelRewardCollectReq>((player, req) =>
        {
            var row = OrdersTables.Get<UserLevelTable>()[req.Level];
            player.Avatar.AvatarLevel.RewardLevel = req.Level;
            return new LevelRewardCollectAck
            {
                Result = LevelRewardCollectResult.Success,
                LevelChangeList = new List<AvatarLevelChangeBase> { new AvatarLevelChangeBase { AvatarLevelChangeReward = new AvatarLevelChangeReward { RewardLevel = req.Level } } },
                MoneyChangeList = OrdersMoney(player, row != null ? row.Coin : 0),
            };
        });

        // An achievement's reward: its row's money and exp; the group moves on to its next step, or is complete.
        On<AchievementRewardCollectReq>((player, req) =>
        {
            var table = OrdersTables.Get<AchievementTable>();
            var row = table[req.AchievementRef];
            var mine = player.Avatar.AchievementList.Find(a => a.GroupRef == req.GroupRef && a.AchivementRef == req.AchievementRef);
            var next = table.Records.Values.FirstOrDefault(a => a.GroupID == req.GroupRef && a.Step == row.Step + 1);
            var change = new AchievementChangeBase();
            if (next != null)
            {
                mine.AchivementRef = next.ID;
                mine.State = mine.Value >= next.TargetCount ? AchievementState.Closed : mine.State;
                change.AchievementChangeStep = new AchievementChangeStep { GroupRef = req.GroupRef, AchivementRef = next.ID, State = mine.State };
            }
            else
            {
                mine.State = AchievementState.Complete;
                change.AchievementChangeState = new AchievementChangeState { GroupRef = req.GroupRef, State = AchievementState.Complete };
            }
            return new AchievementRewardCollectAck
            {
                Result = AchievementResult.Success,
                AchievementChangeList = new List<AchievementChangeBase> { change },
                MoneyChangeList = OrdersMoney(player, row.Coin, row.Crystal, row.Heart),
                LevelChangeList = OrdersExp(player, row.Exp),
            };
        });
    }
}
