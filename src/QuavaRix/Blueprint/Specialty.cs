/*
 * Holds one record of about thirty typed values and moves it to and from an Apache Thrift protocol
 * stream. Each property setter stores its value and also raises a matching flag in the private
 * Isset struct. Read fills properties from the stream through those setters, so every field it
 * decodes becomes flagged. Write emits only flagged fields, in ascending field-ID order, and then
 * a stop marker. Nested values (GrSize, Vector2f, MaterialItem and lists of RewardItem) are read
 * and written through their own Read and Write on the same protocol, and the float travels as the
 * 32-bit integer holding its bits.
 */
namespace QuavaRix.Blueprint
{

  /// <summary>
  /// Instances start with every presence flag false, so a freshly constructed object writes nothing
  /// but the stop marker. Setters and Read can raise flags, but nothing in this class lowers them
  /// again.
  /// </summary>
  public class Specialty : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {

    public Specialty()
    {
    }

    private int _ID;
    /// <summary>
    /// Like every property below, the getter returns the backing field and the setter also marks
    /// the field present. Assigning 0 still sets the flag, so Write then emits field 1 with value 0
    /// rather than omitting it.
    /// </summary>
    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        __isset.ID = true;
        this._ID = value;
      }
    }

    private string _Exterior;
    /// <summary>
    /// Write leaves this field out when the string is null or empty, even if it was set, so after a
    /// round trip an assigned empty string comes back as null with its flag false.
    /// </summary>
    public string Exterior
    {
      get
      {
        return _Exterior;
      }
      set
      {
        __isset.Exterior = true;
        this._Exterior = value;
      }
    }

    private GrSize _Area;
    /// <summary>
    /// Struct-valued properties such as this one are written only when they are both non-null and
    /// flagged. Assigning null raises the flag, but the field is then left out of the output.
    /// </summary>
    public GrSize Area
    {
      get
      {
        return _Area;
      }
      set
      {
        __isset.Area = true;
        this._Area = value;
      }
    }

    private Vector2f _PivotOffset;
    public Vector2f PivotOffset
    {
      get
      {
        return _PivotOffset;
      }
      set
      {
        __isset.PivotOffset = true;
        this._PivotOffset = value;
      }
    }

    private short _LevLimit;
    public short LevLimit
    {
      get
      {
        return _LevLimit;
      }
      set
      {
        __isset.LevLimit = true;
        this._LevLimit = value;
      }
    }

    private bool _Shop;
    public bool Shop
    {
      get
      {
        return _Shop;
      }
      set
      {
        __isset.Shop = true;
        this._Shop = value;
      }
    }

    private int _PriceCoin;
    public int PriceCoin
    {
      get
      {
        return _PriceCoin;
      }
      set
      {
        __isset.PriceCoin = true;
        this._PriceCoin = value;
      }
    }

    private int _PriceCrystal;
    public int PriceCrystal
    {
      get
      {
        return _PriceCrystal;
      }
      set
      {
        __isset.PriceCrystal = true;
        this._PriceCrystal = value;
      }
    }

    private bool _Roulette;
    public bool Roulette
    {
      get
      {
        return _Roulette;
      }
      set
      {
        __isset.Roulette = true;
        this._Roulette = value;
      }
    }

    private int _FieldPoint;
    public int FieldPoint
    {
      get
      {
        return _FieldPoint;
      }
      set
      {
        __isset.FieldPoint = true;
        this._FieldPoint = value;
      }
    }

    private int _ProcessTime;
    public int ProcessTime
    {
      get
      {
        return _ProcessTime;
      }
      set
      {
        __isset.ProcessTime = true;
        this._ProcessTime = value;
      }
    }

    private MaterialItem _Stuff;
    public MaterialItem Stuff
    {
      get
      {
        return _Stuff;
      }
      set
      {
        __isset.Stuff = true;
        this._Stuff = value;
      }
    }

    private System.Collections.Generic.List<RewardItem> _OwnerReward;
    /// <summary>
    /// Lists are written only when they are non-null, flagged and non-empty. An empty list is
    /// therefore read back as null with the flag unset, not as an empty list.
    /// </summary>
    public System.Collections.Generic.List<RewardItem> OwnerReward
    {
      get
      {
        return _OwnerReward;
      }
      set
      {
        __isset.OwnerReward = true;
        this._OwnerReward = value;
      }
    }

    private System.Collections.Generic.List<RewardItem> _HanderReward;
    public System.Collections.Generic.List<RewardItem> HanderReward
    {
      get
      {
        return _HanderReward;
      }
      set
      {
        __isset.HanderReward = true;
        this._HanderReward = value;
      }
    }

    private bool _AsyncLoad;
    public bool AsyncLoad
    {
      get
      {
        return _AsyncLoad;
      }
      set
      {
        __isset.AsyncLoad = true;
        this._AsyncLoad = value;
      }
    }

    private int _BundleNumber;
    public int BundleNumber
    {
      get
      {
        return _BundleNumber;
      }
      set
      {
        __isset.BundleNumber = true;
        this._BundleNumber = value;
      }
    }

    private short _SortingOrder;
    public short SortingOrder
    {
      get
      {
        return _SortingOrder;
      }
      set
      {
        __isset.SortingOrder = true;
        this._SortingOrder = value;
      }
    }

    private int _PriceHeart;
    public int PriceHeart
    {
      get
      {
        return _PriceHeart;
      }
      set
      {
        __isset.PriceHeart = true;
        this._PriceHeart = value;
      }
    }

    private float _ViewPort;
    /// <summary>
    /// On the wire this travels as an I32 whose bits are the float's IEEE 754 bits, not as a Thrift
    /// double. For example, 1.0f is sent as 1065353216 and Read turns it back into 1.0f.
    /// </summary>
    public float ViewPort
    {
      get
      {
        return _ViewPort;
      }
      set
      {
        __isset.ViewPort = true;
        this._ViewPort = value;
      }
    }

    private bool _Tag;
    public bool Tag
    {
      get
      {
        return _Tag;
      }
      set
      {
        __isset.Tag = true;
        this._Tag = value;
      }
    }

    private int _HelperFame;
    public int HelperFame
    {
      get
      {
        return _HelperFame;
      }
      set
      {
        __isset.HelperFame = true;
        this._HelperFame = value;
      }
    }

    private int _GroupID;
    public int GroupID
    {
      get
      {
        return _GroupID;
      }
      set
      {
        __isset.GroupID = true;
        this._GroupID = value;
      }
    }

    private short _Grade;
    public short Grade
    {
      get
      {
        return _Grade;
      }
      set
      {
        __isset.Grade = true;
        this._Grade = value;
      }
    }

    private MaterialItem _Material1;
    public MaterialItem Material1
    {
      get
      {
        return _Material1;
      }
      set
      {
        __isset.Material1 = true;
        this._Material1 = value;
      }
    }

    private MaterialItem _Material2;
    public MaterialItem Material2
    {
      get
      {
        return _Material2;
      }
      set
      {
        __isset.Material2 = true;
        this._Material2 = value;
      }
    }

    private MaterialItem _Material3;
    public MaterialItem Material3
    {
      get
      {
        return _Material3;
      }
      set
      {
        __isset.Material3 = true;
        this._Material3 = value;
      }
    }

    private int _HanderRewardCrystal;
    public int HanderRewardCrystal
    {
      get
      {
        return _HanderRewardCrystal;
      }
      set
      {
        __isset.HanderRewardCrystal = true;
        this._HanderRewardCrystal = value;
      }
    }

    private SpecialtyAssemblyType _AssemblyType;
    /// <summary>
    /// Stored as its underlying int. Read casts whatever integer arrives, so a value with no named
    /// member in the enum is kept as it is and written back unchanged.
    /// </summary>
    public SpecialtyAssemblyType AssemblyType
    {
      get
      {
        return _AssemblyType;
      }
      set
      {
        __isset.AssemblyType = true;
        this._AssemblyType = value;
      }
    }

    private int _HanderHeart;
    public int HanderHeart
    {
      get
      {
        return _HanderHeart;
      }
      set
      {
        __isset.HanderHeart = true;
        this._HanderHeart = value;
      }
    }


    /// <summary>
    /// Presence flags, held inline in each object, so flags are never shared between instances.
    /// </summary>
    private Isset __isset;
    /// <summary>
    /// The member names mirror the properties one to one, and Write checks the flag of the same
    /// name before emitting each field.
    /// </summary>
    private struct Isset
    {
      public bool ID;
      public bool Exterior;
      public bool Area;
      public bool PivotOffset;
      public bool LevLimit;
      public bool Shop;
      public bool PriceCoin;
      public bool PriceCrystal;
      public bool Roulette;
      public bool FieldPoint;
      public bool ProcessTime;
      public bool Stuff;
      public bool OwnerReward;
      public bool HanderReward;
      public bool AsyncLoad;
      public bool BundleNumber;
      public bool SortingOrder;
      public bool PriceHeart;
      public bool ViewPort;
      public bool Tag;
      public bool HelperFame;
      public bool GroupID;
      public bool Grade;
      public bool Material1;
      public bool Material2;
      public bool Material3;
      public bool HanderRewardCrystal;
      public bool AssemblyType;
      public bool HanderHeart;
    }

    /// <summary>
    /// Decodes one struct from iprot into this object, field by field, until the stop marker. It
    /// does not clear existing values or flags first, so fields absent from the input keep whatever
    /// this object already held, and reusing an instance merges data rather than replacing it. If a
    /// field ID appears twice, the later value wins.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The depth counter is raised before any nested Read and restored in the finally block, so
      // it stays balanced even when decoding throws midway. Each nested struct read raises it
      // again for its own level.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          // Each iteration consumes one field header. Its ID picks the case below, and its wire
          // type must match the expected type, or else the value is skipped.
          field = iprot.ReadFieldBegin();
          // Stop marks the end of this struct; it is the marker that Write emits last.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // Assigning through the property rather than the backing field is what sets the
                // presence flag, so even a decoded 0 is written back later.
                ID = iprot.ReadI32();
              } else { 
                // A wrong wire type for a known ID is skipped as a whole value, which keeps the
                // stream aligned for the next field header instead of failing.
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Exterior = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A fresh object is created before reading, so an earlier Area held by this object
                // is replaced, not mutated. Any reference to the old instance held elsewhere keeps
                // the old values.
                Area = new GrSize();
                Area.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                PivotOffset = new Vector2f();
                PivotOffset.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I16) {
                LevLimit = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.Bool) {
                Shop = iprot.ReadBool();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                PriceCoin = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.I32) {
                PriceCrystal = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.Bool) {
                Roulette = iprot.ReadBool();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32) {
                FieldPoint = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ProcessTime = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Stuff = new MaterialItem();
                Stuff.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 13:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A new list replaces any previous one. The list header's Count then says how
                  // many RewardItem structs follow, and each element is decoded in sequence by its
                  // own Read.
                  OwnerReward = new System.Collections.Generic.List<RewardItem>();
                  Thrift.Protocol.TList _list194 = iprot.ReadListBegin();
                  for( int _i195 = 0; _i195 < _list194.Count; ++_i195)
                  {
                    RewardItem _elem196 = new RewardItem();
                    _elem196.Read(iprot);
                    OwnerReward.Add(_elem196);
                  }
                  // Closes the list before the ReadFieldEnd that runs after the switch.
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 14:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  HanderReward = new System.Collections.Generic.List<RewardItem>();
                  Thrift.Protocol.TList _list197 = iprot.ReadListBegin();
                  for( int _i198 = 0; _i198 < _list197.Count; ++_i198)
                  {
                    RewardItem _elem199 = new RewardItem();
                    _elem199.Read(iprot);
                    HanderReward.Add(_elem199);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 15:
              if (field.Type == Thrift.Protocol.TType.Bool) {
                AsyncLoad = iprot.ReadBool();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 16:
              if (field.Type == Thrift.Protocol.TType.I32) {
                BundleNumber = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 17:
              if (field.Type == Thrift.Protocol.TType.I16) {
                SortingOrder = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 18:
              if (field.Type == Thrift.Protocol.TType.I32) {
                PriceHeart = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 19:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The received integer's four bytes are reinterpreted as a float. GetBytes and
                // ToSingle use the same machine byte order, so the bit pattern is kept exactly;
                // for example, 1065353216 becomes 1.0f.
                byte[] convert258 = System.BitConverter.GetBytes(iprot.ReadI32());
                ViewPort = System.BitConverter.ToSingle(convert258, 0);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 20:
              if (field.Type == Thrift.Protocol.TType.Bool) {
                Tag = iprot.ReadBool();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 21:
              if (field.Type == Thrift.Protocol.TType.I32) {
                HelperFame = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 22:
              if (field.Type == Thrift.Protocol.TType.I32) {
                GroupID = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 23:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Grade = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 24:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Material1 = new MaterialItem();
                Material1.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 25:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Material2 = new MaterialItem();
                Material2.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 26:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Material3 = new MaterialItem();
                Material3.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 27:
              if (field.Type == Thrift.Protocol.TType.I32) {
                HanderRewardCrystal = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 28:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The cast does no range check. For example, an incoming 99 is stored as
                // (SpecialtyAssemblyType)99 whether or not such a member exists.
                AssemblyType = (SpecialtyAssemblyType)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 29:
              if (field.Type == Thrift.Protocol.TType.I32) {
                HanderHeart = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // IDs outside 1 to 29 are skipped without error, so input carrying extra fields still
            // decodes. Those extra values are dropped, not kept, and Write never emits them.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Called after every field, skipped ones included, to balance ReadFieldBegin.
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Encodes the flagged fields in ascending ID order from 1 to 29, then a stop marker. Fields
    /// whose flag is false are omitted entirely. Some flagged fields are omitted too: a null or
    /// empty Exterior, null struct values, and null or empty lists. A Read into an existing object
    /// then sees those fields as absent and leaves its own values for them untouched.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Specialty");
        oprot.WriteStructBegin(struc);
        // One TField instance is reused for every field. Each block sets Name, Type and ID before
        // WriteFieldBegin, so any added or edited block must assign all three, or values from the
        // previous field leak into its header.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Integer, short and bool fields are gated only by their flag.
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ID);
          oprot.WriteFieldEnd();
        }
        // Checked with IsNullOrEmpty, so a flagged null never reaches WriteString.
        if (__isset.Exterior && !string.IsNullOrEmpty(Exterior)) {
          field.Name = "Exterior";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Exterior);
          oprot.WriteFieldEnd();
        }
        // The null test comes first, so Area.Write is never called on null; a flagged null simply
        // drops field 3.
        if (Area != null && __isset.Area) {
          field.Name = "Area";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          Area.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (PivotOffset != null && __isset.PivotOffset) {
          field.Name = "PivotOffset";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          PivotOffset.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (__isset.LevLimit) {
          field.Name = "LevLimit";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(LevLimit);
          oprot.WriteFieldEnd();
        }
        if (__isset.Shop) {
          field.Name = "Shop";
          field.Type = Thrift.Protocol.TType.Bool;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(Shop);
          oprot.WriteFieldEnd();
        }
        if (__isset.PriceCoin) {
          field.Name = "PriceCoin";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(PriceCoin);
          oprot.WriteFieldEnd();
        }
        if (__isset.PriceCrystal) {
          field.Name = "PriceCrystal";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(PriceCrystal);
          oprot.WriteFieldEnd();
        }
        if (__isset.Roulette) {
          field.Name = "Roulette";
          field.Type = Thrift.Protocol.TType.Bool;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(Roulette);
          oprot.WriteFieldEnd();
        }
        if (__isset.FieldPoint) {
          field.Name = "FieldPoint";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(FieldPoint);
          oprot.WriteFieldEnd();
        }
        if (__isset.ProcessTime) {
          field.Name = "ProcessTime";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ProcessTime);
          oprot.WriteFieldEnd();
        }
        if (Stuff != null && __isset.Stuff) {
          field.Name = "Stuff";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 12;
          oprot.WriteFieldBegin(field);
          Stuff.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (OwnerReward != null && __isset.OwnerReward) {
          // This Count test sits inside the outer check, so an empty list emits nothing at all,
          // not even a field header.
          if (OwnerReward.Count > 0) {
          field.Name = "OwnerReward";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 13;
          oprot.WriteFieldBegin(field);
          {
            // The list header declares element type Struct and the exact count, which is how many
            // times Read's loop iterates.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, OwnerReward.Count));
            // Each element writes itself onto the same protocol in list order, the same order in
            // which Read adds them back.
            foreach (RewardItem _iter200 in OwnerReward)
            {
              _iter200.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
          }
        }
        if (HanderReward != null && __isset.HanderReward) {
          if (HanderReward.Count > 0) {
          field.Name = "HanderReward";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 14;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, HanderReward.Count));
            foreach (RewardItem _iter201 in HanderReward)
            {
              _iter201.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
          }
        }
        if (__isset.AsyncLoad) {
          field.Name = "AsyncLoad";
          field.Type = Thrift.Protocol.TType.Bool;
          field.ID = 15;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(AsyncLoad);
          oprot.WriteFieldEnd();
        }
        if (__isset.BundleNumber) {
          field.Name = "BundleNumber";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 16;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(BundleNumber);
          oprot.WriteFieldEnd();
        }
        if (__isset.SortingOrder) {
          field.Name = "SortingOrder";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 17;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(SortingOrder);
          oprot.WriteFieldEnd();
        }
        if (__isset.PriceHeart) {
          field.Name = "PriceHeart";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 18;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(PriceHeart);
          oprot.WriteFieldEnd();
        }
        if (__isset.ViewPort) {
          field.Name = "ViewPort";
          // The header says I32 because the float travels as its bit pattern, and a peer must
          // reinterpret those bits to recover the value.
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 19;
          oprot.WriteFieldBegin(field);
          // GetBytes yields the float's four bytes, and ToInt32 reads them back in the same byte
          // order. For example, 0.5f goes out as 1056964608.
          byte[] tmp266 = System.BitConverter.GetBytes(ViewPort);
          oprot.WriteI32(System.BitConverter.ToInt32(tmp266, 0));
          oprot.WriteFieldEnd();
        }
        if (__isset.Tag) {
          field.Name = "Tag";
          field.Type = Thrift.Protocol.TType.Bool;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(Tag);
          oprot.WriteFieldEnd();
        }
        if (__isset.HelperFame) {
          field.Name = "HelperFame";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 21;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(HelperFame);
          oprot.WriteFieldEnd();
        }
        if (__isset.GroupID) {
          field.Name = "GroupID";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 22;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(GroupID);
          oprot.WriteFieldEnd();
        }
        if (__isset.Grade) {
          field.Name = "Grade";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 23;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Grade);
          oprot.WriteFieldEnd();
        }
        if (Material1 != null && __isset.Material1) {
          field.Name = "Material1";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 24;
          oprot.WriteFieldBegin(field);
          Material1.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Material2 != null && __isset.Material2) {
          field.Name = "Material2";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 25;
          oprot.WriteFieldBegin(field);
          Material2.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Material3 != null && __isset.Material3) {
          field.Name = "Material3";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 26;
          oprot.WriteFieldBegin(field);
          Material3.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (__isset.HanderRewardCrystal) {
          field.Name = "HanderRewardCrystal";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 27;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(HanderRewardCrystal);
          oprot.WriteFieldEnd();
        }
        if (__isset.AssemblyType) {
          field.Name = "AssemblyType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 28;
          oprot.WriteFieldBegin(field);
          // The enum is written as its underlying int, which matches the cast in Read.
          oprot.WriteI32((int)AssemblyType);
          oprot.WriteFieldEnd();
        }
        if (__isset.HanderHeart) {
          field.Name = "HanderHeart";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 29;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(HanderHeart);
          oprot.WriteFieldEnd();
        }
        // The stop marker is what ends the reader's loop. Without it, Read would treat the
        // following bytes as another field header.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        // Restores the depth raised at entry, even if a nested Write throws.
        oprot.DecrementRecursionDepth();
      }
    }

  }

}
