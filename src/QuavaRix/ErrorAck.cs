/*
 * Holds an error reply with a numeric code, a message and a request type string, and reads and
 * writes it as a Thrift struct; the class derives from AckBase. Each setter marks its field in
 * __isset, Read assigns through the setters, and Write emits only marked fields, leaving out the
 * two strings when they are null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class ErrorAck : AckBase, TBase
  {
    /// <summary>
    /// Code defaults to 0 but is sent only once it has been assigned. From outside the class, an
    /// unsent code cannot be told apart from one explicitly set to 0 by looking at Code alone.
    /// </summary>
    private int _Code;
    private string _Message;
    private string _RequestType;

    public int Code
    {
      get
      {
        return _Code;
      }
      set
      {
        __isset.Code = true;
        this._Code = value;
      }
    }

    public string Message
    {
      get
      {
        return _Message;
      }
      set
      {
        __isset.Message = true;
        this._Message = value;
      }
    }

    public string RequestType
    {
      get
      {
        return _RequestType;
      }
      set
      {
        __isset.RequestType = true;
        this._RequestType = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Code;
      public bool Message;
      public bool RequestType;
    }

    /// <summary>
    /// Loops over incoming fields until Stop. Code must arrive as I32 and both strings as String;
    /// otherwise the value is skipped and the property keeps its previous content.
    /// </summary>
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
                Code = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String)
              {
                Message = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.String)
              {
                RequestType = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Skipping by wire type keeps the stream aligned past fields this struct does not
            // know.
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
        TStruct struc = new TStruct("ErrorAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Code)
        {
          field.Name = "Code";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(Code);
          op.WriteFieldEnd();
        }
        // An empty string is still written, since only null is left out. A null Message assigned
        // through the setter is marked but omitted.
        if (Message != null && __isset.Message)
        {
          field.Name = "Message";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(Message);
          op.WriteFieldEnd();
        }
        if (RequestType != null && __isset.RequestType)
        {
          field.Name = "RequestType";
          field.Type = TType.String;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteString(RequestType);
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
