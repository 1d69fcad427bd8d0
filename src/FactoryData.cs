/*
 * Tracks one placed factory: its blueprint row, cell, facing, build timing, capacity and a lock
 * flag. Its product queue is not kept here but in a FactoryProductData that DataManager holds
 * under FactoryID, so Set must run before any product method. Build and product checks all compare
 * times against NetworkManager.Instance.Now, the shared clock, so their results change as it
 * advances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using Factory = QuavaRix.Blueprint.Factory;

public class FactoryData : ILockable
{
    // extened info
    public long FactoryID { get; private set; }
    public Factory FactoryRef { get; private set; }
    public GridPos GridPos { get; private set; }
    public Direction Direction { get; private set; }

    public DateTime BuildAt { get; private set; }
    public short Capacity { get; private set; }
    
    public FactoryState FactoryState { get; private set; }

    public FactoryBuildState BuildState { get; set; }

    public void Set(long factoryID, int factoryRefID)
    {
        FactoryID = factoryID;
        FactoryRef = BlueprintStorage.Instance.Tables.Factory[factoryRefID];
    }

    public void SetPos(GrPos pos, Direction direction)
    {
        GridPos = pos.ToGridPos();
        Direction = direction;
    }

    public void SetState(FactoryState state, DateTime buildAt)
    {
        FactoryState = state;
        BuildAt = buildAt;
    }

    public bool IsWaitForBuild()
    {
        // Still under construction means state NONE and BuildAt in the future; any other state
        // makes both build checks return false.
        return FactoryState == FactoryState.NONE && BuildAt > NetworkManager.Instance.Now ;
    }

    public bool IsWaitForBuildComplete()
    {
        // A BuildAt equal to Now counts as complete, not as waiting.
        return FactoryState == FactoryState.NONE && BuildAt <= NetworkManager.Instance.Now;
    }

    public void SetProductList(List<FactoryProduct> products)
    {
        if(products == null)
        {
            return;
        }
        // The record comes from TryAddFactoryProduct; the caller's list is stored by reference, so
        // later edits to that list show up here.
        FactoryProductData data = DataManager.Instance.TryAddFactoryProduct(FactoryID);
        data.Products = products;
    }

    public void SetCapacity(short grade)
    {
        Capacity = grade;
    }

    public void AddProductItem(long productId, int productRef, short count, DateTime finishAt, FactoryProductState state)
    {
        FactoryProductData pdata  = DataManager.Instance.TryAddFactoryProduct(FactoryID);
        // ProductNo is an int, so productId is narrowed here, while later lookups compare it
        // against long ids.
        pdata.Products.Add(new FactoryProduct { ProductNo = (int)productId, ItemRef = productRef, FinishAt = finishAt, State = state });
    }

    public void CollectProduct(List<long> productIdList)
    {
        for(int i =0; i < productIdList.Count;++i)
        {
            // Each id removes its first matching product; ids with no match are ignored.
            DataManager.Instance.GetFactoryProduct(FactoryID).Remove(productIdList[i]);
        }
    }

    public bool ProductTimeSkip(long productId, TimeSpan deltaTime)
    {
        #region 現在の作成リストもっと低速化
        List<FactoryProduct> products = DataManager.Instance.GetFactoryProduct(FactoryID).Products;

        bool retFinish = false;
        if (products != null)
        {
            for (int i = 0; i < products.Count; ++i)
            {
                // 完了している
                if (products[i].FinishAt < NetworkManager.Instance.Now)
                    continue;
                // スキップする
                products[i].FinishAt += deltaTime;
                // 選択されている場合
                if (products[i].ProductNo == productId)
                {
                    // 完成した場合
                    if (products[i].FinishAt <= NetworkManager.Instance.Now)
                        retFinish = true;
                    else
                        retFinish = false;
                }
            }
        }
        // False when productId is absent or its product was already finished before the shift.
        return retFinish;
        #endregion
    }

    public void ProductFinishNow(long productId, TimeSpan deltaTime)
    {
        #region 現在の作成リストもっと低速化
        List<FactoryProduct> products = DataManager.Instance.GetFactoryProduct(FactoryID).Products;
        if (products != null)
        {
            for (int i = 0; i < products.Count; ++i)
            {
                // 完了している
                if (products[i].FinishAt < NetworkManager.Instance.Now)
                    continue;
                // 完成させる
                if (products[i].ProductNo == productId)
                    products[i].FinishAt = DateTime.MinValue;
                else
                    products[i].FinishAt += deltaTime;
            }
        }
        #endregion
    }

    // 加工中かどうか
    public bool IsProcessing()
    {
        FactoryProductData pdata = DataManager.Instance.GetFactoryProduct(FactoryID);
        if (pdata == null || pdata.Products.Count == 0)
            return false;
        foreach (FactoryProduct pItem in pdata.Products)
        {
            // A FinishAt exactly equal to Now counts neither as processing here nor as complete in
            // HasCompleteProduct.
            if (pItem.FinishAt > NetworkManager.Instance.Now)   // 加工時間の方が今よりも遅い場合は加工途中
                return true;
        }
        return false;
    }
    // 完了している物がある場合
    public bool HasCompleteProduct()
    {
        FactoryProductData pdata = DataManager.Instance.GetFactoryProduct(FactoryID);
        if (pdata == null || pdata.Products.Count == 0)
            return false;
        foreach (FactoryProduct pItem in pdata.Products)
        {
            if (pItem.FinishAt < NetworkManager.Instance.Now)   // 加工時間の方が今よりも早い場合は加工済
                return true;
        }
        return false;
    }

    public bool HasCompleteProduct(int itemRef)
    {
        FactoryProductData pdata = DataManager.Instance.GetFactoryProduct(FactoryID);
        if (pdata == null || pdata.Products.Count == 0)
            return false;
        foreach (FactoryProduct pItem in pdata.Products)
        {
            // Same strict time test as above, limited to one item type.
            if (pItem.FinishAt < NetworkManager.Instance.Now && pItem.ItemRef == itemRef)  // 加工時間の方が今よりも早い場合は加工済
                return true;
        }
        return false;
    }

    #region ILockable
    public bool Locked { get; private set; }
    /// <summary>
    /// Lock() locks; Lock(false) unlocks.
    /// </summary>
    public void Lock(bool locked = true)
    {
        Locked = locked;
    }

    public bool IsLocked()
    {
        return Locked;
    }
    #endregion
}
