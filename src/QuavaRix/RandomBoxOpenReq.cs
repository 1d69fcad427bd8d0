/*
 * Carries one 32-bit RandomBoxRef as Thrift field 1. The setter flags it, Write sends it only when
 * flagged, and Read restores it through the setter while skipping every other field.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RandomBoxOpenReq : ReqBase, TBase
  {
    private int _RandomBoxRef;

    public int RandomBoxRef
    {
      get
      {
        return _RandomBoxRef;
      }
      set
      {
        // The flag is what lets Write tell an assigned 0 from a field that was never assigned,
        // since the getter returns 0 in both cases.
        __isset.RandomBoxRef = true;
        this._RandomBoxRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool RandomBoxRef;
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
              // An I32 in field 1 is accepted; any other type is skipped, so RandomBoxRef keeps
              // its previous value and flag.
              if (field.Type == TType.I32)
              {
                RandomBoxRef = ip.ReadI32();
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
        TStruct struc = new TStruct("RandomBoxOpenReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // If RandomBoxRef was never set, the output holds only the struct begin, the stop marker
        // and the struct end.
        if (__isset.RandomBoxRef)
        {
          field.Name = "RandomBoxRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(RandomBoxRef);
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
