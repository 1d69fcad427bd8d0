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
    /// <summary>The town's field point: what its placed props give.</summary>
    List<FieldPointChangeBase> TownFieldPoint(Player player, int delta)
    {
        player.Town.FieldPoint += delta;
        return new List<FieldPointChangeBase> { new FieldPointChangeBase { FieldPointChangeFieldPoint = new FieldPointChangeFieldPoint { NewFieldPoint = player.Town.FieldPoint } } };
    }

    // Result has no named failure: any other value than Success is one.
    partial void RegisterPlaces()
    {
        startingState.Add(p =>
        {
            // Two props in storage.
            Artifact(p, 30001, 2);
            Artifact(p, 30002, 1);
            p.Town.FieldDecoList = new List<FieldDeco>();
        });

        // A prop bought into storage.
        On<ArtifactItemBuyReq>((player, req) =>
        {
            var artifact = Tables.Artifact[req.ArtifactRef];
            if (artifact.PriceCoin > player.Avatar.AvatarMoney.Coin || artifact.PriceCrystal > player.Avatar.AvatarMoney.Crystal)
                return new ArtifactItemBuyAck { Result = (Result)1 };
            return new ArtifactItemBuyAck { Result = Result.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, -artifact.PriceCoin), Crystal(player, -artifact.PriceCrystal) },
                ArtifactChangeList = new List<ArtifactChangeBase> { Artifact(player, req.ArtifactRef, 1) } };
        });

        // Coins bought with crystals (the crystal payment of a price the coins don't cover).
        On<CoinBuyNowReq>((player, req) =>
        {
            if (req.CostCrystal > player.Avatar.AvatarMoney.Crystal)
                return new CoinBuyNowAck { Result = MoneyResult.UnderflowCrystal };
            return new CoinBuyNowAck { Result = MoneyResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, req.Coin), Crystal(player, -req.CostCrystal) } };
        });

        // A prop placed from storage.
        On<FieldDecoAddReq>((player, req) =>
        {
            var stored = player.Avatar.Artifact.ArtifactItemList.FirstOrDefault(a => a.ArtifactRef == req.ArtifactRef);
            if (stored == null || stored.ItemCount <= 0)
                return new FieldDecoAddAck { Result = (Result)1 };
            var deco = new FieldDeco { FieldDecoNo = player.Town.FieldDecoList.Select(d => d.FieldDecoNo).DefaultIfEmpty(0).Max() + 1, ArtifactRef = req.ArtifactRef, Pos = req.Pos, Direction = req.Direction };
            player.Town.FieldDecoList.Add(deco);
            return new FieldDecoAddAck { Result = Result.Success, ArtifactChangeList = new List<ArtifactChangeBase> { Artifact(player, req.ArtifactRef, -1) },
                FieldPointChangeList = TownFieldPoint(player, Tables.Artifact[req.ArtifactRef].FieldPoint),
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
            return new FieldDecoRemoveAck { Result = Result.Success, ArtifactChangeList = new List<ArtifactChangeBase> { Artifact(player, deco.ArtifactRef, 1) },
                FieldPointChangeList = TownFieldPoint(player, -Tables.Artifact[deco.ArtifactRef].FieldPoint),
                FieldDecoChangeList = new List<FieldDecoChangeBase> { new FieldDecoChangeBase { FieldDecoChangeRemove = new FieldDecoChangeRemove { FieldDecoNo = deco.FieldDecoNo } } } };
        });
    }
}
