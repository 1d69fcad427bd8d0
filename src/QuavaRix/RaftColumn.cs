/*
 * Holds an item reference, an item count and a column number, and moves them through a Thrift
 * protocol. Each property setter also raises a flag in the private Isset struct. Write sends only
 * the flagged fields. Read assigns through the same setters, so a read followed by a write
 * reproduces exactly the fields that arrived. Fields may arrive in any order, because Read
 * dispatches on field ID, not position.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RaftColumn : TBase
  {
    private int _ItemRef;
    /// <summary>
    /// Sent as a 16-bit integer under ID 2, so its range is -32768 to 32767. If a sender encodes
    /// this field with any other wire type, it is skipped on read and left unset.
    /// </summary>
    private short _ItemCount;
    private int _ColumnNo;

    public int ItemRef
    {
      get
      {
        return _ItemRef;
      }
      set
      {
        __isset.ItemRef = true;
        this._ItemRef = value;
      }
    }

    public short ItemCount
    {
      get
      {
        return _ItemCount;
      }
      set
      {
        __isset.ItemCount = true;
        this._ItemCount = value;
      }
    }

    public int ColumnNo
    {
      get
      {
        return _ColumnNo;
      }
      set
      {
        __isset.ColumnNo = true;
        this._ColumnNo = value;
      }
    }

    /// <summary>
    /// Every flag starts false, so a freshly built instance writes nothing but the stop marker
    /// until some property is assigned.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ItemRef;
      public bool ItemCount;
      public bool ColumnNo;
    }

    public void Read(TProtocol ip)
    {
      // Counts nesting on the protocol so that input nested too deeply is refused. The finally
      // block undoes the count even when a read throws part way.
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
          // An ID that matches but carries the wrong wire type is skipped and its flag stays
          // false, so the field counts as absent rather than half read. Unknown IDs are skipped
          // the same way, which keeps the stream aligned.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                ItemRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16)
              {
                ItemCount = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                ColumnNo = ip.ReadI32();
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
        TStruct struc = new TStruct("RaftColumn");
        op.WriteStructBegin(struc);
        // One TField is reused for all fields. Each block overwrites the name, type and ID before
        // writing, so nothing stale carries over from the previous field.
        TField field = new TField();
        if (__isset.ItemRef)
        {
          field.Name = "ItemRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.ItemCount)
        {
          field.Name = "ItemCount";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(ItemCount);
          op.WriteFieldEnd();
        }
        if (__isset.ColumnNo)
        {
          field.Name = "ColumnNo";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(ColumnNo);
          op.WriteFieldEnd();
        }
        // The stop marker ends the field list, and the reader's loop exits only when it sees it.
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
