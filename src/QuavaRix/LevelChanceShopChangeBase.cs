/*
 * Wraps the two kinds of chance shop change, an add and a collect, as optional nested struct
 * fields 1 and 2, and converts them to and from a Thrift protocol. The code does not prevent both
 * from being set: Write emits each one that is flagged and non-null. Read creates a nested object
 * only for a field that arrives with type Struct. It hands the protocol to that object's Read,
 * which consumes the nested fields up to its own stop marker.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;


namespace QuavaRix
{
  /// <summary>
  /// 机会商店变更基类
  /// 
  /// <seealso cref="LevelChanceShopChangeAdd"/>
  /// <seealso cref="LevelChanceShopChangeCollect"/>
  /// </summary>
  public class LevelChanceShopChangeBase : TBase
  {
    private LevelChanceShopChangeAdd _LevelChanceShopChangeAdd;
    /// <summary>
    /// 机会商店变更添加
    /// </summary>
    public LevelChanceShopChangeAdd LevelChanceShopChangeAdd
    {
      get {
        return _LevelChanceShopChangeAdd;
      }
      set {
        // Assigning null sets the flag as well, but Write also checks for null, so nothing is
        // written for it.
        __isset.LevelChanceShopChangeAdd = true;
        this._LevelChanceShopChangeAdd = value;
      }
    }

    private LevelChanceShopChangeCollect _LevelChanceShopChangeCollect;
    /// <summary>
    /// 机会商店变更收回
    /// </summary>
    public LevelChanceShopChangeCollect LevelChanceShopChangeCollect
    {
      get {
        return _LevelChanceShopChangeCollect;
      }
      set {
        __isset.LevelChanceShopChangeCollect = true;
        this._LevelChanceShopChangeCollect = value;
      }
    }


    /// <summary>
    /// The flags start false. A property can be non-null only after its setter has run, which also
    /// sets the flag.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool LevelChanceShopChangeAdd;
      public bool LevelChanceShopChangeCollect;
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
                // The object is assigned before its fields are read. If the nested Read throws,
                // the property keeps a partly filled object.
                LevelChanceShopChangeAdd = new LevelChanceShopChangeAdd();
                LevelChanceShopChangeAdd.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                LevelChanceShopChangeCollect = new LevelChanceShopChangeCollect();
                LevelChanceShopChangeCollect.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped whole, nested structs included, so a sender with further
            // change kinds does not break decoding.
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
        TStruct struc = new TStruct("LevelChanceShopChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both fields are written in one struct if both were assigned, and a reader then fills
        // both properties.
        if (LevelChanceShopChangeAdd != null && __isset.LevelChanceShopChangeAdd) {
          field.Name = "LevelChanceShopChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The nested Write emits its own struct begin, its fields and its stop marker between
          // this field's begin and end.
          LevelChanceShopChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (LevelChanceShopChangeCollect != null && __isset.LevelChanceShopChangeCollect) {
          field.Name = "LevelChanceShopChangeCollect";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          LevelChanceShopChangeCollect.Write(op);
          op.WriteFieldEnd();
        }
        // If neither change was assigned, the struct is empty, and a reader ends up with both
        // properties null.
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
