/*
 * Holds one record keyed by a 16-bit Lv, with a 16-bit maximum quantity and three 32-bit integers,
 * and converts it to and from a Thrift protocol stream. Setters raise flags in the private Isset
 * struct. Write sends only flagged fields, in ID order 1 to 5, and ends with a stop marker. Read
 * loops until that marker, assigns fields whose ID and wire type match, and skips the rest.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint
{
  /// <summary>
  /// NPC ORder Grade TABLE
  /// </summary>
  public class NpcOrderLevel : TBase
  {
    private short _Lv;
    private short _MaxItemQty;
    private int _InvenCheckPml;
    /// <summary>
    /// ValueMin and ValueMax are decoded and written independently. Nothing in this type checks how
    /// they relate to each other.
    /// </summary>
    private int _ValueMin;
    private int _ValueMax;

    /// <summary>
    /// Unique Identifier
    /// </summary>
    public short Lv
    {
      get
      {
        return _Lv;
      }
      set
      {
        __isset.Lv = true;
        this._Lv = value;
      }
    }

    /// <summary>
    /// MAX QUANTITY
    /// </summary>
    public short MaxItemQty
    {
      get
      {
        return _MaxItemQty;
      }
      set
      {
        __isset.MaxItemQty = true;
        this._MaxItemQty = value;
      }
    }

    /// <summary>
    /// Check Number of Slot for Order If lacking slot, elephant toggle
    /// </summary>
    public int InvenCheckPml
    {
      get
      {
        return _InvenCheckPml;
      }
      set
      {
        __isset.InvenCheckPml = true;
        this._InvenCheckPml = value;
      }
    }

    /// <summary>
    /// Return price restraint 최소
    /// </summary>
    public int ValueMin
    {
      get
      {
        return _ValueMin;
      }
      set
      {
        __isset.ValueMin = true;
        this._ValueMin = value;
      }
    }

    /// <summary>
    /// Return price restraint maximum
    /// </summary>
    public int ValueMax
    {
      get
      {
        return _ValueMax;
      }
      set
      {
        __isset.ValueMax = true;
        this._ValueMax = value;
      }
    }


    /// <summary>
    /// All flags start false, and only the setters raise them. A field never assigned, either
    /// directly or by Read, is left out of Write.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Lv;
      public bool MaxItemQty;
      public bool InvenCheckPml;
      public bool ValueMin;
      public bool ValueMax;
    }

    public NpcOrderLevel() {
    }

    #region TBase Members
    /// <summary>
    /// Decodes into this instance without resetting it first, so fields missing from the input keep
    /// their previous values and flags.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // The finally block undoes this increment even when a read throws.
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
          // Dispatch goes by numeric field ID. Unknown IDs and fields with an unexpected wire type
          // are skipped, which leaves the matching property untouched.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I16) {
                Lv = ip.ReadI16();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16) {
                MaxItemQty = ip.ReadI16();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                // Fields 3 to 5 expect I32 and fields 1 and 2 expect I16. An I16 sent for field 3,
                // for example, is skipped, not widened.
                InvenCheckPml = ip.ReadI32();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                ValueMin = ip.ReadI32();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32) {
                ValueMax = ip.ReadI32();
              }
              else {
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

    /// <summary>
    /// Emits the flagged fields in ID order with the same wire types Read expects, so a written
    /// instance reads back with the same flags and values.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("NpcOrderLevel");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A flagged Lv of 0 is still written, because only the flag is checked.
        if (__isset.Lv) {
          field.Name = "Lv";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(Lv);
          op.WriteFieldEnd();
        }
        if (__isset.MaxItemQty) {
          field.Name = "MaxItemQty";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(MaxItemQty);
          op.WriteFieldEnd();
        }
        if (__isset.InvenCheckPml) {
          field.Name = "InvenCheckPml";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(InvenCheckPml);
          op.WriteFieldEnd();
        }
        if (__isset.ValueMin) {
          field.Name = "ValueMin";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(ValueMin);
          op.WriteFieldEnd();
        }
        if (__isset.ValueMax) {
          field.Name = "ValueMax";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(ValueMax);
          op.WriteFieldEnd();
        }
        // Read's loop exits only when it sees this marker.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // Restores the depth counter on every path, including when a write throws.
        op.DecrementRecursionDepth();
      }
    }

    #endregion

  }

}
