/*
 * Moves three fields to and from a Thrift TProtocol: a ProduceAt time, an I16 LivestockNo and an
 * I32 RanchNo. Setters raise per-field flags in __isset, and Write sends only flagged fields, in
 * ascending ID order 1 to 3. ProduceAt travels as its raw tick count in an I64, so Read and Write
 * must keep that same encoding.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LivestockChangeState : TBase
  {
    private DateTime _ProduceAt;
    private short _LivestockNo;
    private int _RanchNo;

    public DateTime ProduceAt
    {
      get
      {
        return _ProduceAt;
      }
      set
      {
        __isset.ProduceAt = true;
        this._ProduceAt = value;
      }
    }

    public short LivestockNo
    {
      get
      {
        return _LivestockNo;
      }
      set
      {
        __isset.LivestockNo = true;
        this._LivestockNo = value;
      }
    }

    public int RanchNo
    {
      get
      {
        return _RanchNo;
      }
      set
      {
        __isset.RanchNo = true;
        this._RanchNo = value;
      }
    }

    /// <summary>
    /// Records which members were assigned. A flag is never cleared, so once a member is set it
    /// goes out on every later Write.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ProduceAt;
      public bool LivestockNo;
      public bool RanchNo;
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
              if (field.Type == TType.I64)
              {
                // The tick count becomes a DateTime with Kind Unspecified, so a Local or Utc kind
                // on the sending side is not restored. A count below zero or above
                // DateTime.MaxValue.Ticks makes the constructor throw ArgumentOutOfRangeException.
                // For example, 0 ticks reads back as DateTime.MinValue.
                ProduceAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16)
              {
                LivestockNo = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                RanchNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped whole, so extra fields from a peer do not break the read.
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
        TStruct struc = new TStruct("LivestockChangeState");
        op.WriteStructBegin(struc);
        // One TField instance is reused. Each block overwrites Name, Type and ID before writing
        // its header.
        TField field = new TField();
        if (__isset.ProduceAt)
        {
          field.Name = "ProduceAt";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // Only Ticks is sent, so the DateTime Kind is lost at this step.
          op.WriteI64(ProduceAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.LivestockNo)
        {
          field.Name = "LivestockNo";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(LivestockNo);
          op.WriteFieldEnd();
        }
        if (__isset.RanchNo)
        {
          field.Name = "RanchNo";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(RanchNo);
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
