/*
 * Describes one Tree record of TreeNo, TreeRef, a GrPos Pos, a TreeState, a FruitAt time and a
 * RemainCount, and moves it across a Thrift protocol. Each setter flags its field in __isset.
 * Write sends flagged fields under ids 1 to 6 through a single reused TField, and Read assigns
 * through the setters, handing the nested Pos struct to GrPos.Read on the same protocol. FruitAt
 * is carried as DateTime ticks in an I64, and State as the enum's int value.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using System;

namespace QuavaRix
{
  public class Tree : TBase
  {
    private int _TreeNo;
    private int _TreeRef;
    private GrPos _Pos;
    private TreeState _State;
    private DateTime _FruitAt;
    private short _RemainCount;
    /// <summary>
    /// One flag per property, all false for a new instance; Write consults these, not the property
    /// values, to decide what to send.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool TreeNo;
      public bool TreeRef;
      public bool Pos;
      public bool State;
      public bool FruitAt;
      public bool RemainCount;
    }

    public int TreeNo
    {
      get
      {
        return _TreeNo;
      }
      set
      {
        __isset.TreeNo = true;
        this._TreeNo = value;
      }
    }

    public int TreeRef
    {
      get
      {
        return _TreeRef;
      }
      set
      {
        __isset.TreeRef = true;
        this._TreeRef = value;
      }
    }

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

    public TreeState State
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

    public DateTime FruitAt
    {
      get
      {
        return _FruitAt;
      }
      set
      {
        __isset.FruitAt = true;
        this._FruitAt = value;
      }
    }

    public short RemainCount
    {
      get
      {
        return _RemainCount;
      }
      set
      {
        __isset.RemainCount = true;
        this._RemainCount = value;
      }
    }

    public void Read (TProtocol ip)
    {
      // Raised before reading and lowered in finally, so the count comes back down even when
      // GrPos.Read or any other read throws.
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          // Fields may arrive in any order; each case checks the wire type before reading and
          // otherwise skips the value.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                TreeNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                TreeRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct) {
                // A fresh GrPos replaces any earlier one, then reads its own nested struct from
                // the same stream.
                Pos = new GrPos();
                Pos.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                // The int is cast straight to TreeState, so a number with no named member is kept
                // as is.
                State = (TreeState)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I64) {
                // Rebuilt from raw ticks with Kind Unspecified; a tick count outside DateTime's
                // range throws ArgumentOutOfRangeException.
                FruitAt = new DateTime(ip.ReadI64());
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I16) {
                // RemainCount is short, read only from I16, so it holds values from -32768 to
                // 32767.
                RemainCount = ip.ReadI16();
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("Tree");
        op.WriteStructBegin(struc);
        // One TField serves all six fields; each is set in full and written before the next block
        // changes it.
        TField field = new TField();
        if (this.__isset.TreeNo) {
          field.Name = "TreeNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(TreeNo);
          op.WriteFieldEnd();
        }
        if (this.__isset.TreeRef) {
          field.Name = "TreeRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(TreeRef);
          op.WriteFieldEnd();
        }
        if (this.__isset.Pos) {
          // Pos needs both checks: assigning null raises the flag, and Pos.Write on null would
          // throw, so field 3 is then left out.
          if (Pos != null) {
            field.Name = "Pos";
            field.Type = TType.Struct;
            field.ID = 3;
            op.WriteFieldBegin(field);
            Pos.Write(op);
            op.WriteFieldEnd();
          }
        }
        if (this.__isset.State) {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          // Sent as the enum's underlying int, which is what the cast in Read expects.
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (this.__isset.FruitAt) {
          field.Name = "FruitAt";
          field.Type = TType.I64;
          field.ID = 5;
          op.WriteFieldBegin(field);
          // Only Ticks are sent, so FruitAt's Kind is lost; DateTime.MinValue goes out as 0.
          op.WriteI64(FruitAt.Ticks);
          op.WriteFieldEnd();
        }
        if (this.__isset.RemainCount) {
          field.Name = "RemainCount";
          field.Type = TType.I16;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI16(RemainCount);
          op.WriteFieldEnd();
        }
        // The stop marker ends the field loop in Read; without it the reader would take the
        // following bytes as a field header.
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
