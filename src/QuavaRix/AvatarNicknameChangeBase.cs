/*
 * Wraps one optional nested AvatarNicknameChangeCount struct under field ID 1 and moves it through
 * a Thrift protocol. Read creates a fresh inner object and hands the stream to that object's Read,
 * which consumes the nested fields up to their stop marker. Write calls the inner Write between
 * its own field markers. The inner value is written only when it is non-null and was assigned
 * through the setter.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using Talkative;

namespace QuavaRix
{
  public class AvatarNicknameChangeBase : TBase , TAbstractBase {
    public AvatarNicknameChangeBase() {
    }
    private AvatarNicknameChangeCount _AvatarNicknameChangeCount;
    public AvatarNicknameChangeCount AvatarNicknameChangeCount {
      get {
        return _AvatarNicknameChangeCount;
      }
      set {
        __isset.AvatarNicknameChangeCount = true;
        this._AvatarNicknameChangeCount = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool AvatarNicknameChangeCount;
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
              if (field.Type == TType.Struct) {
                // A fresh instance replaces any earlier one, so stale inner values are not merged
                // with the newly read ones.
                AvatarNicknameChangeCount = new AvatarNicknameChangeCount();
                AvatarNicknameChangeCount.Read(ip);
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
        TStruct struc = new TStruct("AvatarNicknameChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The null test comes first: the setter accepts null and still sets the flag, and without
        // the test Write would call into a null reference.
        if (AvatarNicknameChangeCount != null && __isset.AvatarNicknameChangeCount) {
          field.Name = "AvatarNicknameChangeCount";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          AvatarNicknameChangeCount.Write(op);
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
