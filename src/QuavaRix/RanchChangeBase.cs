/*
 * Holds up to four change entries (add, move, remove, state) and moves them to and from a Thrift
 * protocol as struct fields 1 to 4. Each property setter also raises a flag in the private Isset
 * struct. Write consults that flag together with a null check to decide which fields appear. Read
 * sets the flags as a side effect of assigning through the properties. Nested entries are handled
 * by passing the same protocol to that entry's own Read or Write, which must run while the stream
 * sits inside this struct's field.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  /// <summary>
  /// Nothing here limits the instance to one filled slot: Write emits every slot that is both
  /// flagged and non-null, in ascending ID order, and Read fills whichever IDs arrive.
  /// </summary>
  public class RanchChangeBase : TBase
  {
    private RanchChangeAdd _RanchChangeAdd;
    private RanchChangeMove _RanchChangeMove;
    private RanchChangeRemove _RanchChangeRemove;
    private RanchChangeState _RanchChangeState;

    public RanchChangeAdd RanchChangeAdd
    {
      get
      {
        return _RanchChangeAdd;
      }
      // The flag is raised even when value is null; Write's null check then keeps the field off
      // the wire, so assigning null produces the same output as never assigning.
      set
      {
        __isset.RanchChangeAdd = true;
        this._RanchChangeAdd = value;
      }
    }

    public RanchChangeMove RanchChangeMove
    {
      get
      {
        return _RanchChangeMove;
      }
      set
      {
        __isset.RanchChangeMove = true;
        this._RanchChangeMove = value;
      }
    }

    public RanchChangeRemove RanchChangeRemove
    {
      get
      {
        return _RanchChangeRemove;
      }
      set
      {
        __isset.RanchChangeRemove = true;
        this._RanchChangeRemove = value;
      }
    }

    public RanchChangeState RanchChangeState
    {
      get
      {
        return _RanchChangeState;
      }
      set
      {
        __isset.RanchChangeState = true;
        this._RanchChangeState = value;
      }
    }

    /// <summary>
    /// All flags start false, so a new instance with nothing assigned writes only the stop marker.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool RanchChangeAdd;
      public bool RanchChangeMove;
      public bool RanchChangeRemove;
      public bool RanchChangeState;
    }

    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally, so the protocol's depth count returns to its earlier
      // value even if decoding throws partway; the protocol uses this count to limit how deeply
      // structs nest.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // Stop marks the end of this struct's fields; without the break the loop would go on
          // reading the enclosing struct's data.
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct)
              {
                // A repeated ID 1 replaces the earlier object instead of merging into it.
                RanchChangeAdd = new RanchChangeAdd();
                RanchChangeAdd.Read(ip);
              }
              else
              {
                // A known ID with the wrong wire type is skipped, leaving the property and its
                // flag as they were.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                RanchChangeMove = new RanchChangeMove();
                RanchChangeMove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                RanchChangeRemove = new RanchChangeRemove();
                RanchChangeRemove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                RanchChangeState = new RanchChangeState();
                RanchChangeState.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown IDs are consumed and discarded, so a sender with extra fields still
              // decodes.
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
        TStruct struc = new TStruct("RanchChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (RanchChangeAdd != null && __isset.RanchChangeAdd)
        {
          field.Name = "RanchChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          RanchChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (RanchChangeMove != null && __isset.RanchChangeMove)
        {
          field.Name = "RanchChangeMove";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          RanchChangeMove.Write(op);
          op.WriteFieldEnd();
        }
        if (RanchChangeRemove != null && __isset.RanchChangeRemove)
        {
          field.Name = "RanchChangeRemove";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          RanchChangeRemove.Write(op);
          op.WriteFieldEnd();
        }
        if (RanchChangeState != null && __isset.RanchChangeState)
        {
          field.Name = "RanchChangeState";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          RanchChangeState.Write(op);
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
