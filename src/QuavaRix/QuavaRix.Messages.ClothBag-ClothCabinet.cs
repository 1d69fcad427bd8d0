/*
 * Message classes for changes to a cloth bag and a cloth cabinet, plus a request/acknowledgement
 * pair, each readable from and writable to a Thrift protocol. Every class stores values in private
 * fields and keeps a private Isset struct of flags; each property setter sets its flag, and Write
 * emits only flagged fields, skipping struct fields that are null and list fields that are null or
 * empty. Read loops over incoming fields by numeric ID and assigns through the setters, so
 * whatever it reads becomes flagged and will be written again. The ChangeBase classes are wrappers
 * whose optional members are the other change structs here, and the acknowledgement carries lists
 * of those wrappers, so reads and writes nest, and each level raises and lowers the protocol's
 * recursion depth.
 */
using System.Collections.Generic;

namespace QuavaRix
{
  /// <summary>
  /// Wrapper holding up to three optional cloth bag change records under field IDs 1 to 3; nothing
  /// here requires exactly one to be set, so a sender may fill any combination and a reader gets
  /// whichever arrived.
  /// </summary>
  public class ClothBagChangeBase : Thrift.Protocol.TBase
  {
    private ClothBagChangeCapacity _ClothBagChangeCapacity;
    private ClothBagChangeItemCount _ClothBagChangeItemCount;
    private ClothBagChangeRecordAdd _ClothBagChangeRecordAdd;
    /// <summary>
    /// Presence flags start all false because Isset is a value type; the setters only ever set them
    /// to true and no code in this class clears them.
    /// </summary>
    private Isset __isset;

    public ClothBagChangeCapacity ClothBagChangeCapacity
    {
      get
      {
        return _ClothBagChangeCapacity;
      }
      set
      {
        // The flag is set before the value is stored and regardless of the value, so assigning
        // null still counts as set; Write's extra null check keeps that case from being written.
        __isset.ClothBagChangeCapacity = true;
        this._ClothBagChangeCapacity = value;
      }
    }

    public ClothBagChangeItemCount ClothBagChangeItemCount
    {
      get
      {
        return _ClothBagChangeItemCount;
      }
      set
      {
        __isset.ClothBagChangeItemCount = true;
        this._ClothBagChangeItemCount = value;
      }
    }

    public ClothBagChangeRecordAdd ClothBagChangeRecordAdd
    {
      get
      {
        return _ClothBagChangeRecordAdd;
      }
      set
      {
        __isset.ClothBagChangeRecordAdd = true;
        this._ClothBagChangeRecordAdd = value;
      }
    }


    /// <summary>
    /// Reads fields until the Stop marker, routing each by ID; fields that are absent from the
    /// input keep whatever value this object already held, because Read never resets fields or
    /// flags first.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Paired with the decrement in the finally block so the depth count is restored even when a
      // nested read throws partway through.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // A Stop type marks the end of this struct's fields and is the only exit from the loop.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // The ID must also carry the expected wire type; a field 1 that arrives as any other
              // type is skipped and leaves the current value unchanged.
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A fresh instance is created before reading, so a repeated field 1 replaces the
                // earlier one rather than merging into it.
                ClothBagChangeCapacity = new ClothBagChangeCapacity();
                // The nested Read raises the depth again; for example, an acknowledgement reading
                // a list element that holds this struct sits three levels deep by the time
                // ClothBagChangeCapacity reads its fields.
                ClothBagChangeCapacity.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                ClothBagChangeItemCount = new ClothBagChangeItemCount();
                ClothBagChangeItemCount.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                ClothBagChangeRecordAdd = new ClothBagChangeRecordAdd();
                ClothBagChangeRecordAdd.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown field IDs are skipped by type, so input carrying extra fields still reads
            // without error.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Called after every field, including skipped ones, so the protocol stays aligned for
          // the next ReadFieldBegin.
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
    /// Writes the flagged, non-null members in ascending ID order, then a Stop marker; a freshly
    /// constructed object writes only the struct header and the Stop.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ClothBagChangeBase");
        oprot.WriteStructBegin(struc);
        // One TField instance is reused for every field, with Name, Type and ID overwritten before
        // each WriteFieldBegin.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Both the flag and a non-null value are required, so a member that was set to null is
        // left out instead of failing on the Write call below.
        if (__isset.ClothBagChangeCapacity && ClothBagChangeCapacity != null) { 
          field.Name = "ClothBagChangeCapacity";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          ClothBagChangeCapacity.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (__isset.ClothBagChangeItemCount && ClothBagChangeItemCount != null) { 
          field.Name = "ClothBagChangeItemCount";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          ClothBagChangeItemCount.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (__isset.ClothBagChangeRecordAdd && ClothBagChangeRecordAdd != null) { 
          field.Name = "ClothBagChangeRecordAdd";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          ClothBagChangeRecordAdd.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // The Stop marker is what ends the reader's loop; without it Read would keep consuming
        // bytes as further fields.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool ClothBagChangeCapacity;
      public bool ClothBagChangeItemCount;
      public bool ClothBagChangeRecordAdd;
    }
  }

}

namespace QuavaRix
{
  /// <summary>
  /// Change record pairing a bag type, sent as a 32-bit integer in field 1, with an integer
  /// reference in field 2.
  /// </summary>
  public class ClothBagChangeCapacity : Thrift.Protocol.TBase
  {
    private QuavaRix.Blueprint.ClothBagType _ClothBagType;
    private int _NewClothBagRef;
    private Isset __isset;

    public QuavaRix.Blueprint.ClothBagType ClothBagType
    {
      get
      {
        return _ClothBagType;
      }
      set
      {
        // Setting a value-type field, even to its default, flags it; e.g. NewClothBagRef = 0
        // causes field 2 to be written with 0, whereas never assigning it writes nothing.
        __isset.ClothBagType = true;
        this._ClothBagType = value;
      }
    }

    public int NewClothBagRef
    {
      get
      {
        return _NewClothBagRef;
      }
      set
      {
        __isset.NewClothBagRef = true;
        this._NewClothBagRef = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The integer is cast straight to the enum; C# enum casts do not check that the
                // value matches a declared member, so any 32-bit value is kept as received.
                ClothBagType = (QuavaRix.Blueprint.ClothBagType)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                NewClothBagRef = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ClothBagChangeCapacity");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Value-type fields need only their flag, since they cannot be null.
        if (__isset.ClothBagType) { 
          field.Name = "ClothBagType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          // The enum goes back onto the wire as its underlying integer, mirroring the cast in
          // Read.
          oprot.WriteI32((int)ClothBagType);
          oprot.WriteFieldEnd();
        }
        if (__isset.NewClothBagRef) { 
          field.Name = "NewClothBagRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(NewClothBagRef);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool ClothBagType;
      public bool NewClothBagRef;
    }
  }

}

namespace QuavaRix
{
  /// <summary>
  /// Change record naming a bag type, an equipment reference and a new item count; the count is a
  /// 16-bit short, unlike the 32-bit fields.
  /// </summary>
  public class ClothBagChangeItemCount : Thrift.Protocol.TBase
  {
    private QuavaRix.Blueprint.ClothBagType _ClothBagType;
    private int _EquipmentRef;
    private short _NewItemCount;
    private Isset __isset;

    public QuavaRix.Blueprint.ClothBagType ClothBagType
    {
      get
      {
        return _ClothBagType;
      }
      set
      {
        __isset.ClothBagType = true;
        this._ClothBagType = value;
      }
    }

    public int EquipmentRef
    {
      get
      {
        return _EquipmentRef;
      }
      set
      {
        __isset.EquipmentRef = true;
        this._EquipmentRef = value;
      }
    }

    public short NewItemCount
    {
      get
      {
        return _NewItemCount;
      }
      set
      {
        __isset.NewItemCount = true;
        this._NewItemCount = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // Same unchecked enum cast as in ClothBagChangeCapacity, so out-of-range values
                // pass through.
                ClothBagType = (QuavaRix.Blueprint.ClothBagType)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                EquipmentRef = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              // Field 3 must arrive as I16; a count sent as I32 under this ID is skipped rather
              // than narrowed, leaving NewItemCount unset.
              if (field.Type == Thrift.Protocol.TType.I16) {
                NewItemCount = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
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
    /// Writes up to three fields in ID order; any field whose flag is false is simply absent from
    /// the output.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ClothBagChangeItemCount");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.ClothBagType) { 
          field.Name = "ClothBagType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)ClothBagType);
          oprot.WriteFieldEnd();
        }
        if (__isset.EquipmentRef) { 
          field.Name = "EquipmentRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(EquipmentRef);
          oprot.WriteFieldEnd();
        }
        if (__isset.NewItemCount) { 
          field.Name = "NewItemCount";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          // The count is written as 16 bits, so its range is -32768 to 32767, matching the short
          // property.
          oprot.WriteI16(NewItemCount);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool ClothBagType;
      public bool EquipmentRef;
      public bool NewItemCount;
    }
  }

}

namespace QuavaRix
{
  /// <summary>
  /// Change record carrying a list of 32-bit integers added to the cloth bag, in field 1.
  /// </summary>
  public class ClothBagChangeRecordAdd : Thrift.Protocol.TBase
  {
    private List<int> _AddClothList;
    private Isset __isset;

    public List<int> AddClothList
    {
      get
      {
        return _AddClothList;
      }
      set
      {
        __isset.AddClothList = true;
        this._AddClothList = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Field 1 is accepted only as a list; its element type from the list header is not
              // compared with I32 here.
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // The setter both flags the field and replaces any earlier list, so a repeated
                  // field 1 leaves only the last list read.
                  AddClothList = new List<int>();
                  Thrift.Protocol.TList _list25 = iprot.ReadListBegin();
                  // The element count comes from the list header; a header with count 0 still
                  // produces an empty, flagged list.
                  for( int _i26 = 0; _i26 < _list25.Count; ++_i26)
                  {
                    int _elem27 = 0;
                    // Each element is read as I32 in wire order and appended, so the list keeps
                    // the sender's order and duplicates.
                    _elem27 = iprot.ReadI32();
                    AddClothList.Add(_elem27);
                  }
                  // Closes the list before the field is closed, keeping begin and end calls
                  // balanced.
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ClothBagChangeRecordAdd");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // A flagged list is written only when non-null and non-empty; e.g. AddClothList = new
        // List<int>() writes just the Stop marker, and reading that back leaves AddClothList null
        // and unflagged.
        if (__isset.AddClothList) { 
          if (AddClothList != null && AddClothList.Count != 0) {
            field.Name = "AddClothList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            {
              // The header declares element type I32 and the current Count, so the list must not
              // change while it is being written or the header and the values would disagree.
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, AddClothList.Count));
              foreach (int _iter28 in AddClothList)
              {
                oprot.WriteI32(_iter28);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool AddClothList;
    }
  }

}

namespace QuavaRix
{
  /// <summary>
  /// Pairs an equipment reference in field 1 with a 16-bit item count in field 2, using the same
  /// presence-flag rules as the other structs.
  /// </summary>
  public class ClothBagItem : Thrift.Protocol.TBase
  {
    private int _EquipmentRef;
    private short _ItemCount;
    private Isset __isset;

    public int EquipmentRef
    {
      get
      {
        return _EquipmentRef;
      }
      set
      {
        __isset.EquipmentRef = true;
        this._EquipmentRef = value;
      }
    }

    public short ItemCount
    {
      get
      {
        return _ItemCount;
      }
      set
      {
        __isset.ItemCount = true;
        this._ItemCount = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                EquipmentRef = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I16) {
                // A count sent under ID 2 with any type but I16 is skipped, leaving ItemCount at
                // its previous value.
                ItemCount = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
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
    /// Writes EquipmentRef then ItemCount, each only when its setter has been called.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ClothBagItem");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.EquipmentRef) { 
          field.Name = "EquipmentRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(EquipmentRef);
          oprot.WriteFieldEnd();
        }
        if (__isset.ItemCount) { 
          field.Name = "ItemCount";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(ItemCount);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool EquipmentRef;
      public bool ItemCount;
    }
  }

}

namespace QuavaRix
{
  /// <summary>
  /// Acknowledgement that derives from AckBase and carries a result code plus lists of cloth bag
  /// and mail changes; Read and Write here handle only the three fields declared in this class.
  /// </summary>
  public class ClothBagItemAddHackAck : AckBase, Thrift.Protocol.TBase
  {
    private ClothBagResult _Result;
    private List<ClothBagChangeBase> _ClothBagChangeList;
    /// <summary>
    /// Elements are MailChangeBase structs whose own Read and Write do the work for each entry.
    /// </summary>
    private List<MailChangeBase> _MailChangeList;
    private Isset __isset;

    public ClothBagResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<ClothBagChangeBase> ClothBagChangeList
    {
      get
      {
        return _ClothBagChangeList;
      }
      set
      {
        __isset.ClothBagChangeList = true;
        this._ClothBagChangeList = value;
      }
    }

    public List<MailChangeBase> MailChangeList
    {
      get
      {
        return _MailChangeList;
      }
      set
      {
        __isset.MailChangeList = true;
        this._MailChangeList = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The result arrives as I32 and is cast to ClothBagResult without range checking.
                Result = (ClothBagResult)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A new list is built on each occurrence of field 2, so earlier contents are
                  // discarded rather than appended to.
                  ClothBagChangeList = new List<ClothBagChangeBase>();
                  // The element count is taken from the list header and drives the loop below.
                  Thrift.Protocol.TList _list29 = iprot.ReadListBegin();
                  for( int _i30 = 0; _i30 < _list29.Count; ++_i30)
                  {
                    ClothBagChangeBase _elem31 = new ClothBagChangeBase();
                    _elem31 = new ClothBagChangeBase();
                    // Each element reads its own nested struct, which in turn may read its
                    // optional members, so depth grows by one per level.
                    _elem31.Read(iprot);
                    ClothBagChangeList.Add(_elem31);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Handled exactly like field 2, with MailChangeBase elements.
                  MailChangeList = new List<MailChangeBase>();
                  Thrift.Protocol.TList _list32 = iprot.ReadListBegin();
                  for( int _i33 = 0; _i33 < _list32.Count; ++_i33)
                  {
                    MailChangeBase _elem34 = new MailChangeBase();
                    _elem34 = new MailChangeBase();
                    _elem34.Read(iprot);
                    MailChangeList.Add(_elem34);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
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
    /// Writes the result and then the two lists; each list is left out when unflagged, null or
    /// empty.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ClothBagItemAddHackAck");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.Result) { 
          field.Name = "Result";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Result);
          oprot.WriteFieldEnd();
        }
        // The outer check is the presence flag; the inner check below decides whether there is
        // anything to send.
        if (__isset.ClothBagChangeList) { 
          if (ClothBagChangeList != null && ClothBagChangeList.Count != 0) {
            field.Name = "ClothBagChangeList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            {
              // The header announces Struct elements and the list's Count, and each element then
              // writes itself, including its own field Stop marker.
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ClothBagChangeList.Count));
              foreach (ClothBagChangeBase _iter35 in ClothBagChangeList)
              {
                // A null element in the list would throw here, since there is no per-element null
                // check.
                _iter35.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        if (__isset.MailChangeList) { 
          if (MailChangeList != null && MailChangeList.Count != 0) {
            field.Name = "MailChangeList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            {
              // Same pattern as field 2, with the element type Struct and the mail change count.
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, MailChangeList.Count));
              foreach (MailChangeBase _iter36 in MailChangeList)
              {
                _iter36.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool Result;
      public bool ClothBagChangeList;
      public bool MailChangeList;
    }
  }

}

namespace QuavaRix
{
  /// <summary>
  /// Request that derives from ReqBase and serializes one equipment reference in field 1.
  /// </summary>
  public class ClothBagItemAddHackReq : ReqBase, Thrift.Protocol.TBase
  {
    private int _EquipmentRef;
    private Isset __isset;

    public int EquipmentRef
    {
      get
      {
        return _EquipmentRef;
      }
      set
      {
        __isset.EquipmentRef = true;
        this._EquipmentRef = value;
      }
    }


    /// <summary>
    /// Reads only field 1 as I32; every other field ID, or field 1 with another type, is skipped.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                EquipmentRef = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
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
    /// Writes field 1 only once EquipmentRef has been assigned, then the Stop marker.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ClothBagItemAddHackReq");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.EquipmentRef) { 
          field.Name = "EquipmentRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(EquipmentRef);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool EquipmentRef;
    }
  }

}

namespace QuavaRix
{
  /// <summary>
  /// Wrapper for cabinet changes with two optional members; the item count change uses field ID 1
  /// here, whereas in ClothBagChangeBase the item count is ID 2, so the two wrappers are not
  /// interchangeable on the wire.
  /// </summary>
  public class ClothCabinetChangeBase : Thrift.Protocol.TBase
  {
    private ClothCabinetChangeItemCount _ClothCabinetChangeItemCount;
    private ClothCabinetChangeRecordAdd _ClothCabinetChangeRecordAdd;
    private Isset __isset;

    public ClothCabinetChangeItemCount ClothCabinetChangeItemCount
    {
      get
      {
        return _ClothCabinetChangeItemCount;
      }
      set
      {
        __isset.ClothCabinetChangeItemCount = true;
        this._ClothCabinetChangeItemCount = value;
      }
    }

    public ClothCabinetChangeRecordAdd ClothCabinetChangeRecordAdd
    {
      get
      {
        return _ClothCabinetChangeRecordAdd;
      }
      set
      {
        __isset.ClothCabinetChangeRecordAdd = true;
        this._ClothCabinetChangeRecordAdd = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Field 1 must arrive as a struct; a fresh ClothCabinetChangeItemCount is created
              // and then reads its own fields.
              if (field.Type == Thrift.Protocol.TType.Struct) {
                ClothCabinetChangeItemCount = new ClothCabinetChangeItemCount();
                ClothCabinetChangeItemCount.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              // Field 2 follows the same rule, with a fresh ClothCabinetChangeRecordAdd read in
              // place.
              if (field.Type == Thrift.Protocol.TType.Struct) {
                ClothCabinetChangeRecordAdd = new ClothCabinetChangeRecordAdd();
                ClothCabinetChangeRecordAdd.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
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
    /// Writes each member that is both flagged and non-null, in ID order, then the Stop marker.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ClothCabinetChangeBase");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Assigning null to this member marks it set, but this check keeps it out of the output.
        if (__isset.ClothCabinetChangeItemCount && ClothCabinetChangeItemCount != null) { 
          field.Name = "ClothCabinetChangeItemCount";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          ClothCabinetChangeItemCount.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (__isset.ClothCabinetChangeRecordAdd && ClothCabinetChangeRecordAdd != null) { 
          field.Name = "ClothCabinetChangeRecordAdd";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          ClothCabinetChangeRecordAdd.Write(oprot);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool ClothCabinetChangeItemCount;
      public bool ClothCabinetChangeRecordAdd;
    }
  }

}

namespace QuavaRix
{
  /// <summary>
  /// Cabinet counterpart of the bag item count change, with no bag type field: equipment reference
  /// in ID 1 and a 16-bit new count in ID 2.
  /// </summary>
  public class ClothCabinetChangeItemCount : Thrift.Protocol.TBase
  {
    private int _EquipmentRef;
    private short _NewItemCount;
    private Isset __isset;

    public int EquipmentRef
    {
      get
      {
        return _EquipmentRef;
      }
      set
      {
        __isset.EquipmentRef = true;
        this._EquipmentRef = value;
      }
    }

    public short NewItemCount
    {
      get
      {
        return _NewItemCount;
      }
      set
      {
        __isset.NewItemCount = true;
        this._NewItemCount = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                EquipmentRef = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              // A count received under ID 2 with any type other than I16 is skipped, not
              // converted.
              if (field.Type == Thrift.Protocol.TType.I16) {
                NewItemCount = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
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
    /// Writes only fields whose setters have been called; an explicit zero is written, while an
    /// unassigned field is omitted.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ClothCabinetChangeItemCount");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.EquipmentRef) { 
          field.Name = "EquipmentRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(EquipmentRef);
          oprot.WriteFieldEnd();
        }
        if (__isset.NewItemCount) { 
          field.Name = "NewItemCount";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(NewItemCount);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool EquipmentRef;
      public bool NewItemCount;
    }
  }

}

namespace QuavaRix
{
  /// <summary>
  /// Cabinet counterpart of ClothBagChangeRecordAdd: one field holding a list of 32-bit integers,
  /// with the same read and write rules.
  /// </summary>
  public class ClothCabinetChangeRecordAdd : Thrift.Protocol.TBase
  {
    private List<int> _AddClothList;
    private Isset __isset;

    public List<int> AddClothList
    {
      get
      {
        return _AddClothList;
      }
      set
      {
        __isset.AddClothList = true;
        this._AddClothList = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Replaces and flags the list on each occurrence of field 1, so only the last
                  // occurrence is kept.
                  AddClothList = new List<int>();
                  Thrift.Protocol.TList _list37 = iprot.ReadListBegin();
                  // A zero count from the header yields an empty but flagged list.
                  for( int _i38 = 0; _i38 < _list37.Count; ++_i38)
                  {
                    int _elem39 = 0;
                    _elem39 = iprot.ReadI32();
                    AddClothList.Add(_elem39);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ClothCabinetChangeRecordAdd");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // As with the bag version, an empty or null list is not written, so it reads back as null
        // and unflagged.
        if (__isset.AddClothList) { 
          if (AddClothList != null && AddClothList.Count != 0) {
            field.Name = "AddClothList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            {
              // The header carries element type I32 and the current count, followed by one I32 per
              // entry in list order.
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, AddClothList.Count));
              foreach (int _iter40 in AddClothList)
              {
                oprot.WriteI32(_iter40);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool AddClothList;
    }
  }
}
