// Stand-in for the game's servers: the players' saved state. The server reads the shipped tables
// (data/AssetBundles/GameData/Blueprints) through the game's own TableReader and serializer, and a new player's
// avatar and town start from them: gender and outfit from the avatar maker's parts, money, a house, farm plots and a
// factory (the other groups add theirs through startingState), storages, and an empty list for every list the client
// reads, so that nothing it reads is missing.
//
// Helpers for the answers of the groups (each changes the player's saved state and returns the change the ack carries):
//   Tables                                   the shipped tables, as the client reads them (Tables.Crop[id], ...)
//   Coin(p, delta) / Crystal(p, delta) / Heart(p, delta)   -> AvatarMoneyChangeBase (MoneyChangeList)
//   Seed(p, stuffRef, delta)                 silo item count  -> SiloChangeBase (SiloChangeList)
//   Stuff(p, stuffRef, delta)                barn item count  -> BarnChangeBase (BarnChangeList)
//   Furniture(p, furnitureRef, delta)        unused furniture -> FurnitureChangeBase
//   Artifact(p, artifactRef, delta)          artifact count   -> ArtifactChangeBase
//   Ticket(p, ticketRef, delta)              ticket count     -> TicketChangeBase
//   PlayerOf(avatarId) / TownOf(townId)      a player by avatar id, by town id (null when unknown)
// A delta that would take a count below zero takes it to zero; an item whose count reaches zero leaves its list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Core.Utility;
using QuavaRix;
using Bp = QuavaRix.Blueprint;

public partial class GameServer
{
    /// <summary>The shipped tables, read as the client reads them.</summary>
    public readonly BlueprintTables Tables = LoadTables();

    static BlueprintTables LoadTables()
    {
        var tables = new BlueprintTables();
        var dir = Path.Combine(UnityEngine.Application.gameDataPath, "AssetBundles", "GameData", "Blueprints");
        new TableReader<FileResource>(ProtocolSerializerFactory.Create()).LoadTables(dir, tables);
        return tables;
    }

    public Player PlayerOf(long avatarId)
    {
        Player player;
        lock (sync)
            return Players.TryGetValue(avatarId, out player) ? player : null;
    }

    public Player TownOf(long townId)
    {
        lock (sync)
            return Players.Values.FirstOrDefault(p => p.TownId == townId);
    }

    /// <summary>The gender and the outfit parts left unset are taken from the avatar maker's table rows.</summary>
    void DressFromTables(Player player)
    {
        if (player.Gender != Bp.Gender.Male && player.Gender != Bp.Gender.Female)
            player.Gender = Bp.Gender.Female;
        var outfit = player.Outfit ?? (player.Outfit = new AvatarOutfit());
        Func<Bp.Socket, int> part = socket => Tables.AvatarMakeItem.Records.Values
            .Where(m => m.Gender == player.Gender || m.Gender == Bp.Gender.Both)
            .Select(m => Tables.Equipment[m.ID]).Where(e => e != null && e.Socket == socket)
            .Select(e => e.ID).OrderBy(id => id).FirstOrDefault();
        if (outfit.HairRef == 0) outfit.HairRef = part(Bp.Socket.Hair);
        if (outfit.FaceRef == 0) outfit.FaceRef = part(Bp.Socket.Face);
        if (outfit.BodyRef == 0) outfit.BodyRef = part(Bp.Socket.Body);
        if (outfit.HairColorRef == 0) outfit.HairColorRef = Tables.HairColor.Records.Keys.DefaultIfEmpty().Min();
        if (outfit.SkinColorRef == 0) outfit.SkinColorRef = Tables.SkinColor.Records.Keys.DefaultIfEmpty().Min();
    }

    /// <summary>What every new avatar and town hold before the groups add theirs: money, storages, a house, farm
    /// plots and a factory, each the lowest-numbered row of its table.</summary>
    void BaseState(Player p)
    {
        var avatar = p.Avatar;
        var now = Now;
        avatar.AvatarMoney = new AvatarMoney { Coin = 5000, Crystal = 100, Heart = 50 };
        avatar.AvatarFame = new AvatarFame { FameRef = Tables.Fame.Records.Keys.DefaultIfEmpty().Min() };
        avatar.Silo = new SiloInfo { SiloCapacity = 100, SiloItemList = new List<SiloItem>() };
        avatar.Barn = new BarnInfo { BarnCapacity = 100, BarnItemList = new List<BarnItem>() };
        avatar.Furniture = new FurnitureInfo { FurnitureItemList = new List<FurnitureItem>() };
        avatar.Artifact = new ArtifactInfo { ArtifactItemList = new List<ArtifactItem>() };
        avatar.LetterPaperInfo = new LetterPaperInfo { LetterPaperCount = 5, LetterPaperLastUpdateAt = now };
        avatar.FarmWaterBucketInfo = new FarmWaterBucketInfo { FarmWaterBucketCount = 3, FarmWaterBucketLastUpdateAt = now };
        avatar.AquariumFishFeedInfo = new AquariumFishFeedInfo { AquariumFishFeedCount = 3, AquariumFishFeedLastUpdateAt = now };
        avatar.HandInfo = new AvatarSpecialtyMakerHandInfo { HandCount = 3, LastUpdateAt = now };
        avatar.AvatarPondFishing = new AvatarPondFishing { TokenCount = 5, TokenLastUpdateAt = now };

        var town = p.Town;
        var house = Tables.House.Records.Values.OrderBy(h => h.ID).FirstOrDefault();
        if (house != null)
            town.House = new House { HouseRef = house.ID, Pos = new GrPos { X = 60, Y = 60 }, Direction = Bp.Direction.South, InteriorPoint = 0,
                DecoItemList = new List<DecoItem>(), LinoleumList = new List<Linoleum>(), PartitionList = new List<Partition>(), WallPaperList = new List<WallPaper>() };
        town.FarmList = new List<Farm>();
        var farm = Tables.Farm.Records.Values.OrderBy(f => f.ID).FirstOrDefault();
        var qty = Tables.FarmQty.Records.Values.OrderBy(q => q.Lv).FirstOrDefault();
        if (farm != null)
            for (int i = 0; i < (qty != null ? Math.Min(qty.MaxQty, 6) : 2); i++)
                town.FarmList.Add(new Farm { FarmNo = i + 1, FarmRef = farm.ID, Pos = new GrPos { X = (short)(70 + i % 3 * 3), Y = (short)(60 + i / 3 * 3) } });
        town.FactoryList = new List<Factory>();
        var factory = Tables.Factory.Records.Values.OrderBy(f => f.ID).FirstOrDefault();
        if (factory != null)
            town.FactoryList.Add(new Factory { FactoryNo = 1, FactoryRef = factory.ID, Pos = new GrPos { X = 60, Y = 70 }, Direction = Bp.Direction.South,
                State = FactoryState.Normal, BuildAt = now, Capacity = factory.DefaultSlot, ProductList = new List<FactoryProduct>() });
    }

    /// <summary>Every list of the bag (and of the structs it holds) that is still unset becomes an empty list.</summary>
    static void FillLists(object bag)
    {
        if (bag == null)
            return;
        foreach (var prop in bag.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
        {
            if (!prop.CanRead || !prop.CanWrite || prop.GetIndexParameters().Length > 0)
                continue;
            var type = prop.PropertyType;
            var value = prop.GetValue(bag);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (value == null)
                    prop.SetValue(bag, Activator.CreateInstance(type));
            }
            else if (value is Thrift.Protocol.TBase && !(value is IEnumerable))
                FillLists(value);
        }
    }

    // The helpers of the answers (see the top of the file).

    public AvatarMoneyChangeBase Coin(Player p, int delta)
    {
        var money = p.Avatar.AvatarMoney;
        money.Coin = Math.Max(0, money.Coin + delta);
        return new AvatarMoneyChangeBase { AvatarMoneyChangeCoin = new AvatarMoneyChangeCoin { DeltaCoin = delta, NewCoin = money.Coin } };
    }

    public AvatarMoneyChangeBase Crystal(Player p, int delta)
    {
        var money = p.Avatar.AvatarMoney;
        money.Crystal = Math.Max(0, money.Crystal + delta);
        return new AvatarMoneyChangeBase { AvatarMoneyChangeCrystal = new AvatarMoneyChangeCrystal { DeltaCrystal = delta, NewCrystal = money.Crystal } };
    }

    public AvatarMoneyChangeBase Heart(Player p, int delta)
    {
        var money = p.Avatar.AvatarMoney;
        money.Heart = Math.Max(0, money.Heart + delta);
        return new AvatarMoneyChangeBase { AvatarMoneyChangeHeart = new AvatarMoneyChangeHeart { DeltaHeart = delta, NewHeart = money.Heart } };
    }

    public SiloChangeBase Seed(Player p, int stuffRef, int delta)
    {
        var silo = p.Avatar.Silo;
        var item = silo.SiloItemList.FirstOrDefault(i => i.SiloItemRef == stuffRef);
        if (item == null)
            silo.SiloItemList.Add(item = new SiloItem { SiloItemRef = stuffRef });
        item.SiloItemCount = (short)Math.Max(0, item.SiloItemCount + delta);
        if (item.SiloItemCount == 0)
            silo.SiloItemList.Remove(item);
        silo.TypeCount = (short)silo.SiloItemList.Sum(i => i.SiloItemCount); // the client takes it as the items held, against the capacity
        return new SiloChangeBase { SiloItemChangeCount = new SiloItemChangeCount { SiloItemRef = stuffRef, DeltaItemCount = (short)delta, NewItemCount = item.SiloItemCount, NewTypeCount = silo.TypeCount } };
    }

    public BarnChangeBase Stuff(Player p, int stuffRef, int delta)
    {
        var barn = p.Avatar.Barn;
        var item = barn.BarnItemList.FirstOrDefault(i => i.BarnItemRef == stuffRef);
        if (item == null)
            barn.BarnItemList.Add(item = new BarnItem { BarnItemRef = stuffRef });
        item.BarnItemCount = (short)Math.Max(0, item.BarnItemCount + delta);
        if (item.BarnItemCount == 0)
            barn.BarnItemList.Remove(item);
        barn.TypeCount = (short)barn.BarnItemList.Sum(i => i.BarnItemCount); // the client takes it as the items held, against the capacity
        return new BarnChangeBase { BarnItemChangeCount = new BarnItemChangeCount { BarnItemRef = stuffRef, DeltaItemCount = (short)delta, NewItemCount = item.BarnItemCount, NewTypeCount = barn.TypeCount } };
    }

    public FurnitureChangeBase Furniture(Player p, int furnitureRef, int delta)
    {
        var list = p.Avatar.Furniture.FurnitureItemList;
        var item = list.FirstOrDefault(i => i.FurnitureRef == furnitureRef);
        if (item == null)
            list.Add(item = new FurnitureItem { FurnitureRef = furnitureRef });
        item.UnusedCount = (short)Math.Max(0, item.UnusedCount + delta);
        if (item.UnusedCount == 0 && item.UsedCount == 0)
            list.Remove(item);
        return new FurnitureChangeBase { FurnitureItemChangeCount = new FurnitureItemChangeCount { FurnitureRef = furnitureRef, DeltaUnusedCount = delta, NewUnusedCount = item.UnusedCount, NewUsedCount = item.UsedCount } };
    }

    public ArtifactChangeBase Artifact(Player p, int artifactRef, int delta)
    {
        var list = p.Avatar.Artifact.ArtifactItemList;
        var item = list.FirstOrDefault(i => i.ArtifactRef == artifactRef);
        if (item == null)
            list.Add(item = new ArtifactItem { ArtifactRef = artifactRef });
        item.ItemCount = (short)Math.Max(0, item.ItemCount + delta);
        if (item.ItemCount == 0)
            list.Remove(item);
        return new ArtifactChangeBase { ArtifactItemChangeCount = new ArtifactItemChangeCount { ArtifactRef = artifactRef, DeltaItemCount = delta, NewItemCount = item.ItemCount } };
    }

    public TicketChangeBase Ticket(Player p, int ticketRef, int delta)
    {
        var list = p.Avatar.TicketList;
        var item = list.FirstOrDefault(i => i.TicketRef == ticketRef);
        if (item == null)
            list.Add(item = new TicketItem { TicketRef = ticketRef });
        item.Count = Math.Max(0, item.Count + delta);
        if (item.Count == 0)
            list.Remove(item);
        return new TicketChangeBase { TicketItemChangeCount = new TicketItemChangeCount { TicketRef = ticketRef, DeltaCount = delta, NewCount = item.Count } };
    }
}
