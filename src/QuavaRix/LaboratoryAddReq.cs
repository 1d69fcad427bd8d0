/*
 * Holds a laboratory reference number, a GrPos and a Direction, and moves them through a Thrift
 * protocol by field ID. Setters raise __isset flags, and Write emits only flagged fields. Read
 * fills only the fields present in the input and skips IDs or wire types it does not expect. Pos
 * is a nested struct, so reading and writing it goes through GrPos's own Read and Write.
 */
using System;
using QuavaRix.Blueprint;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;


namespace QuavaRix
{
  public class LaboratoryAddReq : ReqBase, TBase
  {
    private int _LaboratoryRef;
    private GrPos _Pos;
    private Direction _Direction;
    /// <summary>
    /// A struct of flags that all start false. Write uses it to tell an assigned 0 from a field
    /// that was never set.
    /// </summary>
    private LaboratoryAddReq.Isset __isset;

    public int LaboratoryRef
    {
      get
      {
        return this._LaboratoryRef;
      }
      set
      {
        this.__isset.LaboratoryRef = true;
        this._LaboratoryRef = value;
      }
    }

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
              // LaboratoryRef travels as a plain 32-bit int, and no range is enforced on it.
              if (tfield.Type == TType.I32)
                this.LaboratoryRef = ip.ReadI32();
              else
                TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 2:
              // A type mismatch here is skipped rather than treated as an error, so Pos keeps its
              // earlier value, which is null on a new instance.
              if (tfield.Type == TType.Struct)
              {
                // A new GrPos is assigned before its Read runs, so if that Read throws, Pos holds
                // a partly filled object.
                this.Pos = new GrPos();
                this.Pos.Read(ip);
              }
              else
                TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 3:
              // Any int is accepted and cast to Direction unchecked.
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
        TStruct tstruct = new TStruct(nameof (LaboratoryAddReq));
        op.WriteStructBegin(tstruct);
        // Value-type fields need only their flag; 0 is written like any other value.
        if (this.__isset.LaboratoryRef)
        {
          TField tfield = new TField();
          tfield.Name = nameof (LaboratoryRef);
          tfield.Type = TType.I32;
          tfield.ID = (short) 1;
          op.WriteFieldBegin(tfield);
          op.WriteI32(this.LaboratoryRef);
          op.WriteFieldEnd();
        }
        // Pos needs both its flag and a non-null value, so assigning null sends nothing for field
        // 2.
        if (this.__isset.Pos && this.Pos != null)
        {
          TField tfield = new TField();
          tfield.Name = nameof (Pos);
          tfield.Type = TType.Struct;
          tfield.ID = (short) 2;
          op.WriteFieldBegin(tfield);
          this.Pos.Write(op);
          op.WriteFieldEnd();
        }
        // Direction is sent as its underlying int, which mirrors the cast in Read.
        if (this.__isset.Direction)
        {
          TField tfield = new TField();
          tfield.Name = nameof (Direction);
          tfield.Type = TType.I32;
          tfield.ID = (short) 3;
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
      public bool LaboratoryRef;
      public bool Pos;
      public bool Direction;
    }
  }
}
