/*
 * Holds one factory's product queue plus a list of lock ids; FactoryData reaches it through
 * DataManager by factory id.
 */
using System;
using System.Collections.Generic;
using QuavaRix;

public class FactoryProductData
{
    // 作業中はロック
    public List<long> Locks { get; private set; }
    // 加工中
    public List<FactoryProduct> Products { get; set; }

    public FactoryProductData()
    {
        Locks = new List<long>();
        Products = new List<FactoryProduct>();
    }

    public void Remove(long productID)
    {
        if (Products == null || Products.Count == 0)
            return;
        // Removes only the first product with that number; a missing one is a no-op.
        int findIdx = Products.FindIndex(obj => obj.ProductNo == productID);
        if (findIdx != -1)
            Products.RemoveAt(findIdx);
    }

    public void ChangeProductState(long productID, DateTime finishAt, FactoryProductState state)
    {
        // Updates the first match in place; unknown ids change nothing.
        FactoryProduct product = Products.Find(obj => obj.ProductNo == productID);
        if (product != null)
        {
            product.FinishAt = finishAt;
            product.State = state;
        }
    }
}
