/*
 * Carries a sender identifier, a nickname, two 32-bit ticket values and a town identifier through
 * a Thrift protocol as fields 1 to 5. The two 64-bit and two 32-bit integers are written whenever
 * their Isset flag is on, while the nickname must also be non-null and non-empty. Read decodes a
 * field only when its wire type matches the expected one, and it routes the value through the
 * setter, so decoding also marks that field present. PosyReadAck reads and writes this struct
 * nested inside its own field 2.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class PosyDetail : TBase
  {
    private long _SenderId;
    private string _Nickname;
    private int _TicketRef;
    private int _TicketCount;
    private long _TownId;

    public long SenderId
    {
      get
      {
        return _SenderId;
      }
      set
      {
        __isset.SenderId = true;
        this._SenderId = value;
      }
    }

    public string Nickname
    {
      get
      {
        return _Nickname;
      }
      set
      {
        __isset.Nickname = true;
        this._Nickname = value;
      }
    }

    public int TicketRef
    {
      get
      {
        return _TicketRef;
      }
      set
      {
        __isset.TicketRef = true;
        this._TicketRef = value;
      }
    }

    public int TicketCount
    {
      get
      {
        return _TicketCount;
      }
      set
      {
        __isset.TicketCount = true;
        this._TicketCount = value;
      }
    }

    public long TownId
    {
      get
      {
        return _TownId;
      }
      set
      {
        __isset.TownId = true;
        this._TownId = value;
      }
    }


    /// <summary>
    /// Tracks which of the five properties were assigned. Every flag starts false, so a new
    /// instance writes an empty struct holding only the stop marker.
    /// </summary>
    private Isset __isset;
    [Serializable]
    private struct Isset {
      public bool SenderId;
      public bool Nickname;
      public bool TicketRef;
      public bool TicketCount;
      public bool TownId;
    }

    public void Read (TProtocol ip)
    {
      // The depth count is raised here and lowered in finally, so it stays balanced when this
      // struct is read nested inside PosyReadAck and an exception occurs.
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
              // SenderId and TownId require I64 on the wire; an I32 under ID 1 is skipped rather
              // than widened, leaving SenderId at 0 and unflagged on a new instance.
              if (field.Type == TType.I64) {
                SenderId = ip.ReadI64();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                Nickname = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                TicketRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                TicketCount = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I64) {
                TownId = ip.ReadI64();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Each field is closed before the next header is fetched; the loop ends only at the Stop
          // marker, never at a field count.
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
        TStruct struc = new TStruct("PosyDetail");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.SenderId) {
          field.Name = "SenderId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(SenderId);
          op.WriteFieldEnd();
        }
        // Unlike the integer fields, a flagged but null or empty Nickname is left out, so a
        // receiving instance keeps its own Nickname unset.
        if (!string.IsNullOrEmpty(Nickname) && __isset.Nickname) {
          field.Name = "Nickname";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(Nickname);
          op.WriteFieldEnd();
        }
        if (__isset.TicketRef) {
          field.Name = "TicketRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(TicketRef);
          op.WriteFieldEnd();
        }
        if (__isset.TicketCount) {
          field.Name = "TicketCount";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(TicketCount);
          op.WriteFieldEnd();
        }
        if (__isset.TownId) {
          field.Name = "TownId";
          field.Type = TType.I64;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI64(TownId);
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
