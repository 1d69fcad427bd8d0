/*
 * Holds the reply to a cloth bag capacity expansion: a ClothBagResult code as field 1, a list of
 * bag changes as field 2 and a list of money changes as field 3. Each setter flags its value in
 * the Isset struct. Write sends the result when it is flagged, and each list only when it is
 * flagged, non-null and non-empty, encoding the elements as nested structs. Read reverses this and
 * replaces each list with a new one, whose elements are decoded in stream order by their own Read
 * methods.
 */
using System.Collections.Generic;

namespace QuavaRix {
  public class ClothBagCapacityExpandAck : AckBase, Thrift.Protocol.TBase {

    #region Public Properties

    public ClothBagResult Result {
      get {
        return _Result;
      }
      set {
        // Any assignment flags the result as given, including the enum's default value.
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<ClothBagChangeBase> ClothBagChangeList {
      get {
        return _ClothBagChangeList;
      }
      set {
        __isset.ClothBagChangeList = true;
        this._ClothBagChangeList = value;
      }
    }

    public List<AvatarMoneyChangeBase> MoneyChangeList {
      get {
        return _MoneyChangeList;
      }
      set {
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }

    #endregion

    public void Read (Thrift.Protocol.TProtocol ip) {
      // Raised before decoding and lowered in finally, so the depth stays correct across the
      // nested reads of both lists.
      ip.IncrementRecursionDepth();
      try {
        Thrift.Protocol.TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The integer is cast to ClothBagResult unchecked, so an unnamed code is kept as a
                // raw number.
                Result = (ClothBagResult)ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // The bag change list is replaced on each field 2; an earlier list on the same
                  // object is discarded, not extended.
                  ClothBagChangeList = new List<ClothBagChangeBase>();
                  Thrift.Protocol.TList _list128 = ip.ReadListBegin();
                  // One ClothBagChangeBase is read per count in the list header, each as a
                  // complete nested struct.
                  for( int _i129 = 0; _i129 < _list128.Count; ++_i129)
                  {
                    ClothBagChangeBase _elem130;
                    _elem130 = new ClothBagChangeBase();
                    _elem130.Read(ip);
                    ClothBagChangeList.Add(_elem130);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // The money change list is handled the same way as the bag changes but is kept
                  // separate, so the two lists never mix even when both are present.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  Thrift.Protocol.TList _list131 = ip.ReadListBegin();
                  for( int _i132 = 0; _i132 < _list131.Count; ++_i132)
                  {
                    AvatarMoneyChangeBase _elem133;
                    _elem133 = new AvatarMoneyChangeBase();
                    _elem133.Read(ip);
                    MoneyChangeList.Add(_elem133);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Fields with any other ID are skipped by their wire type, so the loop can continue
              // to the next field header.
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        var struc = new Thrift.Protocol.TStruct("ClothBagCapacityExpandAck");
        op.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Example: with three bag changes and an empty money list, Write sends field 1, then field
        // 2 with a header count of 3, and omits field 3. The reader leaves MoneyChangeList null.
        if (ClothBagChangeList != null && __isset.ClothBagChangeList && ClothBagChangeList.Count != 0) {
          field.Name = "ClothBagChangeList";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ClothBagChangeList.Count));
            foreach (ClothBagChangeBase _iter134 in ClothBagChangeList)
            {
              _iter134.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Null, an unset flag and zero entries each suppress field 3.
        if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
          field.Name = "MoneyChangeList";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            // Elements go out in list order, and Read appends them back in that same order.
            op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter135 in MoneyChangeList)
            {
              _iter135.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

    #region Fields

    private ClothBagResult _Result;
    private List<ClothBagChangeBase> _ClothBagChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;

    #endregion

    #region Ctor

    public ClothBagCapacityExpandAck() {
    }

    #endregion

    /// <summary>
    /// Each flag is false by default and set only by its property's setter; Read never resets a
    /// flag for a field that the stream lacks.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool ClothBagChangeList;
      public bool MoneyChangeList;
    }

  }
}
