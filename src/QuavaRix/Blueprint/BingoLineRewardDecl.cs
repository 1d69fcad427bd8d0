/*
 * Holds one reward declaration, a RewardType enum plus an int CountOrID, and encodes it as a
 * Thrift struct. RewardType is field ID 1 and CountOrID is field ID 2, both as I32. BingoLine
 * reads and writes one of these for each reward slot. Setters raise flags in Isset, and Write
 * emits only flagged fields.
 */
using System;
using Thrift.Protocol;
namespace QuavaRix.Blueprint {
  public class BingoLineRewardDecl : TBase {
    private BingoLineRewardType _RewardType;
    public BingoLineRewardType RewardType {
      get {
        return _RewardType;
      }
      set {
        // Any assigned enum value counts as set, including the enum's zero value.
        __isset.RewardType = true;
        this._RewardType = value;
      }
    }

    private int _CountOrID;
    public int CountOrID {
      get {
        return _CountOrID;
      }
      set {
        __isset.CountOrID = true;
        this._CountOrID = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool RewardType;
      public bool CountOrID;
    }

    public BingoLineRewardDecl() {
    }

    public void Read(TProtocol ip) {
      ip.IncrementRecursionDepth();
      try {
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
              if (field.Type == TType.I32) {
                // The C# cast does not check that the number is a defined BingoLineRewardType
                // member, so an unknown value is stored as is and written back unchanged.
                RewardType = (BingoLineRewardType)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                CountOrID = ip.ReadI32();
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
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        TStruct struc = new TStruct("BingoLineRewardDecl");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.RewardType) {
          field.Name = "RewardType";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The enum is sent as its underlying int, matching the I32 cast in Read.
          op.WriteI32((int)RewardType);
          op.WriteFieldEnd();
        }
        if (__isset.CountOrID) {
          field.Name = "CountOrID";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(CountOrID);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

  }

}
