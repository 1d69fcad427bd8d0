/*
 * Wraps one OneToOneChatMessage for Thrift transport. When field 1 arrives as a struct, Read
 * builds a new message and delegates to its Read. Write delegates to the message's Write, but only
 * when the message was assigned and is non-null. Setting the property to null raises the flag but
 * still leaves the field out of the output.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class OneToOneChatChangeMessage : TBase
  {
    private OneToOneChatMessage _NewOneToOneChatMessage;

    public OneToOneChatMessage NewOneToOneChatMessage
    {
      get
      {
        return _NewOneToOneChatMessage;
      }
      set
      {
        __isset.NewOneToOneChatMessage = true;
        this._NewOneToOneChatMessage = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewOneToOneChatMessage;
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
              if (field.Type == TType.Struct)
              {
                // Assigned before reading, so the flag is raised even if the nested Read throws
                // partway, leaving a partly filled message in place.
                NewOneToOneChatMessage = new OneToOneChatMessage();
                NewOneToOneChatMessage.Read(ip);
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
      // The depth counter is shared with the nested Write call, so each level of wrapping adds
      // one.
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("OneToOneChatChangeMessage");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (NewOneToOneChatMessage != null && __isset.NewOneToOneChatMessage)
        {
          field.Name = "NewOneToOneChatMessage";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewOneToOneChatMessage.Write(op);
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
