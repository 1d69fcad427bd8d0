/*
 * Holds one 16-bit nickname change count under field ID 1 and moves it to and from a Thrift
 * protocol. The setter flags the value as present. Write sends it only when flagged, and Read sets
 * it through the setter when the field arrives as I16.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using Talkative;

namespace QuavaRix
{
  public class AvatarNicknameChangeCount : TBase , TAbstractBase {
    public AvatarNicknameChangeCount() {
    }
    private short _NewNicknameChangeCount;
    public short NewNicknameChangeCount {
      get {
        return _NewNicknameChangeCount;
      }
      set {
        __isset.NewNicknameChangeCount = true;
        this._NewNicknameChangeCount = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool NewNicknameChangeCount;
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
              // Only an I16 field is taken. The same ID sent as I32 or any other type is skipped,
              // leaving the count unset rather than narrowing a wider number.
              if (field.Type == TType.I16) {
                NewNicknameChangeCount = ip.ReadI16();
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
        TStruct struc = new TStruct("AvatarNicknameChangeCount");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A count explicitly set to 0 is written, while an instance whose count was never set
        // writes only the stop marker.
        if (__isset.NewNicknameChangeCount) {
          field.Name = "NewNicknameChangeCount";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(NewNicknameChangeCount);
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
