/*
 * Holds an ID, a level range in LevMin and LevMax, and up to eight reward slots Line1 through
 * Line8, and moves them to and from a Thrift protocol. Each property setter raises a matching flag
 * in the private Isset struct. Read assigns through those setters, so every field it decodes is
 * flagged, and Write emits only flagged fields. Each slot is a BingoLineRewardDecl whose own Read
 * and Write handle the nested struct.
 */
using System;
using Thrift.Protocol;
namespace QuavaRix.Blueprint {
  /// <summary>
  /// Field IDs are fixed: ID is 1, LevMin 2, LevMax 3, and slot LineN is N+3, so Line1 is 4 and
  /// Line8 is 11. Read and Write must agree on these numbers.
  /// </summary>
  public class BingoLine : TBase {
    private int _ID;
    public int ID {
      get {
        return _ID;
      }
      set {
        // The flag is raised on any assignment, including 0. An explicitly set zero is still
        // written, while an ID that was never assigned is left out of the output.
        __isset.ID = true;
        this._ID = value;
      }
    }

    /// <summary>
    /// Stored as a 16-bit short and encoded as I16, so a level bound outside -32768 to 32767 cannot
    /// be held.
    /// </summary>
    private short _LevMin;
    public short LevMin {
      get {
        return _LevMin;
      }
      set {
        __isset.LevMin = true;
        this._LevMin = value;
      }
    }

    private short _LevMax;
    public short LevMax {
      get {
        return _LevMax;
      }
      set {
        __isset.LevMax = true;
        this._LevMax = value;
      }
    }

    /// <summary>
    /// Reward slots stay null until assigned or decoded, so the getter of an unset slot returns
    /// null rather than an empty BingoLineRewardDecl.
    /// </summary>
    private BingoLineRewardDecl _Line1;
    public BingoLineRewardDecl Line1 {
      get {
        return _Line1;
      }
      set {
        __isset.Line1 = true;
        this._Line1 = value;
      }
    }

    private BingoLineRewardDecl _Line2;
    public BingoLineRewardDecl Line2 {
      get {
        return _Line2;
      }
      set {
        __isset.Line2 = true;
        this._Line2 = value;
      }
    }

    private BingoLineRewardDecl _Line3;
    public BingoLineRewardDecl Line3 {
      get {
        return _Line3;
      }
      set {
        __isset.Line3 = true;
        this._Line3 = value;
      }
    }

    private BingoLineRewardDecl _Line4;
    public BingoLineRewardDecl Line4 {
      get {
        return _Line4;
      }
      set {
        __isset.Line4 = true;
        this._Line4 = value;
      }
    }

    private BingoLineRewardDecl _Line5;
    public BingoLineRewardDecl Line5 {
      get {
        return _Line5;
      }
      set {
        __isset.Line5 = true;
        this._Line5 = value;
      }
    }

    private BingoLineRewardDecl _Line6;
    public BingoLineRewardDecl Line6 {
      get {
        return _Line6;
      }
      set {
        __isset.Line6 = true;
        this._Line6 = value;
      }
    }

    private BingoLineRewardDecl _Line7;
    public BingoLineRewardDecl Line7 {
      get {
        return _Line7;
      }
      set {
        __isset.Line7 = true;
        this._Line7 = value;
      }
    }

    private BingoLineRewardDecl _Line8;
    public BingoLineRewardDecl Line8 {
      get {
        return _Line8;
      }
      set {
        __isset.Line8 = true;
        this._Line8 = value;
      }
    }


    /// <summary>
    /// Records which properties have been assigned. All flags start false, and Write uses them,
    /// together with the null checks on slots, to decide what to emit.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ID;
      public bool LevMin;
      public bool LevMax;
      public bool Line1;
      public bool Line2;
      public bool Line3;
      public bool Line4;
      public bool Line5;
      public bool Line6;
      public bool Line7;
      public bool Line8;
    }

    /// <summary>
    /// Leaves every flag false, so writing a fresh instance produces only the stop marker.
    /// </summary>
    public BingoLine() {
    }

    /// <summary>
    /// Decodes fields in whatever order the protocol delivers them, until the stop marker. Nothing
    /// is reset first, so a field missing from the input keeps the value already on the object.
    /// </summary>
    public void Read(TProtocol ip) {
      // Depth is raised here and lowered in the finally block even when a read throws. Each nested
      // BingoLineRewardDecl.Read goes one level deeper, and the shared protocol's counter stays
      // balanced for later calls.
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
                // A known ID that arrives with an unexpected wire type is consumed and discarded.
                // The property and its flag keep their previous state.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16) {
                LevMin = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I16) {
                LevMax = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct) {
                // A fresh instance is created for each decoded slot, so new data replaces a slot
                // already on the object rather than merging into it.
                Line1 = new BingoLineRewardDecl();
                Line1.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Struct) {
                Line2 = new BingoLineRewardDecl();
                Line2.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.Struct) {
                Line3 = new BingoLineRewardDecl();
                Line3.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.Struct) {
                Line4 = new BingoLineRewardDecl();
                Line4.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.Struct) {
                Line5 = new BingoLineRewardDecl();
                Line5.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.Struct) {
                Line6 = new BingoLineRewardDecl();
                Line6.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.Struct) {
                Line7 = new BingoLineRewardDecl();
                Line7.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.Struct) {
                Line8 = new BingoLineRewardDecl();
                Line8.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // An unknown field ID is skipped whole, including any nested struct, so input with
            // extra fields still decodes.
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
    /// Emits flagged fields in ascending ID order, then the stop marker. For example, with only ID
    /// = 7 and LevMin = 10 set, the output is field 1 as I32 7, then field 2 as I16 10, then stop.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        TStruct struc = new TStruct("BingoLine");
        op.WriteStructBegin(struc);
        // One TField is reused for every field. Each block overwrites Name, Type and ID before
        // WriteFieldBegin, so no field inherits a stale value.
        TField field = new TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (__isset.LevMin) {
          field.Name = "LevMin";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(LevMin);
          op.WriteFieldEnd();
        }
        if (__isset.LevMax) {
          field.Name = "LevMax";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(LevMax);
          op.WriteFieldEnd();
        }
        if (__isset.Line1) {
          // Both the flag and a non-null value are needed, so a slot assigned null is left out.
          // The nested Write places the slot's own fields and stop marker inside this field.
          if (Line1 != null) {
            field.Name = "Line1";
            field.Type = TType.Struct;
            field.ID = 4;
            op.WriteFieldBegin(field);
            Line1.Write(op);
            op.WriteFieldEnd();
          }
        }
        if (__isset.Line2) {
          if (Line2 != null) {
            field.Name = "Line2";
            field.Type = TType.Struct;
            field.ID = 5;
            op.WriteFieldBegin(field);
            Line2.Write(op);
            op.WriteFieldEnd();
          }
        }
        if (__isset.Line3) {
          if (Line3 != null) {
            field.Name = "Line3";
            field.Type = TType.Struct;
            field.ID = 6;
            op.WriteFieldBegin(field);
            Line3.Write(op);
            op.WriteFieldEnd();
          }
        }
        if (__isset.Line4) {
          if (Line4 != null) {
            field.Name = "Line4";
            field.Type = TType.Struct;
            field.ID = 7;
            op.WriteFieldBegin(field);
            Line4.Write(op);
            op.WriteFieldEnd();
          }
        }
        if (__isset.Line5) {
          if (Line5 != null) {
            field.Name = "Line5";
            field.Type = TType.Struct;
            field.ID = 8;
            op.WriteFieldBegin(field);
            Line5.Write(op);
            op.WriteFieldEnd();
          }
        }
        if (__isset.Line6) {
          if (Line6 != null) {
            field.Name = "Line6";
            field.Type = TType.Struct;
            field.ID = 9;
            op.WriteFieldBegin(field);
            Line6.Write(op);
            op.WriteFieldEnd();
          }
        }
        if (__isset.Line7) {
          if (Line7 != null) {
            field.Name = "Line7";
            field.Type = TType.Struct;
            field.ID = 10;
            op.WriteFieldBegin(field);
            Line7.Write(op);
            op.WriteFieldEnd();
          }
        }
        if (__isset.Line8) {
          if (Line8 != null) {
            field.Name = "Line8";
            field.Type = TType.Struct;
            field.ID = 11;
            op.WriteFieldBegin(field);
            Line8.Write(op);
            op.WriteFieldEnd();
          }
        }
        // The stop marker is what ends the reading loop on the other side.
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

  }

}
