/*
 * Request naming the animal to collect by its number, sent as Thrift field 1. The AnimalNo setter
 * raises a flag, and Write emits the field only when that flag is set, so an unassigned request
 * goes out with no field rather than a zero. Read sets the number, and with it the flag, only when
 * field 1 arrives as an I32.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AnimalCollectReq : ReqBase, TBase
  {
    private int _AnimalNo;

    public int AnimalNo
    {
      get
      {
        return _AnimalNo;
      }
      set
      {
        __isset.AnimalNo = true;
        this._AnimalNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool AnimalNo;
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
              // A mismatched wire type is skipped, so AnimalNo keeps whatever it held before.
              if (field.Type == TType.I32)
              {
                AnimalNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Any other field ID is skipped whole, so what follows still decodes.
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
        TStruct struc = new TStruct("AnimalCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.AnimalNo)
        {
          field.Name = "AnimalNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(AnimalNo);
          op.WriteFieldEnd();
        }
        // The Stop marker is always written, since the reader's loop only ends on it.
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
