/*
 * Moves a sender ID (field 1, I64) and a message string (field 2) across a Thrift protocol. Each
 * property setter records presence. Write emits only recorded fields, in ID order, and then the
 * stop marker. Read loops until the stop marker and fills properties through their setters, so
 * decoded values are flagged for re-sending.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class OneToOneChatMessage : TBase
  {
    private long _SenderId;
    private string _SendMessage;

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

    public string SendMessage
    {
      get
      {
        return _SendMessage;
      }
      set
      {
        __isset.SendMessage = true;
        this._SendMessage = value;
      }
    }

    /// <summary>
    /// One flag per property, set by the setters. Fields are omitted from output until their
    /// property is assigned.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool SenderId;
      public bool SendMessage;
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
          // Field order on the wire does not matter, because each field is dispatched by its ID. A
          // field whose type does not match the expected one is skipped and leaves the property
          // untouched.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I64)
              {
                SenderId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String)
              {
                SendMessage = ip.ReadString();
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
        TStruct struc = new TStruct("OneToOneChatMessage");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A SenderId of 0 is still written once it has been assigned. Only an unassigned ID is
        // omitted.
        if (__isset.SenderId)
        {
          field.Name = "SenderId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(SenderId);
          op.WriteFieldEnd();
        }
        // The string goes out only when it is both assigned and non-null. Assigning null sets the
        // flag but still omits field 2.
        if (SendMessage != null && __isset.SendMessage)
        {
          field.Name = "SendMessage";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(SendMessage);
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
