/*
 * Encodes a request made of a list of MaterialItem entries (field 1) and a crystal cost as an I32
 * (field 2). Read decodes the list by calling MaterialItem.Read per element and restores the cost
 * through its setter; Write emits the list first, then the cost, each only when its Isset flag was
 * raised by the setter. Unknown fields and known IDs with the wrong wire type are skipped.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 아이템 즉시구매.
  /// </summary>
  public class BarnItemBuyNowReq : ReqBase, TBase
  {
    private List<MaterialItem> _ItemList;
    private int _CostCrystal;

    public List<MaterialItem> ItemList
    {
      get
      {
        return _ItemList;
      }
      set
      {
        __isset.ItemList = true;
        // The flag is raised even when null is assigned, so Write has to check for null
        // separately.
        this._ItemList = value;
      }
    }

    public int CostCrystal
    {
      get
      {
        return _CostCrystal;
      }
      set
      {
        __isset.CostCrystal = true;
        this._CostCrystal = value;
      }
    }


    public void Read (TProtocol ip)
    {
      // The finally block lowers the depth even if a MaterialItem read throws partway through the
      // list.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.List) {
                {
                  // A repeated field 1 replaces the list built earlier instead of appending to it.
                  ItemList = new List<MaterialItem>();
                  TList _list76 = ip.ReadListBegin();
                  // The element count comes from the list header: a header of 4 reads four
                  // MaterialItem structs.
                  for( int _i77 = 0; _i77 < _list76.Count; ++_i77)
                  {
                    MaterialItem _elem78 = new MaterialItem();
                    _elem78 = new MaterialItem();
                    _elem78.Read(ip);
                    ItemList.Add(_elem78);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                  // The cost is a 32-bit signed integer on the wire.
                  CostCrystal = ip.ReadI32();
              } else { 
                  TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("BarnItemBuyNowReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Null and empty lists are both omitted, so an empty ItemList reaches the reader as null
        // with its flag unset.
        if (ItemList != null && __isset.ItemList) {
          if (ItemList.Count > 0)
          {
            field.Name = "ItemList";
            field.Type = TType.List;
            field.ID = 1;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, ItemList.Count));
              foreach (MaterialItem _iter79 in ItemList)
              {
                _iter79.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // A cost of zero is still written once assigned; only an unassigned cost is left out.
        if (__isset.CostCrystal) {
          field.Name = "CostCrystal";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(CostCrystal);
          op.WriteFieldEnd();
        }
        // Stop closes the struct for Read's loop.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private Isset __isset;
    private struct Isset {
      public bool ItemList;
      public bool CostCrystal;
    }

  }
}
