/*
 * Wraps a single optional TimeOrder, NewTimeOrder, in a Thrift struct. When field 1 arrives as a
 * struct, Read allocates a new TimeOrder and lets it decode its own body from the same protocol.
 * Write delegates to that object's Write only when the property was assigned a non-null value.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TimeOrderChangeAdd : TBase
  {
    private TimeOrder _NewTimeOrder;

    public TimeOrder NewTimeOrder
    {
      get
      {
        return _NewTimeOrder;
      }
      set
      {
        __isset.NewTimeOrder = true;
        this._NewTimeOrder = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewTimeOrder;
    }

    public void Read(TProtocol ip)
    {
      // The nested TimeOrder is read while this depth is raised, and finally restores the depth
      // even if that read throws.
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
                NewTimeOrder = new TimeOrder();
                NewTimeOrder.Read(ip);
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
        TStruct struc = new TStruct("TimeOrderChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Assigning null still flags the field, so this null test is what causes it to be omitted
        // rather than dereferenced.
        if (NewTimeOrder != null && __isset.NewTimeOrder)
        {
          field.Name = "NewTimeOrder";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewTimeOrder.Write(op);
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
