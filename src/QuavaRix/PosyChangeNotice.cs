/*
 * Holds two nickname strings and two 32-bit ticket values and moves them through a Thrift protocol
 * under field IDs 1 to 4. Setters record assignment in Isset, and Read assigns through those
 * setters, so every decoded field is marked; Write consults the flags to decide what to emit. The
 * integer fields are written whenever flagged, even when zero. The string fields are also dropped
 * when null or empty, so a ReceiverNickname assigned null is flagged yet produces no field 2, and
 * the receiving side sees it as never set.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class PosyChangeNotice : TBase
  {
    private string _SenderNickname;
    private string _ReceiverNickname;
    private int _TicketRef;
    private int _TicketCount;

    public string SenderNickname
    {
      get
      {
        return _SenderNickname;
      }
      set
      {
        __isset.SenderNickname = true;
        this._SenderNickname = value;
      }
    }

    public string ReceiverNickname
    {
      get
      {
        return _ReceiverNickname;
      }
      set
      {
        __isset.ReceiverNickname = true;
        this._ReceiverNickname = value;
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


    private Isset __isset;
    [Serializable]
    private struct Isset {
      public bool SenderNickname;
      public bool ReceiverNickname;
      public bool TicketRef;
      public bool TicketCount;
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
          switch (field.ID)
          {
            case 1:
              // When the ID matches but the wire type differs, for example ID 1 arriving as I32,
              // the field is skipped and SenderNickname stays unassigned.
              if (field.Type == TType.String) {
                SenderNickname = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                ReceiverNickname = ip.ReadString();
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
        TStruct struc = new TStruct("PosyChangeNotice");
        op.WriteStructBegin(struc);
        // A single TField instance is reused for every field; its name, type and ID are
        // overwritten before each WriteFieldBegin.
        TField field = new TField();
        // The string test comes before the flag test, and both must pass, so null or empty values
        // are never written even after an explicit assignment.
        if (!string.IsNullOrEmpty(SenderNickname) && __isset.SenderNickname) {
          field.Name = "SenderNickname";
          field.Type = TType.String;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteString(SenderNickname);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(ReceiverNickname) && __isset.ReceiverNickname) {
          field.Name = "ReceiverNickname";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(ReceiverNickname);
          op.WriteFieldEnd();
        }
        // No value check applies here, so TicketRef is sent whenever assigned, including 0 or a
        // negative number.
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
        // The stop marker ends the field sequence, and the reader's loop exits only when it sees
        // one, so it must follow the last field.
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
