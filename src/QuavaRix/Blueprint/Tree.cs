/*
 * Tree is a serializable record that moves a plantable tree's fifteen values to and from a Thrift
 * protocol. Each public setter stores its value and raises a matching flag in the private Isset
 * struct. Write reads those flags to decide which fields to emit. Read walks the incoming field
 * headers and assigns through the same setters, so every field it accepts becomes flagged and is
 * emitted by a later Write. The two nested values, Area and PivotOffset, are built and written by
 * their own types' Read and Write, which run inside this struct's framing.
 */
using UnityEngine;

namespace QuavaRix
{
namespace Blueprint
{
/// <summary>
/// A plantable tree record with footprint, price, growth timing, yield and sprite names. Only
/// properties assigned since construction, or set by a previous Read, are written.
/// </summary>
public class Tree : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Backing fields hold 0 or null until assigned. Reading a property cannot tell an assigned 0
    /// from an unassigned one; only the matching __isset flag can.
    /// </summary>
    private int _ID;
    private GrSize _Area;
    private Vector2f _PivotOffset;
    private short _LevLimit;
    private int _Price;
    private short _CoolTime;
    private short _Quantity;
    private short _Life;
    private short _QuantityMax;
    private int _FruitID;
    private string _Name;
    private string _Sprout1;
    private string _Sprout2;
    private string _Sprout3;
    private int _BundleNumber;

    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        // The flag is set even for 0. An explicit 0 goes on the wire, while an unassigned ID does
        // not.
        __isset.ID = true;
        this._ID = value;
      }
    }

    public GrSize Area
    {
      get
      {
        return _Area;
      }
      // The flag is raised whatever value arrives, null included. Write therefore tests Area for
      // null as well as for the flag.
      set
      {
        __isset.Area = true;
        this._Area = value;
      }
    }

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

    /// <summary>
    /// LevLimit is 16-bit like the four properties below. Read accepts it only as I16, so a sender
    /// that encodes it as I32 has it skipped rather than widened.
    /// </summary>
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

    public int Price
    {
      get
      {
        return _Price;
      }
      set
      {
        __isset.Price = true;
        this._Price = value;
      }
    }

    /// <summary>
    /// CoolTime, Quantity, Life and QuantityMax are 16-bit on the wire and in memory, so each
    /// ranges over -32768..32767.
    /// </summary>
    public short CoolTime
    {
      get
      {
        return _CoolTime;
      }
      set
      {
        __isset.CoolTime = true;
        this._CoolTime = value;
      }
    }

    public short Quantity
    {
      get
      {
        return _Quantity;
      }
      set
      {
        __isset.Quantity = true;
        this._Quantity = value;
      }
    }

    public short Life
    {
      get
      {
        return _Life;
      }
      set
      {
        __isset.Life = true;
        this._Life = value;
      }
    }

    public short QuantityMax
    {
      get
      {
        return _QuantityMax;
      }
      set
      {
        __isset.QuantityMax = true;
        this._QuantityMax = value;
      }
    }

    public int FruitID
    {
      get
      {
        return _FruitID;
      }
      set
      {
        __isset.FruitID = true;
        this._FruitID = value;
      }
    }

    /// <summary>
    /// Name and the three sprout strings are stored exactly as given. Their setters raise the flag
    /// even for null or "", but Write filters those values out.
    /// </summary>
    public string Name
    {
      get
      {
        return _Name;
      }
      set
      {
        __isset.Name = true;
        this._Name = value;
      }
    }

    public string Sprout1
    {
      get
      {
        return _Sprout1;
      }
      set
      {
        __isset.Sprout1 = true;
        this._Sprout1 = value;
      }
    }

    public string Sprout2
    {
      get
      {
        return _Sprout2;
      }
      set
      {
        __isset.Sprout2 = true;
        this._Sprout2 = value;
      }
    }

    public string Sprout3
    {
      get
      {
        return _Sprout3;
      }
      set
      {
        __isset.Sprout3 = true;
        this._Sprout3 = value;
      }
    }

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


    /// <summary>
    /// Fields are identified by ID, and an unknown ID or a mismatched wire type is skipped without
    /// error. Nothing is cleared first, so reading into a used instance leaves fields absent from
    /// the input unchanged.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol ip)
    {
      // The finally block undoes this, so the depth count stays balanced if a nested GrSize or
      // Vector2f read throws.
      ip.IncrementRecursionDepth();
      try
      {
        // ReadStructBegin comes before any field header. ReadStructEnd comes only after the Stop
        // marker is seen, which keeps the protocol's struct framing paired.
        ip.ReadStructBegin();
        while (true)
        {
          // Each pass reads one field header. A Stop header carries no payload, so the loop breaks
          // before the switch and ReadFieldEnd is not called for it.
          Thrift.Protocol.TField field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // Dispatch goes by numeric field ID, not by name. Renaming a property is harmless, but
          // changing a case number breaks compatibility with data already written.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // Assigning through the property rather than the backing field raises __isset.ID.
                // For example, input holding only fields 1 and 5 leaves ID and Price flagged, and
                // a following Write emits exactly those two.
                ID = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A fresh GrSize replaces the old reference rather than updating it. Code still
                // holding the previous object keeps the old values.
                Area = new QuavaRix.GrSize();
                Area.Read(ip);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // Like Area, PivotOffset is replaced with a new object before its nested Read
                // consumes the sub-struct's bytes up to its own stop marker.
                PivotOffset = new QuavaRix.Vector2f();
                PivotOffset.Read(ip);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I16) {
                LevLimit = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Price = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I16) {
                CoolTime = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Quantity = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Life = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I16) {
                QuantityMax = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32) {
                FruitID = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              // A field 11 that arrives with any other wire type is skipped, and Name keeps its
              // earlier value.
              if (field.Type == Thrift.Protocol.TType.String) {
                Name = ip.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.String) {
                Sprout1 = ip.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == Thrift.Protocol.TType.String) {
                Sprout2 = ip.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 14:
              if (field.Type == Thrift.Protocol.TType.String) {
                Sprout3 = ip.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 15:
              if (field.Type == Thrift.Protocol.TType.I32) {
                BundleNumber = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs, such as a 16 from a newer writer, are skipped in full by type. Their
            // data is not kept, so a read-then-write cycle drops them.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // ReadFieldEnd runs after every field, including skipped ones, so each ReadFieldBegin
          // stays matched.
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Fields go out in ascending ID order, each one only when flagged.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol op)
    {
      // Write mirrors Read's depth tracking, and the finally block lowers the depth even if a
      // nested write throws.
      op.IncrementRecursionDepth();
      try
      {
        // The struct and field names are handed to the protocol alongside each field's numeric ID
        // and type. Read never looks at the names and dispatches only on ID and type, so the ID
        // and type written here must match the cases Read checks.
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Tree");
        op.WriteStructBegin(struc);
        // Value-typed fields are gated by their flag alone. An ID explicitly set to 0 is written,
        // while a fresh instance's 0 is not.
        if (__isset.ID) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "ID";
          // Each field's wire type must match what Read checks for that ID. Writing ID as I16
          // here, for instance, would make Read skip it.
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        // Assigning null to Area still sets its flag, yet nothing is written for it. After a round
        // trip, the flag reads back as unset.
        if (Area != null && __isset.Area) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Area";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // The nested struct writes its own begin, fields and stop inside this field's begin/end
          // pair. Its bytes become this field's payload, which Read hands to Area.Read.
          Area.Write(op);
          op.WriteFieldEnd();
        }
        // The same null-and-flag guard as Area applies. A PivotOffset assigned null is flagged but
        // omitted.
        if (PivotOffset != null && __isset.PivotOffset) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "PivotOffset";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          PivotOffset.Write(op);
          op.WriteFieldEnd();
        }
        // LevLimit and the other 16-bit fields go out with WriteI16, which keeps them at two bytes
        // in protocols with fixed-width encoding.
        if (__isset.LevLimit) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "LevLimit";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI16(LevLimit);
          op.WriteFieldEnd();
        }
        // Price is written as I32 whenever flagged, so negative and zero prices are emitted like
        // any other value.
        if (__isset.Price) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Price";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(Price);
          op.WriteFieldEnd();
        }
        if (__isset.CoolTime) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "CoolTime";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI16(CoolTime);
          op.WriteFieldEnd();
        }
        if (__isset.Quantity) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Quantity";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI16(Quantity);
          op.WriteFieldEnd();
        }
        if (__isset.Life) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Life";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteI16(Life);
          op.WriteFieldEnd();
        }
        if (__isset.QuantityMax) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "QuantityMax";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteI16(QuantityMax);
          op.WriteFieldEnd();
        }
        // FruitID is a plain I32 here. No lookup or check ties it to another record in this code.
        if (__isset.FruitID) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "FruitID";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          op.WriteFieldBegin(field);
          op.WriteI32(FruitID);
          op.WriteFieldEnd();
        }
        // Empty strings are dropped along with null. A Name set to "" therefore comes back from a
        // round trip as null with its flag unset, and the same holds for the three sprout names
        // below.
        if (!string.IsNullOrEmpty(Name) && __isset.Name) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Name";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 11;
          op.WriteFieldBegin(field);
          op.WriteString(Name);
          op.WriteFieldEnd();
        }
        // Sprout1 through Sprout3 are each checked on their own, so any subset may appear. For
        // example, setting only Sprout2 to a non-empty name writes field 13 alone.
        if (!string.IsNullOrEmpty(Sprout1) && __isset.Sprout1) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Sprout1";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 12;
          op.WriteFieldBegin(field);
          op.WriteString(Sprout1);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Sprout2) && __isset.Sprout2) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Sprout2";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 13;
          op.WriteFieldBegin(field);
          op.WriteString(Sprout2);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Sprout3) && __isset.Sprout3) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Sprout3";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 14;
          op.WriteFieldBegin(field);
          op.WriteString(Sprout3);
          op.WriteFieldEnd();
        }
        // BundleNumber, the highest ID, is the last field before the stop marker, keeping the
        // output in ascending ID order.
        if (__isset.BundleNumber) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "BundleNumber";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 15;
          op.WriteFieldBegin(field);
          op.WriteI32(BundleNumber);
          op.WriteFieldEnd();
        }
        // Read stops only at this marker. Leaving it out would make the reader parse the next
        // bytes as a field header.
        op.WriteFieldStop();
        // WriteStructEnd follows the stop marker, matching Read's order of the Stop break followed
        // by ReadStructEnd.
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Every flag starts false, so new Tree() writes only the struct begin and the stop marker.
    /// </summary>
    private Isset __isset;
    /// <summary>
    /// The setters only ever assign true, and Read goes through those setters. Once a flag is
    /// raised it stays raised for the life of the instance, and the only way to stop a field being
    /// written is to start from a new Tree.
    /// </summary>
    private struct Isset {
      /// <summary>
      /// There is one flag per property, named after it. Adding a property needs a flag here, a
      /// setter that raises it, a Read case and a flagged block in Write.
      /// </summary>
      public bool ID;
      public bool Area;
      public bool PivotOffset;
      public bool LevLimit;
      public bool Price;
      public bool CoolTime;
      public bool Quantity;
      public bool Life;
      public bool QuantityMax;
      public bool FruitID;
      public bool Name;
      public bool Sprout1;
      public bool Sprout2;
      public bool Sprout3;
      public bool BundleNumber;
    }
  }

}
}
