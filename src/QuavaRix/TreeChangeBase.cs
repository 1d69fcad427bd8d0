/*
 * Holds one tree change as up to four optional nested structs: remove (ID 1), state (ID 2), add
 * (ID 3) and move (ID 4). It is the element type of TreeAddAck's change list, whose Read creates
 * one instance per list entry and calls this Read. Each setter flags its slot, and Read fills
 * whichever slots appear on the wire. Write emits every slot that is both flagged and non-null, in
 * ID order. Nothing here records which kind was chosen; the kind shows only through which
 * properties are non-null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TreeChangeBase : TBase
  {
    /// <summary>
    /// The four slots are independent, and setting one does not clear the others, so more than one
    /// can be present and Write sends every one that is.
    /// </summary>
    private TreeChangeRemove _TreeChangeRemove;
    private TreeChangeState _TreeChangeState;
    private TreeChangeAdd _TreeChangeAdd;
    private TreeChangeMove _TreeChangeMove;

    public TreeChangeRemove TreeChangeRemove
    {
      get
      {
        return _TreeChangeRemove;
      }
      set
      {
        __isset.TreeChangeRemove = true;
        this._TreeChangeRemove = value;
      }
    }

    public TreeChangeState TreeChangeState
    {
      get
      {
        return _TreeChangeState;
      }
      set
      {
        __isset.TreeChangeState = true;
        this._TreeChangeState = value;
      }
    }

    public TreeChangeAdd TreeChangeAdd
    {
      get
      {
        return _TreeChangeAdd;
      }
      set
      {
        __isset.TreeChangeAdd = true;
        this._TreeChangeAdd = value;
      }
    }

    public TreeChangeMove TreeChangeMove
    {
      get
      {
        return _TreeChangeMove;
      }
      set
      {
        __isset.TreeChangeMove = true;
        this._TreeChangeMove = value;
      }
    }

    /// <summary>
    /// A flag becomes true only through its setter, and that includes the assignments Read makes.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool TreeChangeRemove;
      public bool TreeChangeState;
      public bool TreeChangeAdd;
      public bool TreeChangeMove;
    }

    public void Read(TProtocol ip)
    {
      // The depth count grows by one here and again in each nested change's Read, so every level
      // of nesting counts toward the protocol's limit.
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
          // Only the numeric ID and the wire type choose the slot; the field name plays no part in
          // decoding.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct)
              {
                // Example: a stream holding only field 3 as a struct fills TreeChangeAdd and
                // leaves Remove, State and Move null.
                TreeChangeRemove = new TreeChangeRemove();
                TreeChangeRemove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                TreeChangeState = new TreeChangeState();
                TreeChangeState.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                TreeChangeAdd = new TreeChangeAdd();
                TreeChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                TreeChangeMove = new TreeChangeMove();
                TreeChangeMove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // An ID outside 1 to 4 is skipped whole, so the remaining fields still decode.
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
        TStruct struc = new TStruct("TreeChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Each slot follows the same rule, flagged and non-null, so an instance with nothing
        // assigned writes only the stop marker.
        if (TreeChangeRemove != null && __isset.TreeChangeRemove)
        {
          field.Name = "TreeChangeRemove";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          TreeChangeRemove.Write(op);
          op.WriteFieldEnd();
        }
        if (TreeChangeState != null && __isset.TreeChangeState)
        {
          field.Name = "TreeChangeState";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          TreeChangeState.Write(op);
          op.WriteFieldEnd();
        }
        if (TreeChangeAdd != null && __isset.TreeChangeAdd)
        {
          field.Name = "TreeChangeAdd";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          TreeChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (TreeChangeMove != null && __isset.TreeChangeMove)
        {
          field.Name = "TreeChangeMove";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          TreeChangeMove.Write(op);
          op.WriteFieldEnd();
        }
        // Ends the struct, so the reader's loop stops at the right place, whether here or inside a
        // list element.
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
