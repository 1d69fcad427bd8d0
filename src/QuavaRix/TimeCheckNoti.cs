/*
 * Serializes a notification holding a type-name string and two DateTime values over Thrift. Each
 * property setter marks its field in __isset. Write emits fields 1, 2 and 3 only for marked
 * fields, and Read routes incoming fields by ID through the same setters. The DateTime values
 * travel as 64-bit tick counts: Write sends each value's Ticks, and Read rebuilds the value with
 * the DateTime(long) constructor.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class TimeCheckNoti : NotiBase, Thrift.Protocol.TBase
  {
    private string _TypeName;
    private DateTime _ReqReceivedAt;
    private DateTime _AckSendAt;

    // isset
    struct Isset {
      public bool TypeName;
      public bool ReqReceivedAt;
      public bool AckSendAt;
    }
    private Isset __isset;

    public string TypeName {
      get {
        return _TypeName;
      }
      set {
        __isset.TypeName = true;
        this._TypeName = value;
      }
    }

    public DateTime ReqReceivedAt {
      get {
        return _ReqReceivedAt;
      }
      set {
        __isset.ReqReceivedAt = true;
        this._ReqReceivedAt = value;
      }
    }

    public DateTime AckSendAt {
      get {
        return _AckSendAt;
      }
      set {
        __isset.AckSendAt = true;
        this._AckSendAt = value;
      }
    }


    public void Read (TProtocol ip)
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
          // A known ID arriving with a different wire type is skipped instead of read, leaving
          // that property and its flag as they were. A repeated ID overwrites the earlier value.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.String) {
                TypeName = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64) {
                // The tick constructor yields a DateTime whose Kind is Unspecified, whatever Kind
                // was written. It throws ArgumentOutOfRangeException for a count below 0 or above
                // DateTime.MaxValue.Ticks; a count of 0 becomes DateTime.MinValue.
                ReqReceivedAt = new DateTime(ip.ReadI64());
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64) {
                AckSendAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("TimeCheckNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A TypeName assigned null or "" is marked but not written. After a round trip into a
        // fresh object, the reader sees it as absent and TypeName stays null.
        if (__isset.TypeName && !string.IsNullOrEmpty(TypeName)) {
          field.Name = "TypeName";
          field.Type = TType.String;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteString(TypeName);
          op.WriteFieldEnd();
        }
        if (__isset.ReqReceivedAt) {
          field.Name = "ReqReceivedAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(ReqReceivedAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.AckSendAt) {
          field.Name = "AckSendAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI64(AckSendAt.Ticks);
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
