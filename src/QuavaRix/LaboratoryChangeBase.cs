/*
 * Holds up to three optional nested change structs: an add, a state change and a move. These are
 * fields 1 to 3, and each is read and written through its own type's Read and Write. Setters raise
 * __isset flags, and Write emits each flagged, non-null member. The code places no limit on how
 * many of the three are set at once. Read fills whichever IDs arrive, and skips unknown IDs and
 * mismatched wire types.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;


namespace QuavaRix
{
  public class LaboratoryChangeBase : TBase
  {
    private LaboratoryChangeAdd _LaboratoryChangeAdd;
    private LaboratoryChangeState _LaboratoryChangeState;
    private LaboratoryChangeMove _LaboratoryChangeMove;
    /// <summary>
    /// Each flag is tied to one nested member, and Write checks the flag together with a null test.
    /// </summary>
    private LaboratoryChangeBase.Isset __isset;

    public LaboratoryChangeAdd LaboratoryChangeAdd
    {
      get
      {
        return this._LaboratoryChangeAdd;
      }
      set
      {
        this.__isset.LaboratoryChangeAdd = true;
        this._LaboratoryChangeAdd = value;
      }
    }

    public LaboratoryChangeState LaboratoryChangeState
    {
      get
      {
        return this._LaboratoryChangeState;
      }
      set
      {
        this.__isset.LaboratoryChangeState = true;
        this._LaboratoryChangeState = value;
      }
    }

    public LaboratoryChangeMove LaboratoryChangeMove
    {
      get
      {
        return this._LaboratoryChangeMove;
      }
      set
      {
        this.__isset.LaboratoryChangeMove = true;
        this._LaboratoryChangeMove = value;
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
          // The input decides which members get filled. A change that carries only field 3 leaves
          // LaboratoryChangeAdd and LaboratoryChangeState null on a new instance.
          switch (tfield.ID)
          {
            case 1:
              if (tfield.Type == TType.Struct)
              {
                // The nested object is assigned before its Read runs, so a failure inside it
                // leaves that member set to a partial object.
                this.LaboratoryChangeAdd = new LaboratoryChangeAdd();
                this.LaboratoryChangeAdd.Read(ip);
              }
              else
                TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 2:
              if (tfield.Type == TType.Struct)
              {
                this.LaboratoryChangeState = new LaboratoryChangeState();
                this.LaboratoryChangeState.Read(ip);
              }
              else
                TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 3:
              if (tfield.Type == TType.Struct)
              {
                this.LaboratoryChangeMove = new LaboratoryChangeMove();
                this.LaboratoryChangeMove.Read(ip);
              }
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
        TStruct tstruct = new TStruct(nameof (LaboratoryChangeBase));
        op.WriteStructBegin(tstruct);
        // Members are written in ID order 1, 2, 3. Read does not depend on this order because it
        // dispatches on each field's ID.
        if (this.__isset.LaboratoryChangeAdd && this.LaboratoryChangeAdd != null)
        {
          TField tfield = new TField();
          tfield.Name = "LaboratoryChangeAdd";
          tfield.Type = TType.Struct;
          tfield.ID = (short) 1;
          op.WriteFieldBegin(tfield);
          this.LaboratoryChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (this.__isset.LaboratoryChangeState && this.LaboratoryChangeState != null)
        {
          TField tfield = new TField();
          tfield.Name = "LaboratoryChangeState";
          tfield.Type = TType.Struct;
          tfield.ID = (short) 2;
          op.WriteFieldBegin(tfield);
          this.LaboratoryChangeState.Write(op);
          op.WriteFieldEnd();
        }
        if (this.__isset.LaboratoryChangeMove && this.LaboratoryChangeMove != null)
        {
          TField tfield = new TField();
          tfield.Name = "LaboratoryChangeMove";
          tfield.Type = TType.Struct;
          tfield.ID = (short) 3;
          op.WriteFieldBegin(tfield);
          this.LaboratoryChangeMove.Write(op);
          op.WriteFieldEnd();
        }
        // Without the stop marker, a reader's field loop would run past this struct into whatever
        // follows it.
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
      public bool LaboratoryChangeAdd;
      public bool LaboratoryChangeState;
      public bool LaboratoryChangeMove;
    }
  }
}
