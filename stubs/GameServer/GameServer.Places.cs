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
            // Three pieces of furniture (a chair, a table, a closet), a wall item and a wallpaper in storage.
            foreach (int furniture in new[] { 40001, 40002, 40003, 40004, 40005 })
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

        // Placed props stored back: all of them, or all of one kind.
        On<FieldDecoRemoveAllReq>((player, req) =>
        {
            var (artifacts, points) = StoreDecos(player, player.Town.FieldDecoList.ToList());
            return new FieldDecoRemoveAllAck { Result = Result.Success, ArtifactChangeList = artifacts, FieldPointChangeList = points,
                FieldDecoChangeList = new List<FieldDecoChangeBase> { new FieldDecoChangeBase { FieldDecoChangeRemoveAll = new FieldDecoChangeRemoveAll() } } };
        });
        On<FieldDecoRemoveByRefReq>((player, req) =>
        {
            var (artifacts, points) = StoreDecos(player, player.Town.FieldDecoList.Where(d => d.ArtifactRef == req.ArtifactRef).ToList());
            return new FieldDecoRemoveByRefAck { Result = Result.Success, ArtifactChangeList = artifacts, FieldPointChangeList = points,
                FieldDecoChangeList = new List<FieldDecoChangeBase> { new FieldDecoChangeBase { FieldDecoChangeRemoveByRef = new FieldDecoChangeRemoveByRef { ArtifactRef = req.ArtifactRef } } } };
        });

        // The house's placed furniture all taken back to storage.
        On<HouseInteriorRemoveAllReq>((player, req) =>
        {
            var house = player.Town.House;
            var removed = house.DecoItemList.ToList();
            house.DecoItemList.Clear();
            var changes = new List<FurnitureChangeBase>();
            foreach (var item in removed)
            {
                var stored = player.Avatar.Furniture.FurnitureItemList.FirstOrDefault(f => f.FurnitureRef == item.ItemRef);
                if (stored != null && stored.UsedCount > 0)
                    stored.UsedCount--;
                changes.Add(Furniture(player, item.ItemRef, 1));
            }
            var ack = new HouseInteriorRemoveAllAck { Result = HouseResult.Success, FurnitureChangeList = changes,
                HouseChangeList = new List<HouseChangeBase> { new HouseChangeBase { HouseChangeInteriorRemoveAll = new HouseChangeInteriorRemoveAll() } } };
            ack.HouseChangeList.AddRange(InteriorPoint(player, -house.InteriorPoint));
            return ack;
        });

        // Floors, walls and partitions: the slots asked for take their pieces, every slot takes one piece, or the slots of
        // one piece are emptied.
        On<LinoleumReplaceReq>((player, req) =>
        {
            var list = player.Town.House.LinoleumList ??= new List<Linoleum>();
            foreach (var piece in req.LinoleumList)
            {
                list.RemoveAll(l => l.SlotNo == piece.SlotNo);
                list.Add(new Linoleum { SlotNo = piece.SlotNo, FurnitureRef = piece.FurnitureRef });
            }
            return new LinoleumReplaceAck { Result = LinoleumResult.Success, LinoleumChangeList = new List<LinoleumChangeBase> { new LinoleumChangeBase { LinoleumChangeReplace = new LinoleumChangeReplace { LinoleumList = req.LinoleumList } } } };
        });
        On<LinoleumAddAllReq>((player, req) =>
        {
            player.Town.House.LinoleumList = Enumerable.Range(1, Tables.House[player.Town.House.HouseRef].LinoleumSlotCount).Select(n => new Linoleum { SlotNo = (short)n, FurnitureRef = req.FurnitureRef }).ToList();
            return new LinoleumAddAllAck { Result = LinoleumResult.Success, LinoleumChangeList = new List<LinoleumChangeBase> { new LinoleumChangeBase { LinoleumChangeAddAll = new LinoleumChangeAddAll { FurnitureRef = req.FurnitureRef } } } };
        });
        On<LinoleumRemoveByRefReq>((player, req) =>
        {
            player.Town.House.LinoleumList?.RemoveAll(l => l.FurnitureRef == req.FurnitureRef);
            return new LinoleumRemoveByRefAck { Result = LinoleumResult.Success, LinoleumChangeList = new List<LinoleumChangeBase> { new LinoleumChangeBase { LinoleumChangeRemoveByRef = new LinoleumChangeRemoveByRef { FurnitureRef = req.FurnitureRef } } } };
        });
        On<WallPaperAddAllReq>((player, req) =>
        {
            player.Town.House.WallPaperList = Enumerable.Range(1, Tables.House[player.Town.House.HouseRef].WallPaperSlotCount).Select(n => new WallPaper { SlotNo = (short)n, FurnitureRef = req.FurnitureRef }).ToList();
            return new WallPaperAddAllAck { Result = WallPaperResult.Success, WallPaperChangeList = new List<WallPaperChangeBase> { new WallPaperChangeBase { WallPaperChangeAddAll = new WallPaperChangeAddAll { FurnitureRef = req.FurnitureRef } } } };
        });
        On<WallPaperRemoveByRefReq>((player, req) =>
        {
            player.Town.House.WallPaperList?.RemoveAll(w => w.FurnitureRef == req.FurnitureRef);
            return new WallPaperRemoveByRefAck { Result = WallPaperResult.Success, WallPaperChangeList = new List<WallPaperChangeBase> { new WallPaperChangeBase { WallPaperChangeRemoveByRef = new WallPaperChangeRemoveByRef { FurnitureRef = req.FurnitureRef } } } };
        });
        On<PartitionReplaceReq>((player, req) =>
        {
            var list = player.Town.House.PartitionList ??= new List<Partition>();
            foreach (var piece in req.PartitionList)
            {
                list.RemoveAll(l => l.SlotNo == piece.SlotNo);
                list.Add(new Partition { SlotNo = piece.SlotNo, FurnitureRef = piece.FurnitureRef });
            }
            return new PartitionReplaceAck { Result = PartitionResult.Success, PartitionChangeList = new List<PartitionChangeBase> { new PartitionChangeBase { PartitionChangeReplace = new PartitionChangeReplace { PartitionList = req.PartitionList } } } };
        });
        On<PartitionRemoveByRefReq>((player, req) =>
        {
            player.Town.House.PartitionList?.RemoveAll(l => l.FurnitureRef == req.FurnitureRef);
            return new PartitionRemoveByRefAck { Result = PartitionResult.Success, PartitionChangeList = new List<PartitionChangeBase> { new PartitionChangeBase { PartitionChangeRemoveByRef = new PartitionChangeRemoveByRef { FurnitureRef = req.FurnitureRef } } } };
        });

        // A building whose construction was paid in the crystals of the time-cost rows (BuildTime column): it stands at once.
        On<SlotBuildingCompleteNowReq>((player, req) =>
        {
            var building = player.Town.SlotBuildingList.FirstOrDefault(b => b.SlotBuildingNo == req.SlotBuildingNo);
            if (building == null || building.State != SlotBuildingState.WaitForBuild)
                return new SlotBuildingCompleteNowAck { Result = SlotBuildingResult.BadBuildingState };
            int cost = SkipCost(player, BP.ConstantType.FreePlayFactoryCompleteNowLevel, building.BuildAt, r => r.BuildTime);
            if (cost > player.Avatar.AvatarMoney.Crystal)
                return new SlotBuildingCompleteNowAck { Result = SlotBuildingResult.UnderflowCrystal };
            building.State = SlotBuildingState.Normal;
            building.BuildAt = Now;
            return new SlotBuildingCompleteNowAck { Result = SlotBuildingResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -cost) },
                SlotBuildingChangeList = new List<SlotBuildingChangeBase> { new SlotBuildingChangeBase { SlotBuildingChangeState = new SlotBuildingChangeState { SlotBuildingNo = building.SlotBuildingNo, SlotBuildingRef = building.SlotBuildingRef, State = building.State, BuildAt = building.BuildAt } } } };
        });

        // Farm plots moved and removed.
        On<FarmMoveReq>((player, req) =>
        {
            var farm = player.Town.FarmList.FirstOrDefault(f => f.FarmNo == req.FarmNo);
            if (farm == null)
                return new FarmMoveAck { Result = (FarmResult)3 };
            farm.Pos = req.Pos;
            return new FarmMoveAck { Result = FarmResult.Success, FarmChangeList = new List<FarmChangeBase> { new FarmChangeBase { FarmChangeMove = new FarmChangeMove { FarmNo = farm.FarmNo, Pos = farm.Pos } } } };
        });
        On<FarmRemoveReq>((player, req) =>
        {
            var farm = player.Town.FarmList.FirstOrDefault(f => f.FarmNo == req.FarmNo);
            if (farm == null)
                return new FarmRemoveAck { Result = (FarmResult)3 };
            player.Town.FarmList.Remove(farm);
            return new FarmRemoveAck { Result = FarmResult.Success, FarmChangeList = new List<FarmChangeBase> { new FarmChangeBase { FarmChangeRemove = new FarmChangeRemove { FarmNo = farm.FarmNo } } } };
        });

        // A ranch bought for its row's coin: built when BuildMinutes are up (or at once for crystals); moved; removed with its animals.
        On<RanchAddReq>((player, req) =>
        {
            var row = Tables.Ranch[req.RanchRef];
            if (row == null)
                return new RanchAddAck { Result = RanchResult.BadRanchRef };
            if (row.Price1 > player.Avatar.AvatarMoney.Coin)
                return new RanchAddAck { Result = RanchResult.UnderflowCoin };
            player.Town.RanchList ??= new List<Ranch>();
            var ranch = new Ranch { RanchNo = player.Town.RanchList.Select(r => r.RanchNo).DefaultIfEmpty(0).Max() + 1, RanchRef = row.ID, Pos = req.Pos, Direction = req.Direction,
                State = RanchState.WaitForBuild, BuildAt = Now.AddMinutes(BuildMinutes), LivestockList = new List<Livestock>() };
            player.Town.RanchList.Add(ranch);
            return new RanchAddAck { Result = RanchResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, -row.Price1) },
                RanchChangeList = new List<RanchChangeBase> { new RanchChangeBase { RanchChangeAdd = new RanchChangeAdd { RanchNo = ranch.RanchNo, RanchRef = ranch.RanchRef, Pos = ranch.Pos, Direction = ranch.Direction, State = ranch.State, BuildAt = ranch.BuildAt } } } };
        });
        On<RanchMoveReq>((player, req) =>
        {
            var ranch = player.Town.RanchList?.FirstOrDefault(r => r.RanchNo == req.RanchNo);
            if (ranch == null)
                return new RanchMoveAck { Result = RanchResult.BadRanchNo };
            ranch.Pos = req.Pos;
            ranch.Direction = req.Direction;
            return new RanchMoveAck { Result = RanchResult.Success, RanchChangeList = new List<RanchChangeBase> { new RanchChangeBase { RanchChangeMove = new RanchChangeMove { RanchNo = ranch.RanchNo, Pos = ranch.Pos, Direction = ranch.Direction } } } };
        });
        On<RanchRemoveReq>((player, req) =>
        {
            var ranch = player.Town.RanchList?.FirstOrDefault(r => r.RanchNo == req.RanchNo);
            if (ranch == null)
                return new RanchRemoveAck { Result = RanchResult.BadRanchNo };
            player.Town.RanchList.Remove(ranch);
            return new RanchRemoveAck { Result = RanchResult.Success, RanchChangeList = new List<RanchChangeBase> { new RanchChangeBase { RanchChangeRemove = new RanchChangeRemove { RanchNo = ranch.RanchNo } } } };
        });
        On<RanchCompleteReq>((player, req) =>
        {
            var ranch = player.Town.RanchList?.FirstOrDefault(r => r.RanchNo == req.RanchNo);
            if (ranch == null || ranch.State != RanchState.WaitForBuild)
                return new RanchCompleteAck { Result = RanchResult.BadRanchState };
            if (ranch.BuildAt > Now)
                return new RanchCompleteAck { Result = RanchResult.BadBuildTime };
            ranch.State = RanchState.Normal;
            return new RanchCompleteAck { Result = RanchResult.Success, RanchChangeList = new List<RanchChangeBase> { new RanchChangeBase { RanchChangeState = new RanchChangeState { RanchNo = ranch.RanchNo, State = ranch.State, BuildAt = ranch.BuildAt } } } };
        });
        On<RanchCompleteNowReq>((player, req) =>
        {
            var ranch = player.Town.RanchList?.FirstOrDefault(r => r.RanchNo == req.RanchNo);
            if (ranch == null || ranch.State != RanchState.WaitForBuild)
                return new RanchCompleteNowAck { Result = RanchResult.BadRanchState };
            int cost = SkipCost(player, BP.ConstantType.FreePlayFactoryCompleteNowLevel, ranch.BuildAt, r => r.BuildTime);
            if (cost > player.Avatar.AvatarMoney.Crystal)
                return new RanchCompleteNowAck { Result = RanchResult.UnderflowCrystal };
            ranch.State = RanchState.Normal;
            ranch.BuildAt = Now;
            return new RanchCompleteNowAck { Result = RanchResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -cost) },
                RanchChangeList = new List<RanchChangeBase> { new RanchChangeBase { RanchChangeState = new RanchChangeState { RanchNo = ranch.RanchNo, State = ranch.State, BuildAt = ranch.BuildAt } } } };
        });

        // A fruit tree bought for its row's coin (its first fruit after the row's cool time); moved; removed.
        On<TreeAddReq>((player, req) =>
        {
            var row = Tables.Tree[req.TreeRef];
            if (row == null)
                return new TreeAddAck { Result = TreeResult.BadTreeRef };
            if (row.Price > player.Avatar.AvatarMoney.Coin)
                return new TreeAddAck { Result = TreeResult.UnderflowCoin };
            player.Town.TreeList ??= new List<Tree>();
            var tree = new Tree { TreeNo = player.Town.TreeList.Select(t => t.TreeNo).DefaultIfEmpty(0).Max() + 1, TreeRef = row.ID, Pos = req.Pos, State = TreeState.Growing,
                FruitAt = Now.AddMinutes(row.CoolTime), RemainCount = row.QuantityMax };
            player.Town.TreeList.Add(tree);
            return new TreeAddAck { Result = TreeResult.OK, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, -row.Price) },
                TreeChangeList = new List<TreeChangeBase> { new TreeChangeBase { TreeChangeAdd = new TreeChangeAdd { NewTree = tree } } } };
        });
        On<TreeMoveReq>((player, req) =>
        {
            var tree = player.Town.TreeList?.FirstOrDefault(t => t.TreeNo == req.TreeNo);
            if (tree == null)
                return new TreeMoveAck { Result = TreeResult.BadTreeNo };
            tree.Pos = req.Pos;
            return new TreeMoveAck { Result = TreeResult.OK, TreeChangeList = new List<TreeChangeBase> { new TreeChangeBase { TreeChangeMove = new TreeChangeMove { TreeNo = tree.TreeNo, Pos = tree.Pos } } } };
        });
        On<TreeRemoveReq>((player, req) =>
        {
            var trees = player.Town.TreeList?.Where(t => req.TreeNoList.Contains(t.TreeNo)).ToList() ?? new List<Tree>();
            if (trees.Count != req.TreeNoList.Count)
                return new TreeRemoveAck { Result = TreeResult.BadTreeNoList };
            player.Town.TreeList.RemoveAll(trees.Contains);
            return new TreeRemoveAck { Result = TreeResult.OK, TreeChangeList = trees.Select(t => new TreeChangeBase { TreeChangeRemove = new TreeChangeRemove { TreeNo = t.TreeNo } }).ToList() };
        });

        // The town's laboratory bought for its row's coin, once the town has the row's field points; built when BuildMinutes
        // are up (or at once for crystals); moved.
        On<LaboratoryAddReq>((player, req) =>
        {
            var row = Tables.Laboratory[req.LaboratoryRef];
            if (row == null || player.Town.Laboratory != null)
                return new LaboratoryAddAck { Result = LaboratoryResult.BadLaboratoryRef };
            if (row.LevLimit > player.Avatar.AvatarLevel.Level)
                return new LaboratoryAddAck { Result = LaboratoryResult.BadAvatarLevel };
            if (row.FieldPointLimit > player.Town.FieldPoint)
                return new LaboratoryAddAck { Result = LaboratoryResult.UnderflowFieldPoint };
            if (row.Price > player.Avatar.AvatarMoney.Coin)
                return new LaboratoryAddAck { Result = LaboratoryResult.UnderflowCoin };
            var lab = player.Town.Laboratory = new Laboratory { LaboratoryRef = row.ID, Pos = req.Pos, Direction = req.Direction, State = LaboratoryState.WaitForBuild, BuildAt = Now.AddMinutes(BuildMinutes) };
            return new LaboratoryAddAck { Result = LaboratoryResult.Ok, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, -row.Price) },
                LaboratoryChangeList = new List<LaboratoryChangeBase> { new LaboratoryChangeBase { LaboratoryChangeAdd = new LaboratoryChangeAdd { NewLaboratory = lab } } } };
        });
        On<LaboratoryMoveReq>((player, req) =>
        {
            var lab = player.Town.Laboratory;
            if (lab == null)
                return new LaboratoryMoveAck { Result = LaboratoryResult.LaboratoryNotExsist };
            lab.Pos = req.Pos;
            lab.Direction = req.Direction;
            return new LaboratoryMoveAck { Result = LaboratoryResult.Ok, LaboratoryChangeList = new List<LaboratoryChangeBase> { new LaboratoryChangeBase { LaboratoryChangeMove = new LaboratoryChangeMove { Pos = lab.Pos, Direction = lab.Direction } } } };
        });
        On<LaboratoryCompleteReq>((player, req) =>
        {
            var lab = player.Town.Laboratory;
            if (lab == null || lab.State != LaboratoryState.WaitForBuild)
                return new LaboratoryCompleteAck { Result = LaboratoryResult.BadBuildingState };
            if (lab.BuildAt > Now)
                return new LaboratoryCompleteAck { Result = LaboratoryResult.BadBuildTime };
            lab.State = LaboratoryState.Normal;
            return new LaboratoryCompleteAck { Result = LaboratoryResult.Ok, LaboratoryChangeList = LaboratoryBuilt(lab) };
        });
        On<LaboratoryCompleteNowReq>((player, req) =>
        {
            var lab = player.Town.Laboratory;
            if (lab == null || lab.State != LaboratoryState.WaitForBuild)
                return new LaboratoryCompleteNowAck { Result = LaboratoryResult.BadBuildingState };
            int cost = SkipCost(player, BP.ConstantType.FreePlayFactoryCompleteNowLevel, lab.BuildAt, r => r.BuildTime);
            if (cost > player.Avatar.AvatarMoney.Crystal)
                return new LaboratoryCompleteNowAck { Result = LaboratoryResult.UnderflowCrystal };
            lab.State = LaboratoryState.Normal;
            lab.BuildAt = Now;
            return new LaboratoryCompleteNowAck { Result = LaboratoryResult.Ok, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -cost) }, LaboratoryChangeList = LaboratoryBuilt(lab) };
        });

        // A specialty maker placed from the player's stored makers (starting its product), moved, or stored back
        // (once its product is collected).
        On<SpecialtyMakerAddReq>((player, req) =>
        {
            var row = Tables.Specialty[req.SpecialtyRef];
            var stored = player.Avatar.SpecialtyItemList?.FirstOrDefault(i => i.SpecialtyRef == req.SpecialtyRef);
            if (row == null)
                return new SpecialtyMakerAddAck { Result = SpecialtyResult.BadSpecialtyRef };
            if (stored == null || stored.ItemCount <= 0)
                return new SpecialtyMakerAddAck { Result = SpecialtyResult.BadStuff };
            player.Town.SpecialtyMakerList ??= new List<SpecialtyMaker>();
            var maker = new SpecialtyMaker { SpecialtyMakerNo = player.Town.SpecialtyMakerList.Select(m => m.SpecialtyMakerNo).DefaultIfEmpty(0).Max() + 1, SpecialtyRef = row.ID, Pos = req.Pos,
                Direction = req.Direction, FinishAt = Now.AddMinutes(row.ProcessTime), HanderTarget = SpecialtyMakerHanderTargetType.Any, ProductRef = row.Stuff.ItemRef, ProductCount = row.Stuff.Count };
            player.Town.SpecialtyMakerList.Add(maker);
            return new SpecialtyMakerAddAck { Result = SpecialtyResult.OK, SpecialtyChangeList = new List<SpecialtyChangeBase> { SpecialtyItem(player, row.ID, -1) },
                FieldPointChangeList = TownFieldPoint(player, row.FieldPoint),
                SpecialtyMakerChangeList = new List<SpecialtyMakerChangeBase> { new SpecialtyMakerChangeBase { SpecialtyMakerChangeAdd = new SpecialtyMakerChangeAdd { NewSpecialtyMaker = maker } } } };
        });
        On<SpecialtyMakerMoveReq>((player, req) =>
        {
            var maker = player.Town.SpecialtyMakerList?.FirstOrDefault(m => m.SpecialtyMakerNo == req.SpecialtyMakerNo);
            if (maker == null)
                return new SpecialtyMakerMoveAck { Result = SpecialtyResult.BadSpecialtyMakerNo };
            maker.Pos = req.Pos;
            maker.Direction = req.Direction;
            return new SpecialtyMakerMoveAck { Result = SpecialtyResult.OK, SpecialtyMakerChangeList = new List<SpecialtyMakerChangeBase> { new SpecialtyMakerChangeBase {
                SpecialtyMakerChangeMove = new SpecialtyMakerChangeMove { SpecialtyMakerNo = maker.SpecialtyMakerNo, Pos = maker.Pos, Direction = maker.Direction } } } };
        });
        On<SpecialtyMakerRemoveReq>((player, req) =>
        {
            var maker = player.Town.SpecialtyMakerList?.FirstOrDefault(m => m.SpecialtyMakerNo == req.SpecialtyMakerNo);
            if (maker == null)
                return new SpecialtyMakerRemoveAck { Result = SpecialtyResult.BadSpecialtyMakerNo };
            if (maker.HanderId != 0)
                return new SpecialtyMakerRemoveAck { Result = SpecialtyResult.CannotRemoveByHander };
            if (maker.FinishAt <= Now)
                return new SpecialtyMakerRemoveAck { Result = SpecialtyResult.NeedToCollectItem };
            player.Town.SpecialtyMakerList.Remove(maker);
            return new SpecialtyMakerRemoveAck { Result = SpecialtyResult.OK, SpecialtyChangeList = new List<SpecialtyChangeBase> { SpecialtyItem(player, maker.SpecialtyRef, 1) },
                FieldPointChangeList = TownFieldPoint(player, -Tables.Specialty[maker.SpecialtyRef].FieldPoint),
                SpecialtyMakerChangeList = new List<SpecialtyMakerChangeBase> { new SpecialtyMakerChangeBase { SpecialtyMakerChangeRemove = new SpecialtyMakerChangeRemove { SpecialtyMakerNo = maker.SpecialtyMakerNo } } } };
        });

        // A name plate placed from the stored props, moved, or stored back.
        On<NamePlateAddReq>((player, req) =>
        {
            var stored = player.Avatar.Artifact.ArtifactItemList.FirstOrDefault(a => a.ArtifactRef == req.ArtifactRef);
            if (stored == null || stored.ItemCount <= 0)
                return new NamePlateAddAck { Result = (Result)1 };
            player.Town.NamePlateList ??= new List<NamePlate>();
            var plate = new NamePlate { NamePlateNo = player.Town.NamePlateList.Select(n => n.NamePlateNo).DefaultIfEmpty(0).Max() + 1, ArtifactRef = req.ArtifactRef, Pos = req.Pos, Direction = req.Direction, Text = "" };
            player.Town.NamePlateList.Add(plate);
            return new NamePlateAddAck { Result = Result.Success, ArtifactChangeList = new List<ArtifactChangeBase> { Artifact(player, req.ArtifactRef, -1) },
                FieldPointChangeList = TownFieldPoint(player, Tables.Artifact[req.ArtifactRef].FieldPoint),
                NamePlateChangeList = new List<NamePlateChangeBase> { new NamePlateChangeBase { NamePlateChangeAdd = new NamePlateChangeAdd { NewNamePlate = plate } } } };
        });
        On<NamePlateMoveReq>((player, req) =>
        {
            var plate = player.Town.NamePlateList?.FirstOrDefault(n => n.NamePlateNo == req.NamePlateNo);
            if (plate == null)
                return new NamePlateMoveAck { Result = (Result)1 };
            plate.Pos = req.Pos;
            plate.Direction = req.Direction;
            return new NamePlateMoveAck { Result = Result.Success, NamePlateChangeList = new List<NamePlateChangeBase> { new NamePlateChangeBase { NamePlateChangeMove = new NamePlateChangeMove { NamePlateNo = plate.NamePlateNo, Pos = plate.Pos, Direction = plate.Direction } } } };
        });
        On<NamePlateRemoveReq>((player, req) =>
        {
            var plate = player.Town.NamePlateList?.FirstOrDefault(n => n.NamePlateNo == req.NamePlateNo);
            if (plate == null)
                return new NamePlateRemoveAck { Result = (Result)1 };
            player.Town.NamePlateList.Remove(plate);
            return new NamePlateRemoveAck { Result = Result.Success, ArtifactChangeList = new List<ArtifactChangeBase> { Artifact(player, plate.ArtifactRef, 1) },
                FieldPointChangeList = TownFieldPoint(player, -Tables.Artifact[plate.ArtifactRef].FieldPoint),
                NamePlateChangeList = new List<NamePlateChangeBase> { new NamePlateChangeBase { NamePlateChangeRemove = new NamePlateChangeRemove { NamePlateNo = plate.NamePlateNo } } } };
        });

        // The house, a storage, a shop, the beauty shop and the aquarium moved.
        On<HouseMoveReq>((player, req) =>
        {
            player.Town.House.Pos = req.Pos;
            player.Town.House.Direction = req.Direction;
            return new HouseMoveAck { Result = HouseResult.Success, HouseChangeList = new List<HouseChangeBase> { new HouseChangeBase { HouseChangeMove = new HouseChangeMove { Pos = req.Pos, Direction = req.Direction } } } };
        });
        On<WareHouseMoveReq>((player, req) =>
        {
            player.Town.WareHouseList ??= new List<WareHouse>();
            var house = player.Town.WareHouseList.FirstOrDefault(w => w.WareHouseNo == req.WareHouseNo);
            if (house == null)
                player.Town.WareHouseList.Add(house = new WareHouse { WareHouseNo = req.WareHouseNo });
            house.Pos = req.Pos;
            house.Direction = req.Direction;
            return new WareHouseMoveAck { Result = WareHouseResult.Success, WareHouseChangeList = new List<WareHouseChangeBase> { new WareHouseChangeBase {
                WareHouseChangeMove = new WareHouseChangeMove { WareHouseNo = req.WareHouseNo, Pos = req.Pos, Direction = req.Direction } } } };
        });
        On<ShopMoveReq>((player, req) =>
        {
            var shop = player.Town.ShopList?.FirstOrDefault(x => x.ShopNo == req.ShopNo);
            if (shop == null)
                return new ShopMoveAck { Result = (ShopResult)1 };
            shop.Pos = req.Pos;
            shop.Direction = req.Direction;
            return new ShopMoveAck { Result = ShopResult.Success, ShopChangeList = new List<ShopChangeBase> { new ShopChangeBase { ShopChangeMove = new ShopChangeMove { ShopNo = shop.ShopNo, Pos = shop.Pos, Direction = shop.Direction } } } };
        });
        On<BeautyShopMoveReq>((player, req) =>
        {
            var shop = player.Town.BeautyShop;
            if (shop == null)
                return new BeautyShopMoveAck { Result = (BeautyShopResult)1 };
            shop.Pos = req.Pos;
            shop.Direction = req.Direction;
            return new BeautyShopMoveAck { Result = BeautyShopResult.Success, BeautyShopChangeList = new List<BeautyShopChangeBase> { new BeautyShopChangeBase { BeautyShopChangeMove = new BeautyShopChangeMove { Pos = shop.Pos, Direction = shop.Direction } } } };
        });
        On<AquariumMoveReq>((player, req) =>
        {
            var aquarium = player.Town.Aquarium;
            if (aquarium == null)
                return new AquariumMoveAck { Result = (AquariumResult)4 };
            aquarium.Pos = req.Pos;
            aquarium.Direction = req.Direction;
            return new AquariumMoveAck { Result = AquariumResult.Success, AquariumChangeList = new List<AquariumChangeBase> { new AquariumChangeBase { AquariumChangeMove = new AquariumChangeMove { Pos = aquarium.Pos, Direction = aquarium.Direction } } } };
        });
    }

    /// <summary>Placed props stored back: each to storage, and the town's field points less theirs.</summary>
    (List<ArtifactChangeBase>, List<FieldPointChangeBase>) StoreDecos(Player player, List<FieldDeco> decos)
    {
        player.Town.FieldDecoList.RemoveAll(decos.Contains);
        return (decos.GroupBy(d => d.ArtifactRef).Select(g => Artifact(player, g.Key, g.Count())).ToList(),
            TownFieldPoint(player, -decos.Sum(d => Tables.Artifact[d.ArtifactRef].FieldPoint)));
    }

    /// <summary>The minutes a bought ranch or laboratory takes to build (their tables have no column for it).</summary>
    const int BuildMinutes = 10;

    static List<LaboratoryChangeBase> LaboratoryBuilt(Laboratory lab)
    {
        return new List<LaboratoryChangeBase> { new LaboratoryChangeBase { LaboratoryChangeState = new LaboratoryChangeState { LaboratoryRef = lab.LaboratoryRef, State = lab.State, BuildAt = lab.BuildAt } } };
    }

    /// <summary>The player's stored specialty makers of a row, changed by delta.</summary>
    SpecialtyChangeBase SpecialtyItem(Player player, int specialtyRef, int delta)
    {
        player.Avatar.SpecialtyItemList ??= new List<SpecialtyItem>();
        var item = player.Avatar.SpecialtyItemList.FirstOrDefault(i => i.SpecialtyRef == specialtyRef);
        if (item == null)
            player.Avatar.SpecialtyItemList.Add(item = new SpecialtyItem { SpecialtyRef = specialtyRef });
        item.ItemCount = (short)(item.ItemCount + delta);
        return new SpecialtyChangeBase { SpecialtyItemChangeCount = new SpecialtyItemChangeCount { SpecialtyRef = specialtyRef, NewItemCount = item.ItemCount, DeltaItemCount = (short)delta } };
    }

    /// <summary>The house's interior point: what its placed furniture gives.</summary>
    List<HouseChangeBase> InteriorPoint(Player player, int delta)
    {
        player.Town.House.InteriorPoint += delta;
        return new List<HouseChangeBase> { new HouseChangeBase { HouseChangeInteriorPoint = new HouseChangeInteriorPoint { NewInteriorPoint = player.Town.House.InteriorPoint } } };
    }
}
