/*
 * Holds one NPC order record of an integer ID and two 16-bit counts, and converts it to and from a
 * Thrift protocol stream. Setters raise flags in the private Isset struct. Write emits only
 * flagged fields, in ID order, followed by a stop marker, and Read assigns matching fields through
 * those same setters until it meets that marker.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint
{
  /// <summary>
  /// NPC Orders.
  /// </summary>
  public partial class NpcOrder : TBase
  {
    private int _ID;
    private short _LowerCount;
    private short _BoostMultiple;

    /// <summary>
    /// Unique Identifier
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

    /// <summary>
    /// Lower item quantity
    /// </summary>
    public short LowerCount
    {
      get
      {
        return _LowerCount;
      }
      set
      {
        __isset.LowerCount = true;
        this._LowerCount = value;
      }
    }

    /// <summary>
    /// quantity boost multiplier
    /// </summary>
    public short BoostMultiple
    {
      get
      {
        return _BoostMultiple;
      }
      set
      {
        __isset.BoostMultiple = true;
        this._BoostMultiple = value;
      }
    }


    /// <summary>
    /// All flags start false. Only the setters raise them, and Write sends a field only when its
    /// flag is true.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ID;
      public bool LowerCount;
      public bool BoostMultiple;
    }

    public NpcOrder() {
    }

    #region TBase Members
    public void Read (TProtocol ip)
    {
      // The depth counter is restored in the finally block even if reading throws.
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
          // Fields 2 and 3 must arrive as I16. A value sent with any other wire type, I32
          // included, is skipped rather than converted, and the property stays unset.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                ID = ip.ReadI32();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16) {
                // ReadI16 limits the count to the range -32768 to 32767.
                LowerCount = ip.ReadI16();
              }
              else {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I16) {
                BoostMultiple = ip.ReadI16();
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
    /// Flagged fields are written even when their value is 0. Unflagged fields are omitted
    /// entirely, and the stop marker always closes the struct.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("NpcOrder");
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
        if (__isset.LowerCount) {
          field.Name = "LowerCount";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(LowerCount);
          op.WriteFieldEnd();
        }
        if (__isset.BoostMultiple) {
          field.Name = "BoostMultiple";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(BoostMultiple);
          op.WriteFieldEnd();
        }
        // Read's loop exits only when it sees this marker.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    #endregion

  }

}
