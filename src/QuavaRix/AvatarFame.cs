/*
 * Holds an int FameRef and a long FamePoint and moves them to and from a Thrift protocol stream.
 * Each setter raises a flag in the private Isset struct, and Write sends only flagged fields. A
 * value left at its default 0 without a setter call is therefore missing from the output, not sent
 * as zero. Read assigns through the setters, so every field it decodes is flagged and will be
 * written back out.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarFame : TBase
  {
    private int _FameRef;
    private long _FamePoint;

    public int FameRef
    {
      get
      {
        return _FameRef;
      }
      set
      {
        __isset.FameRef = true;
        this._FameRef = value;
      }
    }

    public long FamePoint
    {
      get
      {
        return _FamePoint;
      }
      set
      {
        __isset.FamePoint = true;
        this._FamePoint = value;
      }
    }

    /// <summary>
    /// All flags start false and nothing here clears them. Reusing an instance for a second Read
    /// therefore keeps any field from the first message that the second one lacks.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool FameRef;
      public bool FamePoint;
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
                FameRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // Field 2 is kept only when it arrives typed I64. If a sender writes it as I32, the
              // value is skipped and FamePoint stays unset.
              if (field.Type == TType.I64)
              {
                FamePoint = ip.ReadI64();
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
        TStruct struc = new TStruct("AvatarFame");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.FameRef)
        {
          field.Name = "FameRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FameRef);
          op.WriteFieldEnd();
        }
        if (__isset.FamePoint)
        {
          field.Name = "FamePoint";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(FamePoint);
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
