/*
 * Carries the result of a town login visit along with two nested payloads, an avatar bag and a
 * town bag, as Thrift fields 1 to 3. Read creates each nested object and lets its own Read consume
 * that struct's bytes, so the stream stays aligned only as long as those methods read exactly one
 * struct. Write mirrors this by calling each nested Write between the field markers, and it skips
 * any payload that is unflagged or null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarTownLoginVisitAck : AckBase, TBase
  {
    private AvatarTownLoginVisitResult _Result;
    private AvatarBag _AvatarBag;
    private TownBag _TownBag;

    public AvatarTownLoginVisitResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public AvatarBag AvatarBag
    {
      get
      {
        return _AvatarBag;
      }
      set
      {
        __isset.AvatarBag = true;
        this._AvatarBag = value;
      }
    }

    public TownBag TownBag
    {
      get
      {
        return _TownBag;
      }
      set
      {
        __isset.TownBag = true;
        this._TownBag = value;
      }
    }

    /// <summary>
    /// Each flag turns true only through a property setter, including when Read assigns a decoded
    /// value, and nothing here ever clears it.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool AvatarBag;
      public bool TownBag;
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
              if (field.Type == TType.I32)
              {
                // The cast accepts any int, so an unrecognised result code is stored as-is rather
                // than rejected.
                Result = (AvatarTownLoginVisitResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // The new bag is assigned before it is filled, so if its Read throws, AvatarBag is
                // left holding a partly read object with its flag set.
                AvatarBag = new AvatarBag();
                AvatarBag.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                TownBag = new TownBag();
                TownBag.Read(ip);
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
        TStruct struc = new TStruct("AvatarTownLoginVisitAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (AvatarBag != null && __isset.AvatarBag)
        {
          field.Name = "AvatarBag";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          AvatarBag.Write(op);
          op.WriteFieldEnd();
        }
        if (TownBag != null && __isset.TownBag)
        {
          field.Name = "TownBag";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          TownBag.Write(op);
          op.WriteFieldEnd();
        }
        // The stop marker is always written, even when no field was flagged, so the output is a
        // valid empty struct.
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
