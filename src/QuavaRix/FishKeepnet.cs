/*
 * Record of three values, FishRef (I32, ID 1), FishGrade (I16, ID 2) and FishSize (I32, ID 3),
 * serialized through a Thrift protocol. Property setters flag fields in Isset, Write sends only
 * flagged ones, and Read fills fields through the same setters.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FishKeepnet : TBase
  {
    private int _FishRef;
    /// <summary>
    /// Here grade is ID 2 and size is ID 3, the reverse of FishKeepnetChangeAdd and FishFilletReq.
    /// Bytes written by one of those classes do not read back fully as this one: size arrives as ID
    /// 2 with type I32 and is skipped, grade arrives as ID 3 with type I16 and is skipped, and only
    /// FishRef survives.
    /// </summary>
    private short _FishGrade;
    private int _FishSize;

    public int FishRef
    {
      get
      {
        return _FishRef;
      }
      set
      {
        // Assigning any value, 0 included, marks the field set for Write.
        __isset.FishRef = true;
        this._FishRef = value;
      }
    }

    public short FishGrade
    {
      get
      {
        return _FishGrade;
      }
      set
      {
        __isset.FishGrade = true;
        this._FishGrade = value;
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
      public bool FishRef;
      public bool FishGrade;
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
          // Fields are matched by ID in whatever order they arrive; the loop ends only at the stop
          // marker.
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
                FishRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16)
              {
                FishGrade = ip.ReadI16();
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
              // Unknown IDs are skipped and not kept, so they are missing from any later Write.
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
        TStruct struc = new TStruct("FishKeepnet");
        op.WriteStructBegin(struc);
        // A single TField is reused across the three blocks, each setting Name, Type and ID first.
        TField field = new TField();
        if (__isset.FishRef)
        {
          field.Name = "FishRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FishRef);
          op.WriteFieldEnd();
        }
        if (__isset.FishGrade)
        {
          field.Name = "FishGrade";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(FishGrade);
          op.WriteFieldEnd();
        }
        if (__isset.FishSize)
        {
          field.Name = "FishSize";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(FishSize);
          op.WriteFieldEnd();
        }
        // The stop marker is written even when no field is flagged.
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
