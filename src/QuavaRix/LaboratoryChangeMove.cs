/*
 * Holds a GrPos and a Direction and moves them through a Thrift protocol as fields 1 and 2.
 * Setters raise __isset flags, and Write emits only flagged fields. Pos also needs a non-null
 * value to be written. Read fills the fields present in the input and hands Pos to GrPos's own
 * Read.
 */
using System;
using QuavaRix.Blueprint;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;


namespace QuavaRix
{
  public class LaboratoryChangeMove : TBase
  {
    private GrPos _Pos;
    private Direction _Direction;
    /// <summary>
    /// A struct of flags that all start false, so Direction is sent only after an explicit
    /// assignment, even an assignment of 0.
    /// </summary>
    private LaboratoryChangeMove.Isset __isset;

    public GrPos Pos
    {
      get
      {
        return this._Pos;
      }
      set
      {
        this.__isset.Pos = true;
        this._Pos = value;
      }
    }

    public Direction Direction
    {
      get
      {
        return this._Direction;
      }
      set
      {
        this.__isset.Direction = true;
        this._Direction = value;
      }
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField tfield = ip.ReadFieldBegin();
          if (tfield.Type == TType.Stop)
            break;
          switch (tfield.ID)
          {
            case 1:
              // Pos must arrive with the struct wire type; anything else is skipped and Pos keeps
              // its prior value.
              if (tfield.Type == TType.Struct)
              {
                this.Pos = new GrPos();
                this.Pos.Read(ip);
              }
              else
                TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 2:
              // The int is cast to Direction with no range check.
              if (tfield.Type == TType.I32)
                this.Direction = (Direction) ip.ReadI32();
              else
                TProtocolUtil.Skip(ip, tfield.Type);
              break;
            default:
              TProtocolUtil.Skip(ip, tfield.Type);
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
        TStruct tstruct = new TStruct(nameof (LaboratoryChangeMove));
        op.WriteStructBegin(tstruct);
        // A null Pos is left out even when flagged, so a reader gets no field 1 at all.
        if (this.__isset.Pos && this.Pos != null)
        {
          TField tfield = new TField();
          tfield.Name = nameof (Pos);
          tfield.Type = TType.Struct;
          tfield.ID = (short) 1;
          op.WriteFieldBegin(tfield);
          this.Pos.Write(op);
          op.WriteFieldEnd();
        }
        // Direction is written as its underlying int whenever its flag is set.
        if (this.__isset.Direction)
        {
          TField tfield = new TField();
          tfield.Name = nameof (Direction);
          tfield.Type = TType.I32;
          tfield.ID = (short) 2;
          op.WriteFieldBegin(tfield);
          op.WriteI32((int) this.Direction);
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

    private struct Isset
    {
      public bool Pos;
      public bool Direction;
    }
  }
}
