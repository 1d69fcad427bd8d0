/*
 * Carries one string, the new greeting, as field 1 of a Thrift struct. Read assigns it through the
 * setter when a String-typed field 1 arrives. Write sends it only when the flag is set and the
 * value is non-null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarGreetingChangeReq : ReqBase, TBase
  {
    private string _NewGreeting;

    public string NewGreeting
    {
      get
      {
        return _NewGreeting;
      }
      set
      {
        __isset.NewGreeting = true;
        this._NewGreeting = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewGreeting;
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
              if (field.Type == TType.String)
              {
                // The string is stored as received, with no length or content test. A repeated
                // field 1 overwrites the earlier value.
                NewGreeting = ip.ReadString();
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
        TStruct struc = new TStruct("AvatarGreetingChangeReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both tests matter, because calling the setter with null still raises the flag. With this
        // check, such a greeting is left out of the output instead of being handed to WriteString.
        if (NewGreeting != null && __isset.NewGreeting)
        {
          field.Name = "NewGreeting";
          field.Type = TType.String;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteString(NewGreeting);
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
