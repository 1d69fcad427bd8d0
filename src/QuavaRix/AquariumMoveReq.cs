/*
 * Carries a position and a direction as a Thrift struct with two optional fields: ID 1 is Pos, a
 * nested GrPos struct, and ID 2 is Direction, an enum sent as a 32-bit int. Each setter records in
 * __isset that its field was given a value. Write checks those flags to decide which fields to
 * emit. Read fills the properties through the same setters, so a decoded object re-encodes with
 * the same fields present.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
public class AquariumMoveReq : ReqBase, TBase
{
  private GrPos _Pos;
  private QuavaRix.Blueprint.Direction _Direction;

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


  /// <summary>
  /// Presence flags, one per field. They only ever turn on, through the setters, so assigning a
  /// default value still counts as present.
  /// </summary>
  private Isset __isset;
  private struct Isset {
    public bool Pos;
    public bool Direction;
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
            if (field.Type == TType.Struct) {
              Pos = new GrPos();
              Pos.Read(ip);
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              // The cast accepts any 32-bit value, so a number that matches no Direction member is
              // stored as it is rather than rejected.
              Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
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
      TStruct struc = new TStruct("AquariumMoveReq");
      op.WriteStructBegin(struc);
      TField field = new TField();
      // A Pos set to null keeps its flag on but is skipped here, so the field is simply absent
      // from the output.
      if (__isset.Pos && Pos != null) {
        field.Name = "Pos";
        field.Type = TType.Struct;
        field.ID = 1;
        op.WriteFieldBegin(field);
        Pos.Write(op);
        op.WriteFieldEnd();
      }
      if (__isset.Direction) {
        field.Name = "Direction";
        field.Type = TType.I32;
        field.ID = 2;
        op.WriteFieldBegin(field);
        op.WriteI32((int)Direction);
        op.WriteFieldEnd();
      }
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
