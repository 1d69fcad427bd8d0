/*
 * Carries a heart balance update, the new amount and the change, as 32-bit integers, and encodes
 * or decodes it with a Thrift protocol. Each setter marks its field present. Write sends only
 * present fields under IDs 1 and 2, and Read assigns through the setters, so a round trip keeps
 * which fields were given. A value set to zero is still sent, while a value never set is not.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using Talkative;

namespace QuavaRix
{
  public class AvatarMoneyChangeHeart : TBase , TAbstractBase {
    public AvatarMoneyChangeHeart() {
    }
    private int _NewHeart;
    public int NewHeart {
      get {
        return _NewHeart;
      }
      set {
        __isset.NewHeart = true;
        this._NewHeart = value;
      }
    }

    private int _DeltaHeart;
    public int DeltaHeart {
      get {
        return _DeltaHeart;
      }
      set {
        __isset.DeltaHeart = true;
        this._DeltaHeart = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool NewHeart;
      public bool DeltaHeart;
    }

    /// <summary>
    /// Read does not reset the instance first, so decoding into an object that already holds values
    /// keeps any field the new data omits.
    /// </summary>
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
              // ID 1 is accepted only as I32; any other wire type is skipped below, leaving
              // NewHeart and its flag as they were.
              if (field.Type == TType.I32) {
                NewHeart = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                DeltaHeart = ip.ReadI32();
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
        TStruct struc = new TStruct("AvatarMoneyChangeHeart");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.NewHeart) {
          field.Name = "NewHeart";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(NewHeart);
          op.WriteFieldEnd();
        }
        if (__isset.DeltaHeart) {
          field.Name = "DeltaHeart";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(DeltaHeart);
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
