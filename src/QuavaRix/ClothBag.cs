/*
 * Describes one cloth bag as a Thrift struct: its bag type enum as field 1, an instance number as
 * field 2 and a list of ClothBagItem entries as field 3. The setters record in the private Isset
 * flags which values were given. Write sends only those values and drops the list when it is null
 * or empty. Read rebuilds the list element by element, with each ClothBagItem decoding its own
 * nested struct.
 */
using System.Collections.Generic;

namespace QuavaRix {
  public class ClothBag : Thrift.Protocol.TBase {

    #region Public Properties

    public Blueprint.ClothBagType ClothBagType {
      get {
        return _ClothBagType;
      }
      set {
        __isset.ClothBagType = true;
        this._ClothBagType = value;
      }
    }

    /// <summary>
    /// 背包实例 ID
    /// </summary>
    public int ClothBagRef {
      get {
        return _ClothBagRef;
      }
      set {
        __isset.ClothBagRef = true;
        this._ClothBagRef = value;
      }
    }

    /// <summary>
    /// 物品实例 ID 容器
    /// </summary>
    public List<ClothBagItem> ItemList {
      get {
        return _ItemList;
      }
      set {
        __isset.ItemList = true;
        this._ItemList = value;
      }
    }

    #endregion

    public void Read (Thrift.Protocol.TProtocol ip) {
      // Depth is incremented here and decremented in finally, so it returns to its earlier value
      // even when a nested item throws.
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
                // The cast keeps any integer, including one that no Blueprint.ClothBagType member
                // names.
                ClothBagType = (Blueprint.ClothBagType)ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ClothBagRef = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A fresh list replaces the old one, so items from an earlier read or a repeated
                  // field 3 are not merged.
                  ItemList = new List<ClothBagItem>();
                  Thrift.Protocol.TList _list154 = ip.ReadListBegin();
                  // The header's count drives the loop, and each ClothBagItem consumes its own
                  // struct from the stream before the next item is read.
                  for( int _i155 = 0; _i155 < _list154.Count; ++_i155)
                  {
                    ClothBagItem _elem156;
                    _elem156 = new ClothBagItem();
                    _elem156.Read(ip);
                    ItemList.Add(_elem156);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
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
      // The matching decrement sits in finally, so a failure while writing an item still leaves
      // the depth balanced.
      op.IncrementRecursionDepth();
      try {
        var struc = new Thrift.Protocol.TStruct("ClothBag");
        op.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        if (__isset.ClothBagType) {
          field.Name = "ClothBagType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)ClothBagType);
          op.WriteFieldEnd();
        }
        if (__isset.ClothBagRef) {
          field.Name = "ClothBagRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(ClothBagRef);
          op.WriteFieldEnd();
        }
        // A bag with an empty ItemList writes only fields 1 and 2. After reading, ItemList is null
        // on a new object, so callers cannot assume it is non-null.
        if (ItemList != null && __isset.ItemList && ItemList.Count != 0) {
          field.Name = "ItemList";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            // The header gives the element type as Struct and the current count; Read relies on
            // that count to stop after the last item.
            op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ItemList.Count));
            foreach (ClothBagItem _iter157 in ItemList)
            {
              _iter157.Write(op);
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

    /// <summary>
    /// 背包类型
    /// </summary>
    private Blueprint.ClothBagType _ClothBagType;

    /// <summary>
    /// 背包实例 ID
    /// </summary>
    private int _ClothBagRef;

    /// <summary>
    /// 物品实例 ID 容器
    /// </summary>
    private List<ClothBagItem> _ItemList;

    #endregion

    #region Ctor

    public ClothBag() {
    }

    #endregion

    /// <summary>
    /// All three flags start false; they turn true only through the setters, which Read also uses.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ClothBagType;
      public bool ClothBagRef;
      public bool ItemList;
    }

  }
}
