/*
 * Holds the state of a single laboratory: an int reference, a GrPos position, a direction, a
 * LaboratoryState and a DateTime, under field IDs 1 to 5. It moves this state to and from a Thrift
 * protocol. The setters flag each property in Isset. Write sends only flagged fields, and Pos only
 * when it is also non-null. Read dispatches on field ID, stores values through the setters and
 * skips unknown or mistyped fields. BuildAt travels as DateTime ticks in an I64 field.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 研究所の構成をあらわします。
  /// </summary>
  [Serializable]
  public class Laboratory : TBase
  {
    private int _LaboratoryRef;
    public int LaboratoryRef
    {
      get
      {
        return _LaboratoryRef;
      }
      set
      {
        __isset.LaboratoryRef = true;
        this._LaboratoryRef = value;
      }
    }

    /// <summary>
    /// Nested struct. Assigning null flags it, but Write then leaves it out.
    /// </summary>
    private GrPos _Pos;
    /// <summary>
    /// 建設地点のA番地です
    /// </summary>
    public GrPos Pos
    {
      get
      {
        return _Pos;
      }
      set
      {
        __isset.Pos = true;
        this._Pos = value;
      }
    }

    private QuavaRix.Blueprint.Direction _Direction;
    public QuavaRix.Blueprint.Direction Direction
    {
      get
      {
        return _Direction;
      }
      set
      {
        __isset.Direction = true;
        this._Direction = value;
      }
    }

    private LaboratoryState _State;
    /// <summary>
    /// 研究所棟のステータスです
    /// </summary>
    public LaboratoryState State
    {
      get
      {
        return _State;
      }
      set
      {
        __isset.State = true;
        this._State = value;
      }
    }

    /// <summary>
    /// Only the tick count goes on the wire, not the DateTimeKind.
    /// </summary>
    private System.DateTime _BuildAt;
    /// <summary>
    /// 建設完成日時です
    /// </summary>
    public System.DateTime BuildAt
    {
      get
      {
        return _BuildAt;
      }
      set
      {
        __isset.BuildAt = true;
        this._BuildAt = value;
      }
    }


    /// <summary>
    /// One flag per property. Only the setters raise them, and received fields are flagged because
    /// Read goes through those setters.
    /// </summary>
    private Isset __isset;
    [Serializable]
    private struct Isset {
      public bool LaboratoryRef;
      public bool Pos;
      public bool Direction;
      public bool State;
      public bool BuildAt;
    }

    public Laboratory() {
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
              if (field.Type == TType.I32) {
                LaboratoryRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                // Each occurrence of field 2 creates a new GrPos and lets it read its own nested
                // struct, replacing any earlier Pos.
                Pos = new GrPos();
                Pos.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                // Cast straight from the int read, so values the enum does not declare are kept.
                State = (LaboratoryState)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I64) {
                // new DateTime(long) keeps the ticks but returns Kind Unspecified, so a Utc or
                // Local value written by Write comes back unmarked. Tick counts outside DateTime's
                // range throw ArgumentOutOfRangeException instead of being skipped.
                BuildAt = new System.DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("Laboratory");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.LaboratoryRef) {
          field.Name = "LaboratoryRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(LaboratoryRef);
          op.WriteFieldEnd();
        }
        // Both the null check and the flag are required, so an assigned null Pos is treated as
        // absent.
        if (Pos != null && __isset.Pos) {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.Direction) {
          field.Name = "Direction";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Direction);
          op.WriteFieldEnd();
        }
        // Written whenever assigned, including the enum's default value.
        if (__isset.State) {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (__isset.BuildAt) {
          field.Name = "BuildAt";
          field.Type = TType.I64;
          field.ID = 5;
          op.WriteFieldBegin(field);
          // Ticks are 100-nanosecond units counted from DateTime's minimum. Read rebuilds the
          // value from this same count, so the precision is kept exactly.
          op.WriteI64(BuildAt.Ticks);
          op.WriteFieldEnd();
        }
        // Ends the struct so Read's loop stops. Unflagged fields are simply missing.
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
