/*
 * Describes an avatar's look as seven 32-bit values, HairRef, FaceRef, BodyRef, HeadAccRef,
 * BodyAccRef, HairColorRef and SkinColorRef, with field IDs 1 through 7 in that order. Every
 * setter records its field in a presence flag. Write emits only flagged fields, always in
 * ascending ID order no matter what order they were set in. Read accepts fields in any order,
 * keeps each one only when its wire type is I32, and skips unknown IDs, so a partly filled outfit
 * survives a round trip with the same fields present.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using Talkative;

namespace QuavaRix
{
  public class AvatarOutfit : TBase , TAbstractBase {
    public AvatarOutfit() {
    }
    private int _HairRef;
    public int HairRef {
      get {
        return _HairRef;
      }
      set {
        __isset.HairRef = true;
        this._HairRef = value;
      }
    }

    private int _FaceRef;
    public int FaceRef {
      get {
        return _FaceRef;
      }
      set {
        __isset.FaceRef = true;
        this._FaceRef = value;
      }
    }

    private int _BodyRef;
    public int BodyRef {
      get {
        return _BodyRef;
      }
      set {
        __isset.BodyRef = true;
        this._BodyRef = value;
      }
    }

    private int _HeadAccRef;
    public int HeadAccRef {
      get {
        return _HeadAccRef;
      }
      set {
        __isset.HeadAccRef = true;
        this._HeadAccRef = value;
      }
    }

    private int _BodyAccRef;
    public int BodyAccRef {
      get {
        return _BodyAccRef;
      }
      set {
        __isset.BodyAccRef = true;
        this._BodyAccRef = value;
      }
    }

    private int _HairColorRef;
    public int HairColorRef {
      get {
        return _HairColorRef;
      }
      set {
        __isset.HairColorRef = true;
        this._HairColorRef = value;
      }
    }

    private int _SkinColorRef;
    public int SkinColorRef {
      get {
        return _SkinColorRef;
      }
      set {
        __isset.SkinColorRef = true;
        this._SkinColorRef = value;
      }
    }


    /// <summary>
    /// There is one flag per property, false by default, so a new AvatarOutfit writes no fields. An
    /// explicitly assigned 0 can be told apart from a value never given.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool HairRef;
      public bool FaceRef;
      public bool BodyRef;
      public bool HeadAccRef;
      public bool BodyAccRef;
      public bool HairColorRef;
      public bool SkinColorRef;
    }

    public void Read (TProtocol ip)
    {
      // The depth counter wraps the whole read and is restored in the finally block, so a failed
      // read does not leave the protocol's depth raised.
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
          // IDs map to properties one to one; if an ID repeats in the stream, the later value
          // overwrites the earlier one.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                HairRef = ip.ReadI32();
              } else { 
                // A known ID with a non-I32 type is skipped whole rather than converted, and its
                // property keeps its previous value and flag.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                FaceRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                BodyRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                HeadAccRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32) {
                BodyAccRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32) {
                HairColorRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32) {
                SkinColorRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // IDs outside 1 to 7 are skipped, so data with extra fields still decodes without
            // shifting the stream position.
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
        TStruct struc = new TStruct("AvatarOutfit");
        op.WriteStructBegin(struc);
        // One TField is reused for every field. Name, Type and ID are all overwritten before each
        // WriteFieldBegin, so nothing carries over between fields.
        TField field = new TField();
        // For example, after setting only HairRef = 5 and SkinColorRef = 0, Write emits ID 1 with
        // 5, then ID 7 with 0, then the stop marker.
        if (__isset.HairRef) {
          field.Name = "HairRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(HairRef);
          op.WriteFieldEnd();
        }
        if (__isset.FaceRef) {
          field.Name = "FaceRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(FaceRef);
          op.WriteFieldEnd();
        }
        if (__isset.BodyRef) {
          field.Name = "BodyRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(BodyRef);
          op.WriteFieldEnd();
        }
        if (__isset.HeadAccRef) {
          field.Name = "HeadAccRef";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(HeadAccRef);
          op.WriteFieldEnd();
        }
        if (__isset.BodyAccRef) {
          field.Name = "BodyAccRef";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(BodyAccRef);
          op.WriteFieldEnd();
        }
        if (__isset.HairColorRef) {
          field.Name = "HairColorRef";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(HairColorRef);
          op.WriteFieldEnd();
        }
        if (__isset.SkinColorRef) {
          field.Name = "SkinColorRef";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(SkinColorRef);
          op.WriteFieldEnd();
        }
        // The stop marker ends the struct for a reader, and Read's loop breaks on it.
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
