/*
 * Holds one order record and reads and writes it as a Thrift struct with field IDs 1 to 5. The
 * record holds an ID, a level Lv, a MaxAmount as a nested Vector2, and two booleans, FactoryRecipe
 * and SpecialOrder. Assigning through a setter marks the field in Isset, and Write emits only
 * marked fields. A field left untouched is therefore absent from the output rather than sent as
 * its default.
 */
using System;
using Thrift.Protocol;
namespace QuavaRix.Blueprint {
  public class BoardOrder : TBase {
    private int _ID;
    public int ID {
      get {
        return _ID;
      }
      set {
        __isset.ID = true;
        this._ID = value;
      }
    }

    private short _Lv;
    public short Lv {
      get {
        return _Lv;
      }
      set {
        __isset.Lv = true;
        this._Lv = value;
      }
    }

    private Vector2 _MaxAmount;
    public Vector2 MaxAmount {
      get {
        return _MaxAmount;
      }
      set {
        __isset.MaxAmount = true;
        this._MaxAmount = value;
      }
    }

    /// <summary>
    /// The flag is separate from the value. A false that was assigned is written, while a false
    /// that was never assigned is omitted.
    /// </summary>
    private bool _FactoryRecipe;
    public bool FactoryRecipe {
      get {
        return _FactoryRecipe;
      }
      set {
        __isset.FactoryRecipe = true;
        this._FactoryRecipe = value;
      }
    }

    private bool _SpecialOrder;
    public bool SpecialOrder {
      get {
        return _SpecialOrder;
      }
      set {
        __isset.SpecialOrder = true;
        this._SpecialOrder = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool ID;
      public bool Lv;
      public bool MaxAmount;
      public bool FactoryRecipe;
      public bool SpecialOrder;
    }

    public BoardOrder() {
    }

    /// <summary>
    /// Loops over incoming fields until the stop marker, dispatching on field ID. A known ID with
    /// the wrong wire type and any unknown ID are both skipped, leaving the property and its flag
    /// untouched.
    /// </summary>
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
                ID = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16) {
                Lv = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct) {
                // MaxAmount gets a new Vector2 that reads its own nested fields one recursion
                // level deeper.
                MaxAmount = new Vector2();
                MaxAmount.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              // A boolean is accepted only when the wire type is Bool. An I32 arriving here is
              // skipped, not converted.
              if (field.Type == TType.Bool) {
                FactoryRecipe = ip.ReadBool();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Bool) {
                SpecialOrder = ip.ReadBool();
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

    /// <summary>
    /// Output field order is fixed at 1 to 5, whatever order the properties were set in.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        TStruct struc = new TStruct("BoardOrder");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (__isset.Lv) {
          field.Name = "Lv";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(Lv);
          op.WriteFieldEnd();
        }
        if (__isset.MaxAmount) {
          // A MaxAmount set to null is skipped despite its flag.
          if (MaxAmount != null) {
            field.Name = "MaxAmount";
            field.Type = TType.Struct;
            field.ID = 3;
            op.WriteFieldBegin(field);
            MaxAmount.Write(op);
            op.WriteFieldEnd();
          }
        }
        if (__isset.FactoryRecipe) {
          field.Name = "FactoryRecipe";
          field.Type = TType.Bool;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteBool(FactoryRecipe);
          op.WriteFieldEnd();
        }
        if (__isset.SpecialOrder) {
          field.Name = "SpecialOrder";
          field.Type = TType.Bool;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteBool(SpecialOrder);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        // Runs even on failure, so the depth count stays balanced.
        op.DecrementRecursionDepth();
      }
    }

  }

}
