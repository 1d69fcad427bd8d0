/*
 * Describes one mission record and converts it to and from a Thrift struct with field IDs 1
 * through 7, in property order. The record holds a number, an action and an action basis as enums,
 * an action count, two nested Vector2 values named Coin and Exp, and a level limit. Setters mark
 * each property in the Isset flags, Read assigns through the setters, and Write checks the flags,
 * so only assigned or decoded fields are written. The two Vector2 fields rely on Vector2's own
 * Read and Write.
 */
using System;
using Thrift.Protocol;
namespace QuavaRix.Blueprint {
  public class BingoMission : TBase {
    private int _No;
    public int No {
      get {
        return _No;
      }
      set {
        __isset.No = true;
        this._No = value;
      }
    }

    private BingoAction _Action;
    public BingoAction Action {
      get {
        return _Action;
      }
      set {
        __isset.Action = true;
        this._Action = value;
      }
    }

    private BingoActionBasis _ActionBasis;
    public BingoActionBasis ActionBasis {
      get {
        return _ActionBasis;
      }
      set {
        __isset.ActionBasis = true;
        this._ActionBasis = value;
      }
    }

    /// <summary>
    /// ActionCount and LevLimit are shorts that travel as I16, so they cannot hold values beyond
    /// the 16-bit range.
    /// </summary>
    private short _ActionCount;
    public short ActionCount {
      get {
        return _ActionCount;
      }
      set {
        __isset.ActionCount = true;
        this._ActionCount = value;
      }
    }

    /// <summary>
    /// Coin and Exp are references that stay null until they are set or decoded.
    /// </summary>
    private Vector2 _Coin;
    public Vector2 Coin {
      get {
        return _Coin;
      }
      set {
        __isset.Coin = true;
        this._Coin = value;
      }
    }

    private Vector2 _Exp;
    public Vector2 Exp {
      get {
        return _Exp;
      }
      set {
        __isset.Exp = true;
        this._Exp = value;
      }
    }

    private short _LevLimit;
    public short LevLimit {
      get {
        return _LevLimit;
      }
      set {
        __isset.LevLimit = true;
        this._LevLimit = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool No;
      public bool Action;
      public bool ActionBasis;
      public bool ActionCount;
      public bool Coin;
      public bool Exp;
      public bool LevLimit;
    }

    public BingoMission() {
    }

    /// <summary>
    /// Decoding keeps the existing value of any field the input omits. A field with an unknown ID
    /// or the wrong wire type is skipped.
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
                No = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                // Action and ActionBasis are cast from raw ints without a range check, so an
                // undefined enum number passes through unchanged.
                Action = (BingoAction)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                ActionBasis = (BingoActionBasis)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I16) {
                ActionCount = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Struct) {
                // A new Vector2 is created before its Read, so a decoded Coin replaces the old
                // reference instead of updating the old object.
                Coin = new Vector2();
                Coin.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.Struct) {
                Exp = new Vector2();
                Exp.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I16) {
                LevLimit = ip.ReadI16();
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
        // Balances the depth increment even if decoding throws, leaving the shared protocol
        // usable.
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes flagged fields in ID order. For example, with only No = 3, Action and Exp set, the
    /// output is field 1, field 2, then field 6 holding Exp's nested struct, then stop.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        TStruct struc = new TStruct("BingoMission");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.No) {
          field.Name = "No";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(No);
          op.WriteFieldEnd();
        }
        if (__isset.Action) {
          field.Name = "Action";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Action);
          op.WriteFieldEnd();
        }
        if (__isset.ActionBasis) {
          field.Name = "ActionBasis";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)ActionBasis);
          op.WriteFieldEnd();
        }
        if (__isset.ActionCount) {
          field.Name = "ActionCount";
          field.Type = TType.I16;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI16(ActionCount);
          op.WriteFieldEnd();
        }
        if (__isset.Coin) {
          // A Coin set to null is flagged but skipped here, so it is missing from the output just
          // like an unset one.
          if (Coin != null) {
            field.Name = "Coin";
            field.Type = TType.Struct;
            field.ID = 5;
            op.WriteFieldBegin(field);
            Coin.Write(op);
            op.WriteFieldEnd();
          }
        }
        if (__isset.Exp) {
          if (Exp != null) {
            field.Name = "Exp";
            field.Type = TType.Struct;
            field.ID = 6;
            op.WriteFieldBegin(field);
            Exp.Write(op);
            op.WriteFieldEnd();
          }
        }
        if (__isset.LevLimit) {
          field.Name = "LevLimit";
          field.Type = TType.I16;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI16(LevLimit);
          op.WriteFieldEnd();
        }
        // Ends the struct so the reader's loop can stop.
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

  }

}
