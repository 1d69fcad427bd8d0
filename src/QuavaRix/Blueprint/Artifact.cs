/*
 * Defines a record that converts to and from the Thrift wire format, field by field, with 21
 * numbered fields. Each property setter also raises a matching flag in the private `__isset`
 * struct. `Write` reads those flags to decide which fields to emit. `Read` assigns through the
 * same setters, so every field it decodes is flagged and written again on a later `Write`. Unknown
 * field IDs, and known IDs arriving with an unexpected wire type, are skipped rather than
 * rejected. The float `ViewPort` travels as the raw bit pattern of a 32-bit integer, not as a
 * Thrift double.
 */
namespace QuavaRix.Blueprint
{
  using System.Text;
  using System.Collections.Generic;
  using System;

  using Thrift.Protocol;
  public class Artifact : TBase {
    /// <summary>
    /// Backing field for field ID 1. Like every backing field here, it keeps its C# default (0,
    /// false or null) until assigned.
    /// </summary>
    private int _ID;
    public int ID {
      get {
        return this._ID;
      }
      set {
        // Every setter in this class raises its flag before storing the value. Assigning a default
        // such as 0 or false still makes `Write` emit the field; only properties never assigned,
        // by caller code or by `Read`, are left off the wire.
        this.__isset.ID = true;
        this._ID = value;
      }
    }

    private string _Exterior;
    public string Exterior {
      get {
        return this._Exterior;
      }
      set {
        this.__isset.Exterior = true;
        this._Exterior = value;
      }
    }

    private ArtifactType _Type;
    public ArtifactType Type {
      get {
        return this._Type;
      }
      set {
        this.__isset.Type = true;
        this._Type = value;
      }
    }

    private Vector3f _Area;
    public Vector3f Area {
      get {
        return this._Area;
      }
      set {
        // Assigning null here still raises the flag, but `Write` also tests for null. A null
        // `Area` is therefore omitted, not written as an empty struct.
        this.__isset.Area = true;
        this._Area = value;
      }
    }

    private Vector2f _PivotOffset;
    public Vector2f PivotOffset {
      get {
        return this._PivotOffset;
      }
      set {
        this.__isset.PivotOffset = true;
        this._PivotOffset = value;
      }
    }

    private short _LevLimit;
    public short LevLimit {
      get {
        return this._LevLimit;
      }
      set {
        this.__isset.LevLimit = true;
        this._LevLimit = value;
      }
    }

    private bool _Shop;
    public bool Shop {
      get {
        return this._Shop;
      }
      set {
        this.__isset.Shop = true;
        this._Shop = value;
      }
    }

    private int _PriceCoin;
    public int PriceCoin {
      get {
        return this._PriceCoin;
      }
      set {
        this.__isset.PriceCoin = true;
        this._PriceCoin = value;
      }
    }

    private int _PriceCrystal;
    public int PriceCrystal {
      get {
        return this._PriceCrystal;
      }
      set {
        this.__isset.PriceCrystal = true;
        this._PriceCrystal = value;
      }
    }

    private bool _Roulette;
    public bool Roulette {
      get {
        return this._Roulette;
      }
      set {
        this.__isset.Roulette = true;
        this._Roulette = value;
      }
    }

    private int _FieldPoint;
    public int FieldPoint {
      get {
        return this._FieldPoint;
      }
      set {
        this.__isset.FieldPoint = true;
        this._FieldPoint = value;
      }
    }

    private bool _AsyncLoad;
    public bool AsyncLoad {
      get {
        return this._AsyncLoad;
      }
      set {
        this.__isset.AsyncLoad = true;
        this._AsyncLoad = value;
      }
    }

    private int _BundleNumber;
    public int BundleNumber {
      get {
        return this._BundleNumber;
      }
      set {
        this.__isset.BundleNumber = true;
        this._BundleNumber = value;
      }
    }

    private short _SortingOrder;
    public short SortingOrder {
      get {
        return this._SortingOrder;
      }
      set {
        this.__isset.SortingOrder = true;
        this._SortingOrder = value;
      }
    }

    private int _PriceHeart;
    public int PriceHeart {
      get {
        return this._PriceHeart;
      }
      set {
        this.__isset.PriceHeart = true;
        this._PriceHeart = value;
      }
    }

    /// <summary>
    /// Stored as a C# float, but serialized as field 16 with wire type I32 by reinterpreting its
    /// four bytes. See `Read` and `Write`.
    /// </summary>
    private float _ViewPort;
    public float ViewPort {
      get {
        return this._ViewPort;
      }
      set {
        this.__isset.ViewPort = true;
        this._ViewPort = value;
      }
    }

    private bool _Tag;
    public bool Tag {
      get {
        return this._Tag;
      }
      set {
        this.__isset.Tag = true;
        this._Tag = value;
      }
    }

    private List<MaterialItem> _PriceTicket;
    public List<MaterialItem> PriceTicket {
      get {
        return this._PriceTicket;
      }
      // The list reference is stored as given, not copied, so later changes the caller makes to
      // that list show up in the next `Write`.
      set {
        this.__isset.PriceTicket = true;
        this._PriceTicket = value;
      }
    }

    private ArtifactAssemblyType _AssemblyType;
    public ArtifactAssemblyType AssemblyType {
      get {
        return this._AssemblyType;
      }
      set {
        this.__isset.AssemblyType = true;
        this._AssemblyType = value;
      }
    }

    private bool _Collect;
    public bool Collect {
      get {
        return this._Collect;
      }
      set {
        this.__isset.Collect = true;
        this._Collect = value;
      }
    }

    private int _DecoOrder;
    public int DecoOrder {
      get {
        return this._DecoOrder;
      }
      set {
        this.__isset.DecoOrder = true;
        this._DecoOrder = value;
      }
    }

    /// <summary>
    /// Per-field "has been assigned" flags. Being a struct of bools, it starts with every flag
    /// false when the object is constructed.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ID;
      public bool Exterior;
      public bool Type;
      public bool Area;
      public bool PivotOffset;
      public bool LevLimit;
      public bool Shop;
      public bool PriceCoin;
      public bool PriceCrystal;
      public bool Roulette;
      public bool FieldPoint;
      public bool AsyncLoad;
      public bool BundleNumber;
      public bool SortingOrder;
      public bool PriceHeart;
      public bool ViewPort;
      public bool Tag;
      public bool PriceTicket;
      public bool AssemblyType;
      public bool Collect;
      public bool DecoOrder;
    }

    /// <summary>
    /// Decodes one struct from `ip`, assigning through the property setters so each decoded field
    /// is flagged. Fields absent from the input keep whatever value and flag this instance already
    /// had. Reading into a reused object therefore mixes old and new data.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // Increment and decrement are paired through `try`/`finally`, so the protocol's nesting
      // counter is restored even if a read throws partway through.
      ip.IncrementRecursionDepth();
      try {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // A Stop field marks the end of the struct, written by the peer's `WriteFieldStop`; it
          // is the only way out of the loop.
          if (field.Type == TType.Stop) { 
            break;
          }
          // Fields are matched by numeric ID, not name, and may arrive in any order. If an ID's
          // wire type does not match the expected one, the value is skipped and the property and
          // its flag are left untouched.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                ID = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                Exterior = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                // The cast does not check that the integer is a defined `ArtifactType` member, so
                // out-of-range numbers are stored as they are.
                Type = (ArtifactType)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct) {
                // A fresh `Vector3f` is assigned first and then filled through the getter,
                // replacing any previous `Area` object rather than updating it.
                Area = new Vector3f();
                Area.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Struct) {
                PivotOffset = new Vector2f();
                PivotOffset.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I16) {
                LevLimit = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.Bool) {
                Shop = ip.ReadBool();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.I32) {
                PriceCoin = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.I32) {
                PriceCrystal = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.Bool) {
                Roulette = ip.ReadBool();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.I32) {
                FieldPoint = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == TType.Bool) {
                AsyncLoad = ip.ReadBool();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == TType.I32) {
                BundleNumber = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 14:
              if (field.Type == TType.I16) {
                SortingOrder = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 15:
              if (field.Type == TType.I32) {
                PriceHeart = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 16:
              if (field.Type == TType.I32) {
                {
                  // Reverses the encoding in `Write`. The integer's bytes are reinterpreted as an
                  // IEEE 754 single. For example, 1065353216 (0x3F800000) becomes 1.0f.
                  // `BitConverter` uses the machine's byte order both here and in `Write`.
                  byte[] tmp18 = BitConverter.GetBytes( ip.ReadI32());
                  ViewPort = BitConverter.ToSingle( tmp18, 0);
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 17:
              if (field.Type == TType.Bool) {
                Tag = ip.ReadBool();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 18:
              if (field.Type == TType.List) {
                {
                  // A new list is always created, discarding any previous one. Its length comes
                  // from the list header, and each element is decoded as a `MaterialItem` in wire
                  // order.
                  PriceTicket = new List<MaterialItem>();
                  TList _list19 = ip.ReadListBegin();
                  for( int _i20 = 0; _i20 < _list19.Count; ++_i20)
                  {
                    MaterialItem _elem21 = new MaterialItem();
                    _elem21.Read( ip);
                    PriceTicket.Add(_elem21);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 19:
              if (field.Type == TType.I32) {
                AssemblyType = (ArtifactAssemblyType)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 20:
              if (field.Type == TType.Bool) {
                Collect = ip.ReadBool();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 21:
              if (field.Type == TType.I32) {
                DecoOrder = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Skipping unknown IDs lets input that carries fields this class does not define be
              // read without failing.
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Each field is closed before the next header is read, keeping the protocol's state in
          // step.
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Encodes this object as a struct named "Artifact". Fields go in ascending ID order, and only
    /// those whose flag is set and that pass any extra null or empty check are included.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        TStruct struc = new TStruct("Artifact");
        op.WriteStructBegin(struc);
        // One `TField` instance is reused for every field, with name, type and ID overwritten
        // before each `WriteFieldBegin`.
        TField field = new TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        // A set but null or empty `Exterior` is not written, so a reader of this output leaves
        // `Exterior` unassigned (null) and unflagged.
        if (__isset.Exterior && !string.IsNullOrEmpty(Exterior)) {
          field.Name = "Exterior";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(Exterior);
          op.WriteFieldEnd();
        }
        if (__isset.Type) {
          field.Name = "Type";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Type);
          op.WriteFieldEnd();
        }
        // Struct fields need both a non-null value and a raised flag. The null check keeps
        // `Area.Write` from being called on null.
        if (Area != null && __isset.Area) {
          field.Name = "Area";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          Area.Write(op);
          op.WriteFieldEnd();
        }
        if (PivotOffset != null && __isset.PivotOffset) {
          field.Name = "PivotOffset";
          field.Type = TType.Struct;
          field.ID = 5;
          op.WriteFieldBegin(field);
          PivotOffset.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.LevLimit) {
          field.Name = "LevLimit";
          field.Type = TType.I16;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI16(LevLimit);
          op.WriteFieldEnd();
        }
        if (__isset.Shop) {
          field.Name = "Shop";
          field.Type = TType.Bool;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteBool(Shop);
          op.WriteFieldEnd();
        }
        if (__isset.PriceCoin) {
          field.Name = "PriceCoin";
          field.Type = TType.I32;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteI32(PriceCoin);
          op.WriteFieldEnd();
        }
        if (__isset.PriceCrystal) {
          field.Name = "PriceCrystal";
          field.Type = TType.I32;
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteI32(PriceCrystal);
          op.WriteFieldEnd();
        }
        if (__isset.Roulette) {
          field.Name = "Roulette";
          field.Type = TType.Bool;
          field.ID = 10;
          op.WriteFieldBegin(field);
          op.WriteBool(Roulette);
          op.WriteFieldEnd();
        }
        if (__isset.FieldPoint) {
          field.Name = "FieldPoint";
          field.Type = TType.I32;
          field.ID = 11;
          op.WriteFieldBegin(field);
          op.WriteI32(FieldPoint);
          op.WriteFieldEnd();
        }
        if (__isset.AsyncLoad) {
          field.Name = "AsyncLoad";
          field.Type = TType.Bool;
          field.ID = 12;
          op.WriteFieldBegin(field);
          op.WriteBool(AsyncLoad);
          op.WriteFieldEnd();
        }
        if (__isset.BundleNumber) {
          field.Name = "BundleNumber";
          field.Type = TType.I32;
          field.ID = 13;
          op.WriteFieldBegin(field);
          op.WriteI32(BundleNumber);
          op.WriteFieldEnd();
        }
        if (__isset.SortingOrder) {
          field.Name = "SortingOrder";
          field.Type = TType.I16;
          field.ID = 14;
          op.WriteFieldBegin(field);
          op.WriteI16(SortingOrder);
          op.WriteFieldEnd();
        }
        if (__isset.PriceHeart) {
          field.Name = "PriceHeart";
          field.Type = TType.I32;
          field.ID = 15;
          op.WriteFieldBegin(field);
          op.WriteI32(PriceHeart);
          op.WriteFieldEnd();
        }
        if (__isset.ViewPort) {
          field.Name = "ViewPort";
          // The wire type is declared I32 to match the bit-pattern encoding below; `Read` expects
          // I32 for field 16 and skips any other type.
          field.Type = TType.I32;
          field.ID = 16;
          op.WriteFieldBegin(field);
          {
            // Reinterprets the float's four bytes as an int instead of converting its value. For
            // example, 1.0f is written as 1065353216, and 0.5f as 1056964608 (0x3F000000).
            byte[] tmp18 = BitConverter.GetBytes(ViewPort);
            op.WriteI32( BitConverter.ToInt32(tmp18, 0));
          }
          op.WriteFieldEnd();
        }
        if (__isset.Tag) {
          field.Name = "Tag";
          field.Type = TType.Bool;
          field.ID = 17;
          op.WriteFieldBegin(field);
          op.WriteBool(Tag);
          op.WriteFieldEnd();
        }
        if (PriceTicket != null && __isset.PriceTicket) {
          // An empty list is omitted entirely. For example, if `PriceTicket` is set to an empty
          // list, a reader of this output leaves `PriceTicket` null, not empty.
          if (PriceTicket.Count != 0) {
            field.Name = "PriceTicket";
            field.Type = TType.List;
            field.ID = 18;
            op.WriteFieldBegin(field);
            {
              // The list header declares Struct elements and the current count, which `Read` uses
              // as its loop bound.
              op.WriteListBegin(new TList(TType.Struct, PriceTicket.Count));
              foreach (MaterialItem _iter22 in PriceTicket)
              {
                _iter22.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        if (__isset.AssemblyType) {
          field.Name = "AssemblyType";
          field.Type = TType.I32;
          field.ID = 19;
          op.WriteFieldBegin(field);
          op.WriteI32((int)AssemblyType);
          op.WriteFieldEnd();
        }
        if (__isset.Collect) {
          field.Name = "Collect";
          field.Type = TType.Bool;
          field.ID = 20;
          op.WriteFieldBegin(field);
          op.WriteBool(Collect);
          op.WriteFieldEnd();
        }
        if (__isset.DecoOrder) {
          field.Name = "DecoOrder";
          field.Type = TType.I32;
          field.ID = 21;
          op.WriteFieldBegin(field);
          op.WriteI32(DecoOrder);
          op.WriteFieldEnd();
        }
        // The Stop marker terminates the field sequence; without it, `Read` on the other side
        // would keep reading past this struct.
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        // Runs even if a nested `Write` throws, keeping the protocol's nesting counter balanced.
        op.DecrementRecursionDepth();
      }
    }
  }
}
