/*
 * Carries a single 32-bit fish reference and serializes it as Thrift field 1 of type I32. The
 * setter records presence, and Read assigns through that setter. Write emits the field only when
 * presence is recorded, so an unassigned reference is left out rather than sent as 0.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FishKeepnetChangeRemove : TBase
  {
    private int _FishRef;

    public int FishRef
    {
      get
      {
        return _FishRef;
      }
      set
      {
        __isset.FishRef = true;
        this._FishRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FishRef;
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
              // If field 1 arrives with another wire type, such as I64, it is skipped, and FishRef
              // keeps its previous value and presence state.
              if (field.Type == TType.I32)
              {
                FishRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Any other ID is skipped whole, nested content included, so the next header is read
            // from the right position.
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
        TStruct struc = new TStruct("FishKeepnetChangeRemove");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Presence, not the value, decides the output. FishRef explicitly set to 0 is written,
        // while a fresh instance with the default 0 writes only the stop marker.
        if (__isset.FishRef)
        {
          field.Name = "FishRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FishRef);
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
