/*
 * Carries a requested new nickname as a string under field ID 1 and encodes or decodes it with a
 * Thrift protocol. Read stores the string through the setter when the field's type is String and
 * skips anything else.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using Talkative;

namespace QuavaRix
{
  public class AvatarNicknameChangeReq : ReqBase , TBase , TAbstractBase {
    public AvatarNicknameChangeReq() {
    }
    private string _NewNickname;
    public string NewNickname {
      get {
        return _NewNickname;
      }
      set {
        __isset.NewNickname = true;
        this._NewNickname = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool NewNickname;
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
              if (field.Type == TType.String) {
                // ReadString decodes the bytes as text using the protocol's own string handling;
                // no length or content check is made here.
                NewNickname = ip.ReadString();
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
        TStruct struc = new TStruct("AvatarNicknameChangeReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Null and empty strings are both left off the wire even if the property was set, so a
        // reader sees the field as absent. For example, assigning an empty string produces only
        // the stop marker.
        if (!string.IsNullOrEmpty(NewNickname) && __isset.NewNickname) {
          field.Name = "NewNickname";
          field.Type = TType.String;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteString(NewNickname);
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
