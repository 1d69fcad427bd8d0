/*
 * Carries a single DecoItem as an optional Thrift struct field with ID 1, serialized through Read
 * and Write against any TProtocol. The property setter records presence in the private Isset
 * flags, and Write emits the field only when that flag is set and the value is non-null. Read
 * fills the property through the same setter, so a decoded instance writes the same field back
 * out.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DecoItemChangeAdd : TBase
  {
    private DecoItem _NewDecoItem;

    public DecoItem NewDecoItem
    {
      get
      {
        return _NewDecoItem;
      }
      set
      {
        // The flag is never cleared, so assigning null later leaves it true; Write then skips the
        // field only because of its null check.
        __isset.NewDecoItem = true;
        this._NewDecoItem = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewDecoItem;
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
                // A fresh DecoItem is created for each occurrence, so a repeated field ID 1
                // replaces the earlier value instead of merging into it.
                NewDecoItem = new DecoItem();
                NewDecoItem.Read(ip);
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
        TStruct struc = new TStruct("DecoItemChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (NewDecoItem != null && __isset.NewDecoItem)
        {
          field.Name = "NewDecoItem";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewDecoItem.Write(op);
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
