/*
 * Holds a field decoration change as five optional nested structs (move, remove, remove by ref,
 * add and remove all) at IDs 1 to 5, each of which reads and writes itself. Nothing here limits
 * the object to one filled slot: Read fills every slot present in the stream, and Write emits
 * every flagged, non-null slot in ID order. It serves as the element type of the change lists in
 * FieldDecoAddAck and FieldDecoChangeNoti, so a change reaches the wire nested inside one of those
 * lists.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FieldDecoChangeBase : TBase
  {
    private FieldDecoChangeMove _FieldDecoChangeMove;
    private FieldDecoChangeRemove _FieldDecoChangeRemove;
    private FieldDecoChangeRemoveByRef _FieldDecoChangeRemoveByRef;
    private FieldDecoChangeAdd _FieldDecoChangeAdd;
    private FieldDecoChangeRemoveAll _FieldDecoChangeRemoveAll;

    public FieldDecoChangeMove FieldDecoChangeMove
    {
      get
      {
        return _FieldDecoChangeMove;
      }
      set
      {
        __isset.FieldDecoChangeMove = true;
        this._FieldDecoChangeMove = value;
      }
    }

    public FieldDecoChangeRemove FieldDecoChangeRemove
    {
      get
      {
        return _FieldDecoChangeRemove;
      }
      set
      {
        __isset.FieldDecoChangeRemove = true;
        this._FieldDecoChangeRemove = value;
      }
    }

    public FieldDecoChangeRemoveByRef FieldDecoChangeRemoveByRef
    {
      get
      {
        return _FieldDecoChangeRemoveByRef;
      }
      set
      {
        __isset.FieldDecoChangeRemoveByRef = true;
        this._FieldDecoChangeRemoveByRef = value;
      }
    }

    public FieldDecoChangeAdd FieldDecoChangeAdd
    {
      get
      {
        return _FieldDecoChangeAdd;
      }
      set
      {
        __isset.FieldDecoChangeAdd = true;
        this._FieldDecoChangeAdd = value;
      }
    }

    public FieldDecoChangeRemoveAll FieldDecoChangeRemoveAll
    {
      get
      {
        return _FieldDecoChangeRemoveAll;
      }
      set
      {
        __isset.FieldDecoChangeRemoveAll = true;
        this._FieldDecoChangeRemoveAll = value;
      }
    }

    /// <summary>
    /// A slot counts as set only through its setter. Assigning null still sets the flag, but
    /// Write's null checks leave such a slot out.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool FieldDecoChangeMove;
      public bool FieldDecoChangeRemove;
      public bool FieldDecoChangeRemoveByRef;
      public bool FieldDecoChangeAdd;
      public bool FieldDecoChangeRemoveAll;
    }

    public void Read(TProtocol ip)
    {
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
          // Every case expects wire type Struct; any other type at a known ID is skipped and
          // leaves that slot as it was. For example, a stream with an add change at field 4 and a
          // move at field 1 fills both FieldDecoChangeAdd and FieldDecoChangeMove.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct)
              {
                // Each slot gets a new object before its Read runs, so a repeated ID replaces the
                // earlier slot rather than merging into it.
                FieldDecoChangeMove = new FieldDecoChangeMove();
                FieldDecoChangeMove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                FieldDecoChangeRemove = new FieldDecoChangeRemove();
                FieldDecoChangeRemove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                FieldDecoChangeRemoveByRef = new FieldDecoChangeRemoveByRef();
                FieldDecoChangeRemoveByRef.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                FieldDecoChangeAdd = new FieldDecoChangeAdd();
                FieldDecoChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Struct)
              {
                FieldDecoChangeRemoveAll = new FieldDecoChangeRemoveAll();
                FieldDecoChangeRemoveAll.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Lets a stream with a sixth or later slot still be read; the extra slot is
              // discarded and is not written back.
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        // Runs even when a nested Read throws, so the depth counter stays balanced for the
        // protocol's later use.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FieldDecoChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Slots are written in ID order 1 to 5 whatever order they were read in. Read matches by
        // ID, so the reordering does not change what a reader gets.
        if (FieldDecoChangeMove != null && __isset.FieldDecoChangeMove)
        {
          field.Name = "FieldDecoChangeMove";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          FieldDecoChangeMove.Write(op);
          op.WriteFieldEnd();
        }
        if (FieldDecoChangeRemove != null && __isset.FieldDecoChangeRemove)
        {
          field.Name = "FieldDecoChangeRemove";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          FieldDecoChangeRemove.Write(op);
          op.WriteFieldEnd();
        }
        if (FieldDecoChangeRemoveByRef != null && __isset.FieldDecoChangeRemoveByRef)
        {
          field.Name = "FieldDecoChangeRemoveByRef";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          FieldDecoChangeRemoveByRef.Write(op);
          op.WriteFieldEnd();
        }
        if (FieldDecoChangeAdd != null && __isset.FieldDecoChangeAdd)
        {
          field.Name = "FieldDecoChangeAdd";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          FieldDecoChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (FieldDecoChangeRemoveAll != null && __isset.FieldDecoChangeRemoveAll)
        {
          field.Name = "FieldDecoChangeRemoveAll";
          field.Type = TType.Struct;
          field.ID = 5;
          op.WriteFieldBegin(field);
          FieldDecoChangeRemoveAll.Write(op);
          op.WriteFieldEnd();
        }
        // With no slot set, the struct is just begin, Stop and end, which Read turns back into an
        // object with every slot null.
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
