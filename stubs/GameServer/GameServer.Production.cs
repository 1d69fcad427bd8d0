// Stand-in for the game's servers: the production jobs. Crops planted on farm plots and collected into the
// silo, products made in a factory from silo or barn items and collected into the barn; what a new player's
// silo and barn hold. The changes are taken from the request, the tables and the player's saved state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuavaRix;
using Blueprint = QuavaRix.Blueprint;

public partial class GameServer
{
    partial void RegisterProduction()
    {
        startingState.Add(p =>
        {
            // Seeds in the silo, an empty barn.
            p.Avatar.Silo = new SiloInfo { SiloWareHouseRef = 3101, SiloCapacity = 50, SiloItemList = new List<SiloItem> {
                new SiloItem { SiloItemRef = 1101, SiloItemCount = 3 }, new SiloItem { SiloItemRef = 1102, SiloItemCount = 3 } } };
            p.Avatar.Silo.TypeCount = (short)p.Avatar.Silo.SiloItemList.Sum(i => i.SiloItemCount);
            p.Avatar.Barn = new BarnInfo { BarnWareHouseRef = 3201, BarnCapacity = 50, TypeCount = 0, BarnItemList = new List<BarnItem>() };
        });

        On<FarmCropAddReq>((player, req) =>
        {
            var ack = new FarmCropAddAck { Result = FarmResult.Success, FarmChangeList = PlantCrops(player, req.CropRef, req.FarmNoList), SiloChangeList = new List<SiloChangeBase>() };
            ack.SiloChangeList.Add(SiloAdd(player, req.CropRef, -req.FarmNoList.Count));
            return ack;
        });
        On<FarmCropAddByCoinReq>((player, req) =>
            new FarmCropAddByCoinAck { Result = FarmResult.Success, FarmChangeList = PlantCrops(player, req.CropRef, req.FarmNoList),
                MoneyChangeList = new List<AvatarMoneyChangeBase> { CoinAdd(player, -req.CostCoin) } });
        On<FarmCropCollectReq>((player, req) =>
        {
            var ack = new FarmCropCollectAck { Result = FarmResult.Success, FarmChangeList = new List<FarmChangeBase>(), SiloChangeList = new List<SiloChangeBase>() };
            foreach (var farm in player.Town.FarmList.Where(f => req.FarmNoList.Contains(f.FarmNo) && f.CropRef != 0))
            {
                var crop = Table<Blueprint.CropTable>()[farm.CropRef];
                ack.SiloChangeList.Add(SiloAdd(player, farm.CropRef, crop != null ? crop.FruitQty : 1));
                farm.CropRef = 0;
                farm.GrowAt = DateTime.MinValue;
                ack.FarmChangeList.Add(new FarmChangeBase { FarmChangeCropState = new FarmChangeCropState { FarmNo = farm.FarmNo, CropRef = 0, GrowAt = DateTime.MinValue } });
            }
            return ack;
        });

        On<FactoryProductAddReq>((player, req) =>
        {
            var factory = player.Town.FactoryList.First(f => f.FactoryNo == req.FactoryNo);
            var recipe = Table<Blueprint.FactoryRecipeTable>()[req.ItemRef];
            var ack = new FactoryProductAddAck { Result = FactoryResult.Success, SiloChangeList = new List<SiloChangeBase>(), BarnChangeList = new List<BarnChangeBase>() };
            foreach (var m in new[] { recipe.Material1, recipe.Material2, recipe.Material3 })
                if (m != null && m.ItemRef != 0)
                {
                    if (IsSiloItem(m.ItemRef)) ack.SiloChangeList.Add(SiloAdd(player, m.ItemRef, -m.Count));
                    else ack.BarnChangeList.Add(BarnAdd(player, m.ItemRef, -m.Count));
                }
            if (factory.ProductList == null)
                factory.ProductList = new List<FactoryProduct>();
            var product = new FactoryProduct { ProductNo = factory.ProductList.Select(x => x.ProductNo).DefaultIfEmpty(0).Max() + 1, ItemRef = req.ItemRef, FinishAt = DateTime.Now, State = FactoryProductState.Hold };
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
            foreach (var product in factory.ProductList.Where(x => req.ProductNoList.Contains(x.ProductNo)).ToList())
            {
                var recipe = Table<Blueprint.FactoryRecipeTable>()[product.ItemRef];
                int qty = recipe != null && recipe.Quantity > 0 ? recipe.Quantity : 1;
                if (IsSiloItem(product.ItemRef)) ack.SiloChangeList.Add(SiloAdd(player, product.ItemRef, qty));
                else ack.BarnChangeList.Add(BarnAdd(player, product.ItemRef, qty));
                factory.ProductList.Remove(product);
            }
            return ack;
        });
    }

    List<FarmChangeBase> PlantCrops(Player player, int cropRef, List<int> farmNos)
    {
        var changes = new List<FarmChangeBase>();
        foreach (var farm in player.Town.FarmList.Where(f => farmNos.Contains(f.FarmNo)))
        {
            // Grown at once: the stand-in has no timers to wait out.
            farm.CropRef = cropRef;
            farm.GrowAt = DateTime.Now.AddSeconds(-1);
            changes.Add(new FarmChangeBase { FarmChangeCropState = new FarmChangeCropState { FarmNo = farm.FarmNo, CropRef = cropRef, GrowAt = farm.GrowAt } });
        }
        return changes;
    }

    static bool IsSiloItem(int stuffRef)
    {
        var stuff = Table<Blueprint.StuffTable>()[stuffRef];
        return stuff != null && stuff.Type == Blueprint.StuffType.Silo;
    }

    /// <summary>Adds delta of an item to the player's silo, and the change the client applies.</summary>
    SiloChangeBase SiloAdd(Player player, int itemRef, int delta)
    {
        var silo = player.Avatar.Silo;
        if (silo.SiloItemList == null)
            silo.SiloItemList = new List<SiloItem>();
        var item = silo.SiloItemList.FirstOrDefault(i => i.SiloItemRef == itemRef);
        if (item == null)
            silo.SiloItemList.Add(item = new SiloItem { SiloItemRef = itemRef });
        item.SiloItemCount = (short)Math.Max(0, item.SiloItemCount + delta);
        if (item.SiloItemCount == 0)
            silo.SiloItemList.Remove(item);
        silo.TypeCount = (short)silo.SiloItemList.Sum(i => i.SiloItemCount);
        return new SiloChangeBase { SiloItemChangeCount = new SiloItemChangeCount { SiloItemRef = itemRef, NewItemCount = item.SiloItemCount, DeltaItemCount = (short)delta, NewTypeCount = silo.TypeCount } };
    }

    /// <summary>Adds delta of an item to the player's barn, and the change the client applies.</summary>
    BarnChangeBase BarnAdd(Player player, int itemRef, int delta)
    {
        var barn = player.Avatar.Barn;
        if (barn.BarnItemList == null)
            barn.BarnItemList = new List<BarnItem>();
        var item = barn.BarnItemList.FirstOrDefault(i => i.BarnItemRef == itemRef);
        if (item == null)
            barn.BarnItemList.Add(item = new BarnItem { BarnItemRef = itemRef });
        item.BarnItemCount = (short)Math.Max(0, item.BarnItemCount + delta);
        if (item.BarnItemCount == 0)
            barn.BarnItemList.Remove(item);
        barn.TypeCount = (short)barn.BarnItemList.Sum(i => i.BarnItemCount);
        return new BarnChangeBase { BarnItemChangeCount = new BarnItemChangeCount { BarnItemRef = itemRef, NewItemCount = item.BarnItemCount, DeltaItemCount = (short)delta, NewTypeCount = barn.TypeCount } };
    }

    /// <summary>Adds delta to the player's coins, and the change the client applies.</summary>
    static AvatarMoneyChangeBase CoinAdd(Player player, int delta)
    {
        player.Avatar.AvatarMoney.Coin += delta;
        return new AvatarMoneyChangeBase { AvatarMoneyChangeCoin = new AvatarMoneyChangeCoin { DeltaCoin = delta, NewCoin = player.Avatar.AvatarMoney.Coin } };
    }

    static readonly Dictionary<Type, object> tables = new Dictionary<Type, object>();

    /// <summary>A table of the game's data as the client loads it (data/AssetBundles/GameData/Blueprints).</summary>
    static T Table<T>() where T : class, new()
    {
        lock (tables)
        {
            object table;
            if (!tables.TryGetValue(typeof(T), out table))
            {
                string file = Path.Combine(UnityEngine.Application.gameDataPath, "AssetBundles", "GameData", "Blueprints", typeof(T).Name.Replace("Table", "") + ".bytes");
                using (var stream = File.OpenRead(file))
                    tables[typeof(T)] = table = ProtocolSerializerFactory.Create().Deserialize<T>(stream);
            }
            return (T)table;
        }
    }
}
