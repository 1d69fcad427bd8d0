// Stand-in for the game's servers: the production jobs. Crops planted on farm plots and collected into the
// silo, products made in a factory from silo or barn items and collected into the barn, specialty products
// collected into the barn, their makers upgraded and their helpers limited to friends, barn goods exchanged for skill tickets, livestock fed from the
// barn and their products collected into it, fruit picked from trees into the silo; what a new player's silo, barn,
// ranch, trees, specialty makers and facilities hold. The changes are taken from the request, the
// tables and the player's saved state.
using System;
using System.Collections.Generic;
using System.Linq;
using QuavaRix;
using Blueprint = QuavaRix.Blueprint;

public partial class GameServer
{
    partial void RegisterProduction()
    {
        startingState.Add(p =>
        {
            // The first silo and barn grades, seeds of two crops in the silo.
            var silo = Tables.WareHouse.Records.Values.Where(w => w.Type == Blueprint.StuffType.Silo).OrderBy(w => w.Grade).First();
            var barn = Tables.WareHouse.Records.Values.Where(w => w.Type == Blueprint.StuffType.Barn).OrderBy(w => w.Grade).First();
            p.Avatar.Silo.SiloWareHouseRef = silo.ID;
            p.Avatar.Silo.SiloCapacity = silo.Capacity;
            p.Avatar.Barn.BarnWareHouseRef = barn.ID;
            p.Avatar.Barn.BarnCapacity = barn.Capacity;
            foreach (var crop in Tables.Crop.Records.Keys.OrderBy(id => id).Take(2))
                Seed(p, crop, 3);
            // Every skill at its first level.
            p.Avatar.SkillList = Tables.Skill.Records.Values.Where(k => k.SkillLevel == 1).OrderBy(k => k.SkillType)
                .Select(k => new AvatarSkill { SkillType = k.SkillType, SkillLevel = 1, SkillExp = 0 }).ToList();
            // Goods in the barn: what the next silo and barn grades take.
            foreach (var next in Tables.WareHouse.Records.Values.Where(w => w.Grade == 2))
                foreach (var m in new[] { next.Material1, next.Material2, next.Material3 })
                    if (m != null && m.ItemRef != 0)
                        Stuff(p, m.ItemRef, m.Count);
            // A ranch of the first kind with two of its animals, their products ready to collect, and feed for both.
            var ranch = Tables.Ranch.Records.Values.OrderBy(r => r.ID).FirstOrDefault();
            var animal = ranch == null ? null : Tables.Livestock.Records.Values.Where(l => l.Type == ranch.Type).OrderBy(l => l.ID).FirstOrDefault();
            if (animal != null)
                Stuff(p, animal.Feed, 2);
            if (animal != null)
                p.Town.RanchList = new List<Ranch> { new Ranch { RanchNo = 1, RanchRef = ranch.ID, Pos = new GrPos { X = 70, Y = 70 }, Direction = Blueprint.Direction.South,
                    State = RanchState.Normal, BuildAt = Now.AddSeconds(-1), LivestockList = Enumerable.Range(1, 2).Select(n =>
                        new Livestock { LivestockNo = (short)n, LivestockRef = animal.ID, RanchNo = 1, ProduceAt = Now.AddSeconds(-1) }).ToList() } };
            // Two fruit trees, their fruit ready to pick.
            p.Town.TreeList = Tables.Tree.Records.Values.OrderBy(t => t.ID).Take(2).Select((t, i) => new Tree { TreeNo = i + 1, TreeRef = t.ID,
                Pos = new GrPos { X = (short)(80 + i * 3), Y = 60 }, State = TreeState.Growing, FruitAt = Now.AddSeconds(-1), RemainCount = t.QuantityMax }).ToList();
            // Two facilities, built.
            p.Town.FacilityList = Tables.Facility.Records.Values.OrderBy(f => f.ID).Take(2).Select((f, i) => new Facility { FacilityNo = i + 1, FacilityRef = f.ID,
                Pos = new GrPos { X = (short)(33 + i * 3), Y = 82 }, Direction = Blueprint.Direction.South, State = FacilityState.Normal, BuildAt = Now.AddSeconds(-1) }).ToList();
            // Two specialty makers of the first grade of two groups, their products made.
            p.Town.SpecialtyMakerList = Tables.Specialty.Records.Values.Where(s => s.Grade == 1).OrderBy(s => s.ID).Take(2).Select((s, i) => new SpecialtyMaker { SpecialtyMakerNo = i + 1,
                SpecialtyRef = s.ID, Pos = new GrPos { X = (short)(27 + i * 3), Y = 82 }, Direction = Blueprint.Direction.South, FinishAt = Now.AddSeconds(-1),
                HanderTarget = SpecialtyMakerHanderTargetType.Any, ProductRef = s.Stuff.ItemRef, ProductCount = s.Stuff.Count }).ToList();
        });

        // A picked tree gives its fruit to the silo and bears again once its row's cool time (minutes) is up, until
        // its last bearing; then it is dead.
        On<TreeFruitCollectReq>((player, req) =>
        {
            var ack = new TreeFruitCollectAck { Result = TreeResult.Success, TreeChangeList = new List<TreeChangeBase>(), SiloChangeList = new List<SiloChangeBase>() };
            foreach (var tree in player.Town.TreeList.Where(t => req.TreeNoList.Contains(t.TreeNo) && t.State == TreeState.Growing && t.FruitAt <= Now))
            {
                var row = Tables.Tree[tree.TreeRef];
                ack.SiloChangeList.Add(Seed(player, row.FruitID, row.Quantity));
                tree.RemainCount--;
                tree.FruitAt = Now.AddMinutes(row.CoolTime);
                if (tree.RemainCount <= 0)
                    tree.State = TreeState.Dead;
                ack.TreeChangeList.Add(new TreeChangeBase { TreeChangeState = new TreeChangeState { TreeNo = tree.TreeNo, State = tree.State, FruitAt = tree.FruitAt, RemainCount = tree.RemainCount } });
            }
            return ack;
        });

        // A made specialty product goes to the barn, and the maker starts the next one (its table's process time).
        On<SpecialtyMakerCollectReq>((player, req) =>
        {
            var maker = player.Town.SpecialtyMakerList.First(m => m.SpecialtyMakerNo == req.SpecialtyMakerNo);
            if (maker.FinishAt > Now)
                return new SpecialtyMakerCollectAck { Result = SpecialtyResult.NotYetFinish };
            var row = Tables.Specialty[maker.SpecialtyRef];
            var ack = new SpecialtyMakerCollectAck { Result = SpecialtyResult.OK, BarnChangeList = new List<BarnChangeBase> { Stuff(player, row.Stuff.ItemRef, row.Stuff.Count) } };
            maker.FinishAt = Now.AddMinutes(row.ProcessTime);
            maker.ProductRef = row.Stuff.ItemRef;
            maker.ProductCount = row.Stuff.Count;
            ack.SpecialtyMakerChangeList = new List<SpecialtyMakerChangeBase> { new SpecialtyMakerChangeBase { SpecialtyMakerChangeState = new SpecialtyMakerChangeState {
                SpecialtyMakerNo = maker.SpecialtyMakerNo, FinishAt = maker.FinishAt, HanderId = maker.HanderId, HanderAccept = maker.HanderAccept, ProductRef = maker.ProductRef, ProductCount = maker.ProductCount } } };
            return ack;
        });
        // The owner sets who may help a maker (anyone, or friends only).
        On<SpecialtyMakerHanderTargetReq>((player, req) =>
        {
            var maker = player.Town.SpecialtyMakerList.First(m => m.SpecialtyMakerNo == req.SpecialtyMakerNo);
            maker.HanderTarget = req.HanderTarget;
            return new SpecialtyMakerHanderTargetAck { Result = SpecialtyResult.OK, SpecialtyMakerChangeList = new List<SpecialtyMakerChangeBase> { new SpecialtyMakerChangeBase {
                SpecialtyMakerChangeHanderTarget = new SpecialtyMakerChangeHanderTarget { SpecialtyMakerNo = maker.SpecialtyMakerNo, HanderTarget = maker.HanderTarget } } } };
        });
        // A maker takes the next grade of its group, for that grade's materials from the barn.
        On<SpecialtyMakerUpgradeReq>((player, req) =>
        {
            var maker = player.Town.SpecialtyMakerList.First(m => m.SpecialtyMakerNo == req.SpecialtyMakerNo);
            var row = Tables.Specialty[maker.SpecialtyRef];
            var next = Tables.Specialty.Records.Values.First(s => s.GroupID == row.GroupID && s.Grade == row.Grade + 1);
            var ack = new SpecialtyMakerUpgradeAck { Result = SpecialtyResult.OK, BarnChangeList = new List<BarnChangeBase>() };
            foreach (var m in new[] { next.Material1, next.Material2, next.Material3 })
                if (m != null && m.ItemRef != 0)
                    ack.BarnChangeList.Add(Stuff(player, m.ItemRef, -m.Count));
            maker.SpecialtyRef = next.ID;
            ack.SpecialtyMakerChangeList = new List<SpecialtyMakerChangeBase> { new SpecialtyMakerChangeBase { SpecialtyMakerChangeUpgrade = new SpecialtyMakerChangeUpgrade { SpecialtyMakerNo = maker.SpecialtyMakerNo, SpecialtyRef = next.ID } } };
            return ack;
        });

        // Fed livestock have their product ready once LivestockProduceMinutes are up; collected ones are hungry again.
        On<LivestockFeedPutReq>((player, req) =>
        {
            var ack = new LivestockFeedPutAck { Result = LivestockResult.Ok, BarnChangeList = new List<BarnChangeBase>(), LivestockChangeList = new List<LivestockChangeBase>() };
            foreach (var livestock in Livestock(player, req.RanchLiveStockList))
            {
                ack.BarnChangeList.Add(Stuff(player, Tables.Livestock[livestock.LivestockRef].Feed, -1));
                livestock.ProduceAt = Now.AddMinutes(LivestockProduceMinutes);
                ack.LivestockChangeList.Add(LivestockState(livestock));
            }
            return ack;
        });
        On<LivestockProductCollectReq>((player, req) =>
        {
            var ack = new LivestockProductCollectAck { Result = LivestockResult.Ok, BarnChangeList = new List<BarnChangeBase>(), LivestockChangeList = new List<LivestockChangeBase>() };
            foreach (var livestock in Livestock(player, req.RanchLiveStockList).Where(l => l.ProduceAt != DateTime.MinValue && l.ProduceAt <= Now))
            {
                var product = Tables.Livestock[livestock.LivestockRef].Product;
                ack.BarnChangeList.Add(Stuff(player, product.ItemRef, product.Count));
                livestock.ProduceAt = DateTime.MinValue;
                ack.LivestockChangeList.Add(LivestockState(livestock));
            }
            return ack;
        });

        On<FarmCropAddReq>((player, req) =>
        {
            var ack = new FarmCropAddAck { Result = FarmResult.Success, FarmChangeList = PlantCrops(player, req.CropRef, req.FarmNoList), SiloChangeList = new List<SiloChangeBase>() };
            ack.SiloChangeList.Add(Seed(player, req.CropRef, -req.FarmNoList.Count));
            return ack;
        });
        On<FarmCropAddByCoinReq>((player, req) =>
            new FarmCropAddByCoinAck { Result = FarmResult.Success, FarmChangeList = PlantCrops(player, req.CropRef, req.FarmNoList),
                MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, -req.CostCoin) } });
        On<FarmCropCollectReq>((player, req) =>
        {
            var ack = new FarmCropCollectAck { Result = FarmResult.Success, FarmChangeList = new List<FarmChangeBase>(), SiloChangeList = new List<SiloChangeBase>() };
            foreach (var farm in player.Town.FarmList.Where(f => req.FarmNoList.Contains(f.FarmNo) && f.CropRef != 0 && f.GrowAt <= Now))
            {
                var crop = Tables.Crop[farm.CropRef];
                ack.SiloChangeList.Add(Seed(player, farm.CropRef, crop != null ? crop.FruitQty : 1));
                farm.CropRef = 0;
                farm.GrowAt = DateTime.MinValue;
                ack.FarmChangeList.Add(new FarmChangeBase { FarmChangeCropState = new FarmChangeCropState { FarmNo = farm.FarmNo, CropRef = 0, GrowAt = DateTime.MinValue } });
            }
            return ack;
        });

        On<SiloCapacityIncreaseReq>((player, req) =>
        {
            var grade = Tables.WareHouse[req.WareHouseRef];
            var ack = new SiloCapacityIncreaseAck { Result = SiloResult.Success, BarnChangeList = Expand(player, grade) };
            player.Avatar.Silo.SiloWareHouseRef = grade.ID;
            player.Avatar.Silo.SiloCapacity = grade.Capacity;
            ack.SiloChangeList = new List<SiloChangeBase> { new SiloChangeBase { SiloChangeCapacity = new SiloChangeCapacity { SiloWareHouseRef = grade.ID, SiloCapacity = grade.Capacity } } };
            return ack;
        });
        On<BarnCapacityIncreaseReq>((player, req) =>
        {
            var grade = Tables.WareHouse[req.WareHouseRef];
            var ack = new BarnCapacityIncreaseAck { Result = BarnResult.Success, BarnChangeList = Expand(player, grade) };
            player.Avatar.Barn.BarnWareHouseRef = grade.ID;
            player.Avatar.Barn.BarnCapacity = grade.Capacity;
            ack.BarnChangeList.Add(new BarnChangeBase { BarnChangeCapacity = new BarnChangeCapacity { BarnWareHouseRef = grade.ID, BarnCapacity = grade.Capacity } });
            return ack;
        });

        On<SkillLevelUpgradeReq>((player, req) =>
        {
            // The next level, for the current level's coins, skill tickets and experience.
            var skill = player.Avatar.SkillList.First(k => k.SkillType == req.SkillType);
            var level = Tables.Skill.Records.Values.First(k => k.SkillType == skill.SkillType && k.SkillLevel == skill.SkillLevel);
            skill.SkillLevel++;
            skill.SkillExp = Math.Max(0, skill.SkillExp - level.Exp);
            return new SkillLevelUpgradeAck { Result = SkillResult.Ok, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, -level.CostCoin) },
                TicketChangeList = level.CostTicket == null ? null : new List<TicketChangeBase> { Ticket(player, level.CostTicket.ItemRef, -level.CostTicket.Count) },
                SkillChangeList = new List<SkillChangeBase> { new SkillChangeBase { SkillChangeLevel = new SkillChangeLevel { SkillType = skill.SkillType, NewLevel = skill.SkillLevel, NewExp = skill.SkillExp } } } };
        });

        // Barn goods exchanged for skill tickets, as many as the exchange's row gives for each.
        On<SkillTicketBuyReq>((player, req) =>
        {
            var row = Tables.SkillTicketExchange[req.ItemRef];
            return new SkillTicketBuyAck { Result = SkillResult.Ok, BarnChangeList = new List<BarnChangeBase> { Stuff(player, req.ItemRef, -req.ItemCount) },
                TicketChangeList = new List<TicketChangeBase> { Ticket(player, row.Ticket.ItemRef, row.Ticket.Count * req.ItemCount) } };
        });

        On<FactoryProductAddReq>((player, req) =>
        {
            var factory = player.Town.FactoryList.First(f => f.FactoryNo == req.FactoryNo);
            var recipe = Tables.FactoryRecipe[req.ItemRef];
            var ack = new FactoryProductAddAck { Result = FactoryResult.Success, SiloChangeList = new List<SiloChangeBase>(), BarnChangeList = new List<BarnChangeBase>() };
            foreach (var m in new[] { recipe.Material1, recipe.Material2, recipe.Material3 })
                if (m != null && m.ItemRef != 0)
                {
                    if (IsSiloItem(m.ItemRef)) ack.SiloChangeList.Add(Seed(player, m.ItemRef, -m.Count));
                    else ack.BarnChangeList.Add(Stuff(player, m.ItemRef, -m.Count));
                }
            if (factory.ProductList == null)
                factory.ProductList = new List<FactoryProduct>();
            // Made after the products before it, in the recipe's process time (seconds).
            var start = factory.ProductList.Select(x => x.FinishAt).Where(at => at > Now).DefaultIfEmpty(Now).Max();
            var product = new FactoryProduct { ProductNo = factory.ProductList.Select(x => x.ProductNo).DefaultIfEmpty(0).Max() + 1, ItemRef = req.ItemRef, FinishAt = start.AddSeconds(recipe.ProcessTime), State = Making };
            factory.ProductList.Add(product);
            ack.ProductNo = product.ProductNo;
            ack.Count = (short)factory.ProductList.Count;
            ack.FinishAt = product.FinishAt;
            ack.State = product.State;
            return ack;
        });
        On<FactoryProductCollectReq>((player, req) =>
        {
            var factory = player.Town.FactoryList.First(f => f.FactoryNo == req.FactoryNo);
            var ack = new FactoryProductCollectAck { Result = FactoryResult.Success, BarnChangeList = new List<BarnChangeBase>(), SiloChangeList = new List<SiloChangeBase>() };
            foreach (var product in factory.ProductList.Where(x => req.ProductNoList.Contains(x.ProductNo) && x.FinishAt <= Now).ToList())
            {
                var recipe = Tables.FactoryRecipe[product.ItemRef];
                int qty = recipe != null && recipe.Quantity > 0 ? recipe.Quantity : 1;
                if (IsSiloItem(product.ItemRef)) ack.SiloChangeList.Add(Seed(player, product.ItemRef, qty));
                else ack.BarnChangeList.Add(Stuff(player, product.ItemRef, qty));
                factory.ProductList.Remove(product);
            }
            return ack;
        });

        // The finish-nows: the time left is paid in the crystals of the time-cost rows, and the production is done at once.
        On<FarmCropFinishNowReq>((player, req) =>
        {
            var farm = player.Town.FarmList.FirstOrDefault(f => f.FarmNo == req.FarmNo && f.CropRef == req.CropRef && f.CropRef != 0 && f.GrowAt > Now);
            if (farm == null)
                return new FarmCropFinishNowAck { Result = (FarmResult)3 };
            int cost = SkipCost(farm.GrowAt, r => r.ProductionTime);
            if (cost > player.Avatar.AvatarMoney.Crystal)
                return new FarmCropFinishNowAck { Result = FarmResult.UnderflowCrystal };
            farm.GrowAt = Now;
            return new FarmCropFinishNowAck { Result = FarmResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -cost) },
                FarmChangeList = new List<FarmChangeBase> { new FarmChangeBase { FarmChangeCropState = new FarmChangeCropState { FarmNo = farm.FarmNo, CropRef = farm.CropRef, GrowAt = farm.GrowAt } } } };
        });
        // A product made now: the products after it in the queue move up by the time it had left (DeltaTime).
        On<FactoryProductFinishNowReq>((player, req) =>
        {
            var factory = player.Town.FactoryList.FirstOrDefault(f => f.FactoryNo == req.FactoryNo);
            var product = factory?.ProductList?.FirstOrDefault(x => x.ProductNo == req.ProductNo);
            if (product == null || product.FinishAt <= Now)
                return new FactoryProductFinishNowAck { Result = FactoryResult.AlreadyFinishProduct };
            int cost = SkipCost(player, Blueprint.ConstantType.FreePlayFactoryProductFinishNowLevel, product.FinishAt, r => r.ProductionTime);
            if (cost > player.Avatar.AvatarMoney.Crystal)
                return new FactoryProductFinishNowAck { Result = FactoryResult.UnderflowCrystal };
            var delta = Now - product.FinishAt;
            foreach (var next in factory.ProductList.Where(x => x != product && x.FinishAt > Now))
                next.FinishAt += delta;
            product.FinishAt = Now;
            return new FactoryProductFinishNowAck { Result = FactoryResult.Success, DeltaTime = delta, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -cost) } };
        });
        On<LivestockProductFinishNowReq>((player, req) =>
        {
            var livestock = Livestock(player, new List<RanchLiveStock> { new RanchLiveStock { RanchNo = req.RanchNo, LivestockNo = req.LivestockNo } }).FirstOrDefault();
            if (livestock == null || livestock.ProduceAt == DateTime.MinValue || livestock.ProduceAt <= Now)
                return new LivestockProductFinishNowAck { Result = livestock == null ? LivestockResult.BadLivestockNo : LivestockResult.NotProducing };
            int cost = SkipCost(player, Blueprint.ConstantType.FreePlayLivestockProductFinishNowLevel, livestock.ProduceAt, r => r.ProductionTime);
            if (cost > player.Avatar.AvatarMoney.Crystal)
                return new LivestockProductFinishNowAck { Result = LivestockResult.UnderflowCrystal };
            livestock.ProduceAt = Now;
            return new LivestockProductFinishNowAck { Result = LivestockResult.Ok, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -cost) },
                LivestockChangeList = new List<LivestockChangeBase> { LivestockState(livestock) } };
        });
        On<TreeFruitBearNowReq>((player, req) =>
        {
            var tree = player.Town.TreeList.FirstOrDefault(t => t.TreeNo == req.TreeNo);
            if (tree == null || tree.State != TreeState.Growing || tree.FruitAt <= Now)
                return new TreeFruitBearNowAck { Result = tree == null ? TreeResult.BadTreeNo : TreeResult.BadTreeFruitAt };
            int cost = SkipCost(tree.FruitAt, r => r.ProductionTime);
            if (cost > player.Avatar.AvatarMoney.Crystal)
                return new TreeFruitBearNowAck { Result = TreeResult.UnderflowCrystal };
            tree.FruitAt = Now;
            return new TreeFruitBearNowAck { Result = TreeResult.OK, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -cost) },
                TreeChangeList = new List<TreeChangeBase> { new TreeChangeBase { TreeChangeState = new TreeChangeState { TreeNo = tree.TreeNo, State = tree.State, FruitAt = tree.FruitAt, RemainCount = tree.RemainCount } } } };
        });

        // Silo items that are lacking, bought for their rows' crystal cost; tickets bought for their row's crystals.
        On<SiloItemBuyNowReq>((player, req) =>
        {
            int cost = req.ItemList.Sum(i => (Tables.Stuff[i.ItemRef]?.CrystalCost ?? 0) * i.Count);
            if (cost > player.Avatar.AvatarMoney.Crystal)
                return new SiloItemBuyNowAck { Result = SiloResult.UnderflowCrystal };
            return new SiloItemBuyNowAck { Result = SiloResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -cost) },
                SiloChangeList = req.ItemList.Select(i => Seed(player, i.ItemRef, i.Count)).ToList() };
        });
        On<TicketItemBuyNowReq>((player, req) =>
        {
            var row = Tables.Ticket[req.TicketRef];
            if (row == null || req.Count <= 0)
                return new TicketItemBuyNowAck { Result = row == null ? TicketResult.BadTicketRef : TicketResult.BadTicketCount };
            if (row.Crystal * req.Count > player.Avatar.AvatarMoney.Crystal)
                return new TicketItemBuyNowAck { Result = TicketResult.UnderflowCrystal };
            return new TicketItemBuyNowAck { Result = TicketResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -row.Crystal * req.Count) },
                TicketChangeList = new List<TicketChangeBase> { Ticket(player, row.ID, req.Count) } };
        });

        // A visitor waters a growing crop of the town with one of the visitor's water buckets: the crop holds its helper.
        On<FarmCropWaterReq>((player, req) =>
        {
            var farm = VisitedTown(player).Town.FarmList.FirstOrDefault(f => f.FarmNo == req.FarmNo && f.CropRef != 0 && f.HelperId == 0);
            var bucket = player.Avatar.FarmWaterBucketInfo;
            if (farm == null || bucket == null)
                return new FarmCropWaterAck { Result = (FarmResult)3 };
            var (count, at) = Recharge(bucket.FarmWaterBucketCount, bucket.FarmWaterBucketLastUpdateAt, Blueprint.ConstantType.FarmWaterBucketCountMax, TimeSpan.FromHours(ConstantOf(Blueprint.ConstantType.FarmWaterBucketCoolTimeHour)));
            if (count <= 0)
                return new FarmCropWaterAck { Result = (FarmResult)3 };
            bucket.FarmWaterBucketCount = count - 1;
            bucket.FarmWaterBucketLastUpdateAt = at;
            farm.HelperId = player.AvatarId;
            return new FarmCropWaterAck { Result = FarmResult.Success, FarmWaterBucketInfo = new FarmWaterBucketInfo { FarmWaterBucketCount = bucket.FarmWaterBucketCount, FarmWaterBucketLastUpdateAt = bucket.FarmWaterBucketLastUpdateAt },
                FarmChangeList = new List<FarmChangeBase> { new FarmChangeBase { FarmChangeCropState = new FarmChangeCropState { FarmNo = farm.FarmNo, CropRef = farm.CropRef, GrowAt = farm.GrowAt, HelperId = farm.HelperId } } } };
        });

        // A visitor lends a hand to a maker of the town that is making its product (one of the visitor's hands, which
        // come back one each SpecialtyMakerHandCoolTimeMinute); the owner accepts or refuses the hand; the hands come back
        // at once for the crystals of the time-cost rows.
        On<SpecialtyMakerHandReq>((player, req) =>
        {
            var maker = VisitedTown(player).Town.SpecialtyMakerList?.FirstOrDefault(m => m.SpecialtyMakerNo == req.SpecialtyMakerNo);
            var hands = player.Avatar.HandInfo;
            if (maker == null)
                return new SpecialtyMakerHandAck { Result = SpecialtyResult.BadSpecialtyMakerNo };
            if (maker.HanderId != 0)
                return new SpecialtyMakerHandAck { Result = SpecialtyResult.AlreadyHand };
            var (count, at) = Recharge(hands.HandCount, hands.LastUpdateAt, Blueprint.ConstantType.SpecialtyMakerHandCountMax, TimeSpan.FromMinutes(ConstantOf(Blueprint.ConstantType.SpecialtyMakerHandCoolTimeMinute)));
            if (count <= 0)
                return new SpecialtyMakerHandAck { Result = SpecialtyResult.BadSpecialtyMakerHandCount };
            hands.HandCount = count - 1;
            hands.LastUpdateAt = at;
            maker.HanderId = player.AvatarId;
            maker.HanderAccept = false;
            return new SpecialtyMakerHandAck { Result = SpecialtyResult.OK, HandInfo = new AvatarSpecialtyMakerHandInfo { HandCount = hands.HandCount, LastUpdateAt = hands.LastUpdateAt },
                SpecialtyMakerChangeList = new List<SpecialtyMakerChangeBase> { new SpecialtyMakerChangeBase { SpecialtyMakerChangeHand = new SpecialtyMakerChangeHand { SpecialtyMakerNo = maker.SpecialtyMakerNo, HanderId = maker.HanderId } } } };
        });
        On<SpecialtyMakerHanderConfirmReq>((player, req) =>
        {
            var maker = player.Town.SpecialtyMakerList?.FirstOrDefault(m => m.SpecialtyMakerNo == req.SpecialtyMakerNo);
            if (maker == null || maker.HanderId == 0)
                return new SpecialtyMakerHanderConfirmAck { Result = maker == null ? SpecialtyResult.BadSpecialtyMakerNo : SpecialtyResult.BadHanderTarget };
            if (maker.HanderAccept)
                return new SpecialtyMakerHanderConfirmAck { Result = SpecialtyResult.AlreadyHanderAccepted };
            maker.HanderAccept = req.HanderAccept;
            if (!req.HanderAccept)
                maker.HanderId = 0;
            return new SpecialtyMakerHanderConfirmAck { Result = SpecialtyResult.OK, SpecialtyMakerChangeList = new List<SpecialtyMakerChangeBase> { new SpecialtyMakerChangeBase {
                SpecialtyMakerChangeHanderConfirm = new SpecialtyMakerChangeHanderConfirm { SpecialtyMakerNo = maker.SpecialtyMakerNo, HanderAccept = maker.HanderAccept, HanderId = maker.HanderId } } } };
        });
        On<AvatarSpecialtyMakerHandCoolTimeSkipReq>((player, req) =>
        {
            var hands = player.Avatar.HandInfo;
            var cool = TimeSpan.FromMinutes(ConstantOf(Blueprint.ConstantType.SpecialtyMakerHandCoolTimeMinute));
            var (count, at) = Recharge(hands.HandCount, hands.LastUpdateAt, Blueprint.ConstantType.SpecialtyMakerHandCountMax, cool);
            if (count >= ConstantOf(Blueprint.ConstantType.SpecialtyMakerHandCountMax))
                return new AvatarSpecialtyMakerHandCoolTimeSkipAck { Result = SpecialtyResult.BadSpecialtyMakerHandCount };
            int cost = SkipCost(at + cool, r => r.SpecialtyMakerHandCoolTime);
            if (cost > player.Avatar.AvatarMoney.Crystal)
                return new AvatarSpecialtyMakerHandCoolTimeSkipAck { Result = SpecialtyResult.UnderflowCrystal };
            hands.HandCount = ConstantOf(Blueprint.ConstantType.SpecialtyMakerHandCountMax);
            hands.LastUpdateAt = Now;
            return new AvatarSpecialtyMakerHandCoolTimeSkipAck { Result = SpecialtyResult.OK, HandInfo = new AvatarSpecialtyMakerHandInfo { HandCount = hands.HandCount, LastUpdateAt = hands.LastUpdateAt },
                MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -cost) } };
        });

        // An animal bought into a ranch that has room, for the row's price; hungry until fed.
        On<LivestockBuyReq>((player, req) =>
        {
            var ranch = player.Town.RanchList.FirstOrDefault(r => r.RanchNo == req.RanchNo);
            var row = Tables.Livestock[req.LivestockRef];
            if (ranch == null || row == null)
                return new LivestockBuyAck { Result = ranch == null ? LivestockResult.BadRanchNo : LivestockResult.BadLivestockRef };
            ranch.LivestockList ??= new List<Livestock>();
            if (ranch.LivestockList.Count >= Tables.Ranch[ranch.RanchRef].MaxLivestockQty || row.Price1 > player.Avatar.AvatarMoney.Coin)
                return new LivestockBuyAck { Result = LivestockResult.OverflowLivestock };
            var livestock = new Livestock { LivestockNo = (short)(ranch.LivestockList.Select(l => (int)l.LivestockNo).DefaultIfEmpty(0).Max() + 1), LivestockRef = row.ID, RanchNo = ranch.RanchNo, ProduceAt = DateTime.MinValue };
            ranch.LivestockList.Add(livestock);
            return new LivestockBuyAck { Result = LivestockResult.Ok, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, -row.Price1) },
                LivestockChangeList = new List<LivestockChangeBase> { new LivestockChangeBase { LivestockChangeAdd = new LivestockChangeAdd { Livestock = livestock } } } };
        });

        // A facility placed for its row's coins (below its row's most), waiting to be built; once its build time is up,
        // built from its row's materials out of the barn, with the town's field points it gives.
        On<FacilityAddReq>((player, req) =>
        {
            var row = Tables.Facility[req.FacilityRef];
            if (row == null || player.Avatar.AvatarMoney.Coin < row.PriceCoin || player.Town.FacilityList.Count(f => f.FacilityRef == row.ID) >= row.MaxQty)
                return new FacilityAddAck { Result = (FacilityResult)1 };
            var facility = new Facility { FacilityNo = player.Town.FacilityList.Select(f => f.FacilityNo).DefaultIfEmpty().Max() + 1, FacilityRef = row.ID, Pos = req.Pos,
                Direction = req.Direction, State = FacilityState.Wait_For_Build, BuildAt = Now.AddMinutes(FacilityBuildMinutes) };
            player.Town.FacilityList.Add(facility);
            return new FacilityAddAck { Result = FacilityResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Coin(player, -row.PriceCoin) },
                FacilityChangeList = new List<FacilityChangeBase> { new FacilityChangeBase { FacilityChangeAdd = new FacilityChangeAdd { NewFacility = facility } } } };
        });
        On<FacilityCompleteReq>((player, req) =>
        {
            var facility = player.Town.FacilityList.FirstOrDefault(f => f.FacilityNo == req.FacilityNo);
            var row = facility == null ? null : Tables.Facility[facility.FacilityRef];
            var materials = row == null ? null : new[] { row.Material1, row.Material2, row.Material3 }.Where(m => m != null).ToList();
            if (row == null || facility.State != FacilityState.Wait_For_Build || facility.BuildAt > Now
                || materials.Any(m => (player.Avatar.Barn.BarnItemList.FirstOrDefault(i => i.BarnItemRef == m.ItemRef)?.BarnItemCount ?? 0) < m.Count))
                return new FacilityCompleteAck { Result = (FacilityResult)1 };
            facility.State = FacilityState.Normal;
            return new FacilityCompleteAck { Result = FacilityResult.Success, BarnChangeList = materials.Select(m => Stuff(player, m.ItemRef, -m.Count)).ToList(),
                FieldPointChangeList = TownFieldPoint(player, row.FieldPoint),
                FacilityChangeList = new List<FacilityChangeBase> { new FacilityChangeBase { FacilityChangeState = new FacilityChangeState { FacilityNo = facility.FacilityNo, State = facility.State, BuildAt = facility.BuildAt } } } };
        });
        // Its build time skipped for the crystals of the time left (free at or below the free-play level): it waits, built
        // from its materials as above.
        On<FacilityTimeSkipReq>((player, req) =>
        {
            var facility = player.Town.FacilityList.FirstOrDefault(f => f.FacilityNo == req.FacilityNo);
            int cost = facility == null ? 0 : SkipCost(player, Blueprint.ConstantType.FreePlayFactoryCompleteNowLevel, facility.BuildAt, r => r.BuildTime);
            if (facility == null || facility.State != FacilityState.Wait_For_Build || cost > player.Avatar.AvatarMoney.Crystal)
                return new FacilityTimeSkipAck { Result = (FacilityResult)1 };
            facility.BuildAt = Now;
            return new FacilityTimeSkipAck { Result = FacilityResult.Success, MoneyChangeList = new List<AvatarMoneyChangeBase> { Crystal(player, -cost) },
                FacilityChangeList = new List<FacilityChangeBase> { new FacilityChangeBase { FacilityChangeState = new FacilityChangeState { FacilityNo = facility.FacilityNo, State = facility.State, BuildAt = facility.BuildAt } } } };
        });
    }

    /// <summary>The minutes a facility takes to build (the Facility table has no column for it).</summary>
    const int FacilityBuildMinutes = 1;

    /// <summary>The minutes a fed animal takes to make its product (the Livestock table has no column for it).</summary>
    const int LivestockProduceMinutes = 5;

    /// <summary>A count that comes back one each cool time from its last update, up to the constant's maximum: the count
    /// now, and the time its next one counts from (now, at the maximum).</summary>
    (int count, DateTime at) Recharge(int count, DateTime lastUpdateAt, Blueprint.ConstantType max, TimeSpan cool)
    {
        int top = ConstantOf(max);
        if (count >= top)
            return (count, Now);
        int back = cool <= TimeSpan.Zero ? top : (int)((Now - lastUpdateAt).Ticks / cool.Ticks);
        if (count + back >= top)
            return (top, Now);
        return (count + back, lastUpdateAt + TimeSpan.FromTicks(cool.Ticks * back));
    }

    /// <summary>The crystals that skipping the time left to endAt takes: the price of the first time-cost row whose span
    /// (the row before's minutes, its own] in the column given holds the minutes left, as the client prices it.</summary>
    int SkipCost(DateTime endAt, Func<Blueprint.TimeCost, int> minutes)
    {
        double left = (endAt - Now).TotalMinutes, last = 0;
        if (left <= 0)
            return 0;
        foreach (var row in Tables.TimeCost.Records.Values)
        {
            if (last < left && left <= minutes(row))
                return row.Crystal;
            last = minutes(row);
        }
        return 0;
    }

    /// <summary>SkipCost, but nothing for a player at or below the free-play level of the constant given, as the client
    /// shows such a finish-now "Free".</summary>
    int SkipCost(Player player, Blueprint.ConstantType freePlayLevel, DateTime endAt, Func<Blueprint.TimeCost, int> minutes)
    {
        return player.Avatar.AvatarLevel.Level <= ConstantOf(freePlayLevel) ? 0 : SkipCost(endAt, minutes);
    }

    /// <summary>The silo or barn takes the grade asked for: its capacity, for its materials from the barn.</summary>
    List<BarnChangeBase> Expand(Player player, Blueprint.WareHouse grade)
    {
        var changes = new List<BarnChangeBase>();
        foreach (var m in new[] { grade.Material1, grade.Material2, grade.Material3 })
            if (m != null && m.ItemRef != 0)
                changes.Add(Stuff(player, m.ItemRef, -m.Count));
        return changes;
    }

    /// <summary>A product being made (any state but Hold, which waits unstarted): made when its FinishAt is up.</summary>
    const FactoryProductState Making = (FactoryProductState)1;

    List<FarmChangeBase> PlantCrops(Player player, int cropRef, List<int> farmNos)
    {
        var changes = new List<FarmChangeBase>();
        foreach (var farm in player.Town.FarmList.Where(f => farmNos.Contains(f.FarmNo)))
        {
            // Grown when the crop's cool time (minutes) is up.
            farm.CropRef = cropRef;
            farm.GrowAt = Now.AddMinutes(Tables.Crop[cropRef].CoolTime);
            changes.Add(new FarmChangeBase { FarmChangeCropState = new FarmChangeCropState { FarmNo = farm.FarmNo, CropRef = cropRef, GrowAt = farm.GrowAt } });
        }
        return changes;
    }

    IEnumerable<Livestock> Livestock(Player player, List<RanchLiveStock> list)
    {
        return player.Town.RanchList.SelectMany(r => r.LivestockList ?? new List<Livestock>())
            .Where(l => list.Any(x => x.RanchNo == l.RanchNo && x.LivestockNo == l.LivestockNo)).ToList();
    }

    static LivestockChangeBase LivestockState(Livestock livestock)
    {
        return new LivestockChangeBase { LivestockChangeState = new LivestockChangeState { RanchNo = livestock.RanchNo, LivestockNo = livestock.LivestockNo, ProduceAt = livestock.ProduceAt } };
    }

    bool IsSiloItem(int stuffRef)
    {
        var stuff = Tables.Stuff[stuffRef];
        return stuff != null && stuff.Type == Blueprint.StuffType.Silo;
    }
}
