/*
 * Encodes a change to one box: its 16-bit number, two enum states sent as 32-bit integers, and a
 * 64-bit helper id, under field IDs 1 to 4. Each setter raises a matching flag in the private
 * Isset struct. Read assigns through those setters, and Write emits only flagged fields, so any
 * subset can travel and an unassigned field is absent rather than zero. Fields are accepted in any
 * order on read but written in ID order.
 */
using System;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class RaftChangeBoxState : Thrift.Protocol.TBase
  {
    private short _BoxNo;
    private RaftBoxState _BoxState;
    private RaftBoxHelpState _HelpState;
    private long _HelperId;
    private Isset __isset;
    public short BoxNo
    {
      get
      {
        return _BoxNo;
      }
      set
      {
        __isset.BoxNo = true;
        this._BoxNo = value;
      }
    }

    public RaftBoxState BoxState
    {
      get
      {
        return _BoxState;
      }
      set
      {
        __isset.BoxState = true;
        this._BoxState = value;
      }
    }

    public RaftBoxHelpState HelpState
    {
      get
      {
        return _HelpState;
      }
      set
      {
        __isset.HelpState = true;
        this._HelpState = value;
      }
    }

    public long HelperId
    {
      get
      {
        return _HelperId;
      }
      set
      {
        __isset.HelperId = true;
        this._HelperId = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Each case checks the wire type before reading; on a mismatch the value is skipped
              // and the property stays unset.
              if (field.Type == TType.I16) {
                BoxNo = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                // The cast does no range check, so an integer that matches none of RaftBoxState's
                // declared members is kept as a plain numeric enum value.
                BoxState = (RaftBoxState)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                // As with BoxState, an undeclared integer passes through the cast unchanged.
                HelpState = (RaftBoxHelpState)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I64) {
                HelperId = ip.ReadI64();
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

    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RaftChangeBoxState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Value-type fields have no null state, so only the flag decides whether they are written.
        // A BoxNo explicitly set to 0 is sent; one never assigned is not.
        if (__isset.BoxNo) {
          field.Name = "BoxNo";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(BoxNo);
          op.WriteFieldEnd();
        }
        if (__isset.BoxState) {
          field.Name = "BoxState";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // The enum goes out as its underlying integer, which is the form the matching Read case
          // casts back.
          op.WriteI32((int)BoxState);
          op.WriteFieldEnd();
        }
        if (__isset.HelpState) {
          field.Name = "HelpState";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)HelpState);
          op.WriteFieldEnd();
        }
        if (__isset.HelperId) {
          field.Name = "HelperId";
          field.Type = TType.I64;
          field.ID = 4;
          op.WriteFieldBegin(field);
          // HelperId is written as the full 64-bit value, matching the I64 check in Read.
          op.WriteI64(HelperId);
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
      public bool BoxNo;
      public bool BoxState;
      public bool HelpState;
      public bool HelperId;
    }
  }
}
