/*
 * Carries a boat reference number and a reward time and moves them to and from a Thrift protocol
 * stream. Each property setter marks its field as present in a private flag struct. Write emits
 * only the marked fields, in ascending field ID order. Read assigns through the same setters, so
 * any field that arrives on the wire ends up marked as well.
 */
using Thrift;
using Thrift.Collections;
using System;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class BoatChangeRewardAt : TBase
  {
    private int _BoatRef;
    private DateTime _RewardAt;
    /// <summary>
    /// Both flags start false. Only the property setters raise them and nothing lowers them, so a
    /// field never assigned is left out of Write, and a field once assigned is always written.
    /// </summary>
    private Isset __isset;

    public int BoatRef {
      get {
        return _BoatRef;
      }
      set {
        __isset.BoatRef = true;
        this._BoatRef = value;
      }
    }

    /// <summary>
    /// 次回収穫時間
    /// </summary>
    public DateTime RewardAt {
      get {
        return _RewardAt;
      }
      set {
        __isset.RewardAt = true;
        this._RewardAt = value;
      }
    }

    public BoatChangeRewardAt() {
    }

    public void Read (TProtocol ip)
    {
      // Paired with the decrement in the finally block, so the protocol's nesting counter stays
      // balanced even if reading throws.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // Fields with an unknown ID, or with a known ID but an unexpected wire type, are
          // skipped. Fields absent from the stream keep their earlier value and flag.
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                BoatRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64) {
                // The 64-bit value is treated as DateTime ticks, mirroring Write, so the result
                // has DateTimeKind Unspecified whatever kind was written. A tick count outside the
                // DateTime range makes the constructor throw.
                RewardAt = new System.DateTime(ip.ReadI64());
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("BoatChangeRewardAt");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.BoatRef) {
          field.Name = "BoatRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(BoatRef);
          op.WriteFieldEnd();
        }
        if (__isset.RewardAt) {
          field.Name = "RewardAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(RewardAt.Ticks);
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

    private struct Isset {
      public bool BoatRef;
      public bool RewardAt;
    }
  }
}
