/*
 * Reply to the start of a play, holding a result code and two integers, FishRef and FishSize, as
 * Thrift fields 1 to 3. Setters flag each field in __isset. Read decodes a field only when its
 * wire type is I32 and skips it otherwise. Write emits only the flagged fields, in ID order.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingPlayBeginAck : AckBase, TBase
  {
    private PondFishingContestResult _Result;
    private int _FishRef;
    private int _FishSize;

    public PondFishingContestResult Result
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

    public int FishSize
    {
      get
      {
        return _FishSize;
      }
      set
      {
        __isset.FishSize = true;
        this._FishSize = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool FishRef;
      public bool FishSize;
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
                // The value is cast without validation, so an out-of-range number from the stream
                // is stored as-is in the enum.
                Result = (PondFishingContestResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // A field 2 arriving with any type other than I32 is skipped and leaves FishRef
                // unset, so Write on this object would omit it too.
                FishRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                FishSize = ip.ReadI32();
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
        TStruct struc = new TStruct("PondFishingPlayBeginAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The single TField is reused. Each block sets Name, Type and ID before WriteFieldBegin,
        // so nothing carries over between fields.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (__isset.FishRef)
        {
          field.Name = "FishRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(FishRef);
          op.WriteFieldEnd();
        }
        // FishSize has no null case: once flagged it is written even when 0, and an unflagged
        // FishSize is never sent.
        if (__isset.FishSize)
        {
          field.Name = "FishSize";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(FishSize);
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
