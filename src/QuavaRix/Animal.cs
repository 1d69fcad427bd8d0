/*
 * Holds one animal record with two int identifiers, AnimalNo and AnimalRef, and a CreatedAt time,
 * serialized as Thrift fields 1, 2 and 3. Each setter flags its field in __isset. Read fills
 * fields through those setters, and Write emits only the flagged ones in id order. CreatedAt is
 * stored on the wire as a DateTime tick count, so its Kind is not preserved.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 動物
  /// </summary>
  public class Animal : TBase
  {
    private int _AnimalNo;
    /// <summary>
    /// 動物番号
    /// </summary>
    public int AnimalNo
    {
      get
      {
        return _AnimalNo;
      }
      set
      {
        // Flagging here means an explicit 0 is still written, while a never-assigned AnimalNo is
        // left out.
        __isset.AnimalNo = true;
        this._AnimalNo = value;
      }
    }

    private int _AnimalRef;
    /// <summary>
    /// 動物マスタ
    /// </summary>
    public int AnimalRef
    {
      get
      {
        return _AnimalRef;
      }
      set
      {
        __isset.AnimalRef = true;
        this._AnimalRef = value;
      }
    }

    private DateTime _CreatedAt;
    /// <summary>
    /// 取得日
    /// </summary>
    public DateTime CreatedAt
    {
      get
      {
        return _CreatedAt;
      }
      set
      {
        __isset.CreatedAt = true;
        this._CreatedAt = value;
      }
    }

    /// <summary>
    /// Starts with all flags false, so a new Animal that is written without any assignment produces
    /// only the stop marker.
    /// </summary>
    private struct Isset
    {
      public bool AnimalNo;
      public bool AnimalRef;
      public bool CreatedAt;
    }

    private Isset __isset;

    public Animal()
    {
    }

    public void Read(TProtocol ip)
    {
      // Nesting depth is tracked on the protocol, and finally lowers it again on every path out of
      // Read.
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
              if (field.Type == TType.I32) {
                AnimalNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                // An AnimalRef sent with a different wire type is skipped, leaving the property at
                // 0 and unflagged.
                AnimalRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64) {
                // DateTime(long) throws ArgumentOutOfRangeException if the ticks fall outside
                // DateTime's range. The result always has Kind Unspecified.
                CreatedAt = new DateTime(ip.ReadI64());
              } else { 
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
        TStruct struc = new TStruct("Animal");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.AnimalNo) {
          field.Name = "AnimalNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(AnimalNo);
          op.WriteFieldEnd();
        }
        if (__isset.AnimalRef) {
          field.Name = "AnimalRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(AnimalRef);
          op.WriteFieldEnd();
        }
        // An unset CreatedAt stays DateTime.MinValue (0 ticks) and is not written at all.
        if (__isset.CreatedAt) {
          field.Name = "CreatedAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // Only the tick count is sent, so the same ticks come back whatever the original Kind
          // was.
          op.WriteI64(CreatedAt.Ticks);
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
