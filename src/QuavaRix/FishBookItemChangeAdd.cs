/*
 * Wraps a single FishBookItem as field 1 so it travels as a nested Thrift struct. Read builds a
 * fresh item and hands parsing to FishBookItem.Read, and Write hands serialization back to
 * FishBookItem.Write.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FishBookItemChangeAdd : TBase
  {
    private FishBookItem _NewFishBookItem;

    public FishBookItem NewFishBookItem
    {
      get
      {
        return _NewFishBookItem;
      }
      set
      {
        __isset.NewFishBookItem = true;
        this._NewFishBookItem = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewFishBookItem;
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
                // A new item is created for every occurrence of field 1, so a repeated field 1
                // replaces the earlier item rather than merging into it.
                NewFishBookItem = new FishBookItem();
                NewFishBookItem.Read(ip);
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
        TStruct struc = new TStruct("FishBookItemChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Skipped when the item is null even if the property was assigned, so setting
        // NewFishBookItem to null writes no field 1.
        if (NewFishBookItem != null && __isset.NewFishBookItem)
        {
          field.Name = "NewFishBookItem";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The nested struct writes its own fields and stop marker before the outer
          // WriteFieldEnd.
          NewFishBookItem.Write(op);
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
