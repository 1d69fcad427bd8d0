/*
 * Wraps one RoadShopItem under field ID 1 as a Thrift struct, and RoadShopChangeBase nests it as
 * field 2. Reading delegates the item's contents to RoadShopItem.Read and writing delegates to its
 * Write, so this class adds only the surrounding struct framing and the set-tracking flag.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RoadShopChangeItemAdd : TBase
  {
    /// <summary>
    /// Stays null until assigned or read from a Struct-typed field 1.
    /// </summary>
    private RoadShopItem _NewItem;

    public RoadShopItem NewItem
    {
      get
      {
        return _NewItem;
      }
      set
      {
        __isset.NewItem = true;
        this._NewItem = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewItem;
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct)
              {
                // A new item is created before its Read, so a repeated field 1 replaces the
                // earlier item rather than merging into it.
                NewItem = new RoadShopItem();
                NewItem.Read(ip);
              }
              else
              {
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
        TStruct struc = new TStruct("RoadShopChangeItemAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An instance with no item, or with null assigned, writes an empty struct containing only
        // the stop marker.
        if (NewItem != null && __isset.NewItem)
        {
          field.Name = "NewItem";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewItem.Write(op);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }
  }
}
