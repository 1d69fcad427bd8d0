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
            // Two pieces of furniture, a wall item and a wallpaper in storage.
            foreach (int furniture in new[] { 40001, 40002, 40003, 40004 })
                Furniture(p, furniture, 1);
            // The broken dock on its field slot, and no site opened yet.
            p.Town.SlotBuildingList = new List<SlotBuilding> { new SlotBuilding { SlotBuildingNo = 201, SlotBuildingRef = 1, Pos = new GrPos { X = 40, Y = 60 }, Direction = BP.Direction.South,
                State = SlotBuildingState.Normal, BuildAt = Now } };
            p.Town.SiteList = new List<int>();
            // Some of a site's building materials in the barn: two nails and a plank.
            Stuff(p, 21001, 2);
            Stuff(p, 21002, 1);
        });

        // Barn items that are lacking, bought with crystals.
        On<BarnItemBuyNowReq>((player, req) =>
        {
            if (req.CostCrystal > player.Avatar.AvatarMoney.Crystal)
                return new BarnItemBuyNowAck { Result = BarnResult.UnderflowCrystal };
            return new BarnItemBuyNowAck { Result = BarnResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -req.CostCrystal) },
                BarnChangeList = req.ItemList.Select(i => Stuff(player, i.ItemRef, i.Count)).ToList() };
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
    
        // A site opened on its field slot, once the town has its field points: its materials are taken from the barn.
        On<SiteOpenReq>((player, req) =>
        {
            var site = Tables.Site[Tables.FieldSlot[req.FieldSlotRef].ReferenceID];
            var materials = new[] { site.Material1, site.Material2, site.Material3 }.Where(m => m != null).ToList();
            if (player.Town.SiteList.Contains(req.FieldSlotRef) || player.Town.FieldPoint < site.FieldPointLimit
                || materials.Any(m => (player.Avatar.Barn.BarnItemList.FirstOrDefault(i => i.BarnItemRef == m.ItemRef)?.BarnItemCount ?? 0) < m.Count))
                return new SiteOpenAck { Result = (SiteOpenResult)1 };
            player.Town.SiteList.Add(req.FieldSlotRef);
            return new SiteOpenAck { Result = SiteOpenResult.Success, BarnChangeList = materials.Select(m => Stuff(player, m.ItemRef, -m.Count)).ToList(), SiteChangeList = new List<SiteChangeBase> { new SiteChangeBase { SiteChangeAdd = new SiteChangeAdd { FieldSlotRef = req.FieldSlotRef } } } };
        });

        // The house raised to the grade asked for, for the materials of that grade; its interior follows.
        On<HouseUpgradeReq>((player, req) =>
        {
            var next = Tables.House[req.HouseRef];
            if (next == null || next.LevLimit > player.Avatar.AvatarLevel.Level)
                return new HouseUpgradeAck { Result = HouseResult.BadAvatarLevel };
            var materials = new[] { next.Material1, next.Material2, next.Material3 }.Where(m => m != null && m.ItemRef != 0).ToList();
            if (materials.Any(m => (player.Avatar.Barn.BarnItemList.FirstOrDefault(i => i.BarnItemRef == m.ItemRef)?.BarnItemCount ?? 0) < m.Count))
                return new HouseUpgradeAck { Result = HouseResult.UnderflowMaterial };
            player.Town.House.HouseRef = req.HouseRef;
            return new HouseUpgradeAck { Result = HouseResult.Success, BarnChangeList = materials.Select(m => Stuff(player, m.ItemRef, -m.Count)).ToList(),
                HouseChangeList = new List<HouseChangeBase> { new HouseChangeBase { HouseChangeState = new HouseChangeState { HouseRef = req.HouseRef } } } };
        });

        // A slot building rebuilt to its next grade: paid, then under construction until completed.
        On<SlotBuildingUpgradeReq>((player, req) =>
        {
            var building = player.Town.SlotBuildingList.FirstOrDefault(b => b.SlotBuildingNo == req.SlotBuildingNo);
            var current = building != null ? Tables.SlotBuilding[building.SlotBuildingRef] : null;
            var next = current == null ? null : Tables.SlotBuilding.Records.Values.FirstOrDefault(b => b.Type == current.Type && b.GroupID == current.GroupID && b.Grade == current.Grade + 1);
            if (next == null)
                return new SlotBuildingUpgradeAck { Result = SlotBuildingResult.BadBuildingState };
            building.SlotBuildingRef = next.ID;
            building.State = SlotBuildingState.WaitForBuild;
            building.BuildAt = Now;
            return new SlotBuildingUpgradeAck { Result = SlotBuildingResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, -next.Price) },
                SlotBuildingChangeList = new List<SlotBuildingChangeBase> { new SlotBuildingChangeBase { SlotBuildingChangeState = new SlotBuildingChangeState { SlotBuildingNo = building.SlotBuildingNo, SlotBuildingRef = next.ID, State = building.State, BuildAt = building.BuildAt } } } };
        });

        // The construction finished: the building stands.
        On<SlotBuildingCompleteReq>((player, req) =>
        {
            var building = player.Town.SlotBuildingList.FirstOrDefault(b => b.SlotBuildingNo == req.SlotBuildingNo);
            if (building == null || building.State != SlotBuildingState.WaitForBuild)
                return new SlotBuildingCompleteAck { Result = SlotBuildingResult.BadBuildingState };
            building.State = SlotBuildingState.Normal;
            return new SlotBuildingCompleteAck { Result = SlotBuildingResult.Success,
                SlotBuildingChangeList = new List<SlotBuildingChangeBase> { new SlotBuildingChangeBase { SlotBuildingChangeState = new SlotBuildingChangeState { SlotBuildingNo = building.SlotBuildingNo, SlotBuildingRef = building.SlotBuildingRef, State = building.State, BuildAt = building.BuildAt } } } };
        });

        // Furniture bought into storage.
        On<FurnitureItemBuyReq>((player, req) =>
        {
            var furniture = Tables.Furniture[req.FurnitureRef];
            if (furniture == null || furniture.BoardShopCoin > player.Avatar.AvatarMoney.Coin)
                return new FurnitureItemBuyAck { Result = FurnitureResult.BadFurnitureItemId };
            return new FurnitureItemBuyAck { Result = FurnitureResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, -furniture.BoardShopCoin) },
                FurnitureChangeList = new List<FurnitureChangeBase> { Furniture(player, req.FurnitureRef, 1) } };
        });

        // A piece of furniture placed in the house from storage.
        On<DecoItemAddReq>((player, req) =>
        {
            var house = player.Town.House;
            var stored = player.Avatar.Furniture.FurnitureItemList.FirstOrDefault(f => f.FurnitureRef == req.FurnitureRef);
            if (stored == null || stored.UnusedCount <= 0)
                return new DecoItemAddAck { Result = RoadShopResult.BadTownId };
            var item = new DecoItem { ItemNo = house.DecoItemList.Select(d => d.ItemNo).DefaultIfEmpty(0).Max() + 1, ItemRef = req.FurnitureRef, Pos = req.Pos, Direction = req.Direction };
            house.DecoItemList.Add(item);
            stored.UsedCount++;
            var change = Furniture(player, req.FurnitureRef, -1);
            return new DecoItemAddAck { Result = RoadShopResult.Ok, FurnitureChangeList = new List<FurnitureChangeBase> { change },
                DecoItemChangeList = new List<DecoItemChangeBase> { new DecoItemChangeBase { DecoItemChangeAdd = new DecoItemChangeAdd { NewDecoItem = item } } },
                HouseChangeList = InteriorPoint(player, Tables.Furniture[req.FurnitureRef].InteriorPoint) };
        });

        // A placed piece moved.
        On<DecoItemMoveReq>((player, req) =>
        {
            var item = player.Town.House.DecoItemList.FirstOrDefault(d => d.ItemNo == req.DecoItemNo);
            if (item == null)
                return new DecoItemMoveAck { Result = RoadShopResult.BadTownId };
            item.Pos = req.Pos;
            item.Direction = req.Direction;
            return new DecoItemMoveAck { Result = RoadShopResult.Ok, DecoItemChangeList = new List<DecoItemChangeBase> { new DecoItemChangeBase { DecoItemChangeMove = new DecoItemChangeMove { DecoItemNo = item.ItemNo, Pos = item.Pos, Direction = item.Direction } } } };
        });

        // A placed piece taken back to storage.
        On<DecoItemRemoveReq>((player, req) =>
        {
            var item = player.Town.House.DecoItemList.FirstOrDefault(d => d.ItemNo == req.DecoItemNo);
            if (item == null)
                return new DecoItemRemoveAck { Result = RoadShopResult.BadTownId };
            player.Town.House.DecoItemList.Remove(item);
            var stored = player.Avatar.Furniture.FurnitureItemList.FirstOrDefault(f => f.FurnitureRef == item.ItemRef);
            if (stored != null && stored.UsedCount > 0)
                stored.UsedCount--;
            return new DecoItemRemoveAck { Result = RoadShopResult.Ok, FurnitureChangeList = new List<FurnitureChangeBase> { Furniture(player, item.ItemRef, 1) },
                DecoItemChangeList = new List<DecoItemChangeBase> { new DecoItemChangeBase { DecoItemChangeRemove = new DecoItemChangeRemove { DecoItemNo = item.ItemNo } } },
                HouseChangeList = InteriorPoint(player, -Tables.Furniture[item.ItemRef].InteriorPoint) };
        });

        // Wallpaper hung on the house's wall slots: each slot asked for holds it.
        On<WallPaperReplaceReq>((player, req) =>
        {
            var house = player.Town.House;
            if (house.WallPaperList == null)
                house.WallPaperList = new List<WallPaper>();
            foreach (var paper in req.WallPaperList)
            {
                house.WallPaperList.RemoveAll(w => w.SlotNo == paper.SlotNo);
                house.WallPaperList.Add(new WallPaper { SlotNo = paper.SlotNo, FurnitureRef = paper.FurnitureRef });
            }
            return new WallPaperReplaceAck { Result = WallPaperResult.Success,
                WallPaperChangeList = new List<WallPaperChangeBase> { new WallPaperChangeBase { WallPaperChangeReplace = new WallPaperChangeReplace { WallPaperList = req.WallPaperList } } } };
        });
    }

    /// <summary>The house's interior point: what its placed furniture gives.</summary>
    List<HouseChangeBase> InteriorPoint(Player player, int delta)
    {
        player.Town.House.InteriorPoint += delta;
        return new List<HouseChangeBase> { new HouseChangeBase { HouseChangeInteriorPoint = new HouseChangeInteriorPoint { NewInteriorPoint = player.Town.House.InteriorPoint } } };
    }
}
