/*
 * Carries one collection cell's data to AllCategoryItemSlot: its reference id, whether it is
 * recorded and its category tab. SubIndex, BundleNumber and TextureName are read only for hair and
 * face cloth cells.
 */
using UnityEngine;

public class AllCategoryItemCellData : IReuseCellData
{
    public AllCategoryItemCellData(int index, int refID, bool isRecorded, UIAllCategoryTab type, int subIndex, int bundleNumber, string texName)
    {
        Index = index;
        this.RefID = refID;
        IsRecorded = isRecorded;
        CategoryType = type;
        SubIndex = subIndex;
        BundleNumber = bundleNumber;
        TextureName = texName;
    }

    /// <summary>
    /// BundleNumber and TextureName stay 0 and null here, so this form suits cells whose icon is
    /// found by RefID.
    /// </summary>
    public AllCategoryItemCellData(int index, int refID, bool isRecorded, UIAllCategoryTab type, int subIndex)
    {
        Index = index;
        this.RefID = refID;
        IsRecorded = isRecorded;
        CategoryType = type;
        SubIndex = subIndex;
    }

    public AllCategoryItemCellData(int index, int refID, bool isRecorded, UIAllCategoryTab type)
    {
        Index = index;
        this.RefID = refID;
        IsRecorded = isRecorded;
        CategoryType = type;
    }

    public int Index { get; set; }
    public int RefID { get; private set; }
    public bool IsRecorded { get; private set; }    
    public UIAllCategoryTab CategoryType { get; set; }
    public int SubIndex { get; set; }
    public int BundleNumber { get; private set; }
    public string TextureName { get; private set; }
}
