// Stand-in for the game's servers: the places jobs (outdoor props, their moving and storing, land expansion, building
// on a site, the house upgrade, the interior). Each answer carries the changes the request asks for, taken from the
// request, the tables and the player's state, which it keeps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuavaRix;
using BP = QuavaRix.Blueprint;

public partial class GameServer
{
    /// <summary>The game's tables, as the client reads them from the data folder.</summary>
    static T PlacesTable<T>(string name) where T : Thrift.Protocol.TBase, new()
    {
        string file = Path.Combine(UnityEngine.Application.gameDataPath, "AssetBundles", "GameData", "Blueprints", name + ".bytes");
        using (var stream = File.OpenRead(file))
            return ProtocolSerializerFactory.Create().Deserialize<T>(stream);
    }

    static BP.Artifact ArtifactRef(int id) { return PlacesTable<BP.ArtifactTable>("Artifact").Records[id]; }

    /// <summary>Changes the player's stored count of an artifact by delta.</summary>
    static ArtifactChangeBase StoreArtifact(Player player, int artifactRef, int delta)
    {
        var list = player.Avatar.Artifact.ArtifactItemList;
        var item = list.FirstOrDefault(a => a.ArtifactRef == artifactRef);
        if (item == null)
            list.Add(item = new ArtifactItem { ArtifactRef = artifactRef });
        item.ItemCount = (short)(item.ItemCount + delta);
        return new ArtifactChangeBase { ArtifactItemChangeCount = new ArtifactItemChangeCount { ArtifactRef = artifactRef, DeltaItemCount = delta, NewItemCount = item.ItemCount } };
    }

    /// <summary>Adds an amount (negative to pay) of coins and crystals to the player's money.</summary>
    static List<AvatarMoneyChangeBase> PayMoney(Player player, int coin, int crystal)
    {
        var money = player.Avatar.AvatarMoney;
        var changes = new List<AvatarMoneyChangeBase>();
        if (coin != 0)
        {
            money.Coin += coin;
            changes.Add(new AvatarMoneyChangeBase { AvatarMoneyChangeCoin = new AvatarMoneyChangeCoin { DeltaCoin = coin, NewCoin = money.Coin } });
        }
        if (crystal != 0)
        {
            money.Crystal += crystal;
            changes.Add(new AvatarMoneyChangeBase { AvatarMoneyChangeCrystal = new AvatarMoneyChangeCrystal { DeltaCrystal = crystal, NewCrystal = money.Crystal } });
        }
        return changes;
    }

    /// <summary>The town's field point: what its placed props give.</summary>
    static List<FieldPointChangeBase> FieldPoint(Player player, int delta)
    {
        player.Town.FieldPoint += delta;
        return new List<FieldPointChangeBase> { new FieldPointChangeBase { FieldPointChangeFieldPoint = new FieldPointChangeFieldPoint { NewFieldPoint = player.Town.FieldPoint } } };
    }

    // Result has no named failure: any other value than Success is one.
    partial void RegisterPlaces()
    {
        startingState.Add(p =>
        {
            // Two props in storage, and money to buy more.
            p.Avatar.Artifact = new ArtifactInfo { ArtifactItemList = new List<ArtifactItem> { new ArtifactItem { ArtifactRef = 30001, ItemCount = 2 }, new ArtifactItem { ArtifactRef = 30002, ItemCount = 1 } } };
            p.Town.FieldDecoList = p.Town.FieldDecoList ?? new List<FieldDeco>();
            if (p.Avatar.AvatarMoney.Coin == 0)
                p.Avatar.AvatarMoney.Coin = 1000;
            if (p.Avatar.AvatarMoney.Crystal == 0)
                p.Avatar.AvatarMoney.Crystal = 50;
        });

        // A prop bought into storage.
        On<ArtifactItemBuyReq>((player, req) =>
        {
            var artifact = ArtifactRef(req.ArtifactRef);
            if (artifact.PriceCoin > player.Avatar.AvatarMoney.Coin || artifact.PriceCrystal > player.Avatar.AvatarMoney.Crystal)
                return new ArtifactItemBuyAck { Result = (Result)1 };
            return new ArtifactItemBuyAck { Result = Result.Success, MoneyChangeList = PayMoney(player, -artifact.PriceCoin, -artifact.PriceCrystal),
                ArtifactChangeList = new List<ArtifactChangeBase> { StoreArtifact(player, req.ArtifactRef, 1) } };
        });

        // Coins bought with crystals (the crystal payment of a price the coins don't cover).
        On<CoinBuyNowReq>((player, req) =>
        {
            if (req.CostCrystal > player.Avatar.AvatarMoney.Crystal)
                return new CoinBuyNowAck { Result = MoneyResult.UnderflowCrystal };
            return new CoinBuyNowAck { Result = MoneyResult.Success, MoneyChangeList = PayMoney(player, req.Coin, -req.CostCrystal) };
        });

        // A prop placed from storage.
        On<FieldDecoAddReq>((player, req) =>
        {
            var stored = player.Avatar.Artifact.ArtifactItemList.FirstOrDefault(a => a.ArtifactRef == req.ArtifactRef);
            if (stored == null || stored.ItemCount <= 0)
                return new FieldDecoAddAck { Result = (Result)1 };
            var deco = new FieldDeco { FieldDecoNo = player.Town.FieldDecoList.Select(d => d.FieldDecoNo).DefaultIfEmpty(0).Max() + 1, ArtifactRef = req.ArtifactRef, Pos = req.Pos, Direction = req.Direction };
            player.Town.FieldDecoList.Add(deco);
            return new FieldDecoAddAck { Result = Result.Success, ArtifactChangeList = new List<ArtifactChangeBase> { StoreArtifact(player, req.ArtifactRef, -1) },
                FieldPointChangeList = FieldPoint(player, ArtifactRef(req.ArtifactRef).FieldPoint),
                FieldDecoChangeList = new List<FieldDecoChangeBase> { new FieldDecoChangeBase { FieldDecoChangeAdd = new FieldDecoChangeAdd { NewFieldDeco = deco } } } };
        });

        // A placed prop moved.
        On<FieldDecoMoveReq>((player, req) =>
        {
            var deco = player.Town.FieldDecoList.FirstOrDefault(d => d.FieldDecoNo == req.FieldDecoNo);
            if (deco == null)
                return new FieldDecoMoveAck { Result = (Result)1 };
            deco.Pos = req.Pos;
            deco.Direction = req.Direction;
            return new FieldDecoMoveAck { Result = Result.Success, FieldDecoChangeList = new List<FieldDecoChangeBase> { new FieldDecoChangeBase { FieldDecoChangeMove = new FieldDecoChangeMove { FieldDecoNo = deco.FieldDecoNo, Pos = deco.Pos, Direction = deco.Direction } } } };
        });

        // A placed prop stored back.
        On<FieldDecoRemoveReq>((player, req) =>
        {
            var deco = player.Town.FieldDecoList.FirstOrDefault(d => d.FieldDecoNo == req.FieldDecoNo);
            if (deco == null)
                return new FieldDecoRemoveAck { Result = (Result)1 };
            player.Town.FieldDecoList.Remove(deco);
            return new FieldDecoRemoveAck { Result = Result.Success, ArtifactChangeList = new List<ArtifactChangeBase> { StoreArtifact(player, deco.ArtifactRef, 1) },
                FieldPointChangeList = FieldPoint(player, -ArtifactRef(deco.ArtifactRef).FieldPoint),
                FieldDecoChangeList = new List<FieldDecoChangeBase> { new FieldDecoChangeBase { FieldDecoChangeRemove = new FieldDecoChangeRemove { FieldDecoNo = deco.FieldDecoNo } } } };
        });
    }
}
