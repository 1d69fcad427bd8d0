/*
 * Holds one decoration-item change as three optional struct fields: an add (ID 1), a move (ID 2)
 * and a remove (ID 3). Read walks the incoming fields until a Stop marker and assigns each
 * recognised struct through its setter, which also marks it present; fields with unknown IDs or
 * unexpected wire types are skipped. Write emits every member that is both marked and non-null, in
 * ID order. Neither method limits how many of the three may be present at once.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DecoItemChangeBase : TBase
  {
    private DecoItemChangeAdd _DecoItemChangeAdd;
    private DecoItemChangeMove _DecoItemChangeMove;
    private DecoItemChangeRemove _DecoItemChangeRemove;

    public DecoItemChangeAdd DecoItemChangeAdd
    {
      get
      {
        return _DecoItemChangeAdd;
      }
      set
      {
        __isset.DecoItemChangeAdd = true;
        this._DecoItemChangeAdd = value;
      }
    }

    public DecoItemChangeMove DecoItemChangeMove
    {
      get
      {
        return _DecoItemChangeMove;
      }
      set
      {
        __isset.DecoItemChangeMove = true;
        this._DecoItemChangeMove = value;
      }
    }

    public DecoItemChangeRemove DecoItemChangeRemove
    {
      get
      {
        return _DecoItemChangeRemove;
      }
      set
      {
        __isset.DecoItemChangeRemove = true;
        this._DecoItemChangeRemove = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool DecoItemChangeAdd;
      public bool DecoItemChangeMove;
      public bool DecoItemChangeRemove;
    }

    public void Read(TProtocol ip)
    {
      // Entering a nested struct raises the protocol's recursion depth, and the finally block
      // lowers it again so the counter stays balanced even when a read throws partway through.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          // Matching uses only the field ID and wire type and never the field name, so renumbering
          // a field changes what is decoded while the names written in Write play no part here.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct)
              {
                DecoItemChangeAdd = new DecoItemChangeAdd();
                DecoItemChangeAdd.Read(ip);
              }
              else
              {
                // A known ID with the wrong wire type is skipped whole rather than failing,
                // leaving that property and its flag untouched.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                DecoItemChangeMove = new DecoItemChangeMove();
                DecoItemChangeMove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                DecoItemChangeRemove = new DecoItemChangeRemove();
                DecoItemChangeRemove.Read(ip);
              }
              else
              {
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
        TStruct struc = new TStruct("DecoItemChangeBase");
        op.WriteStructBegin(struc);
        // One TField instance is reused for every emitted field, and each block overwrites Name,
        // Type and ID before WriteFieldBegin.
        TField field = new TField();
        if (DecoItemChangeAdd != null && __isset.DecoItemChangeAdd)
        {
          field.Name = "DecoItemChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          DecoItemChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (DecoItemChangeMove != null && __isset.DecoItemChangeMove)
        {
          field.Name = "DecoItemChangeMove";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          DecoItemChangeMove.Write(op);
          op.WriteFieldEnd();
        }
        if (DecoItemChangeRemove != null && __isset.DecoItemChangeRemove)
        {
          field.Name = "DecoItemChangeRemove";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          DecoItemChangeRemove.Write(op);
          op.WriteFieldEnd();
        }
        // The Stop marker is always written, even when no member is set, so an empty instance
        // becomes a struct with no fields and reads back with all three properties null.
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
