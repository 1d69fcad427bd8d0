/*
 * Describes a tree move: an integer TreeNo (ID 1) and a GrPos (ID 2). Setters flag the fields, and
 * Read assigns them by ID while skipping unknown or mistyped fields. Write emits the flagged
 * fields in ID order, followed by a stop marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TreeChangeMove : TBase
  {
    /// <summary>
    /// This is a value-type field, so an assigned 0 can be told apart from the default 0 only
    /// through the Isset flag.
    /// </summary>
    private int _TreeNo;
    private GrPos _Pos;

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

    private Isset __isset;
    private struct Isset
    {
      public bool TreeNo;
      public bool Pos;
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
          switch (field.ID)
          {
            case 1:
              // Example: if ID 1 arrives as a string it is skipped, so on a fresh object TreeNo
              // stays 0 with its flag unset.
              if (field.Type == TType.I32)
              {
                TreeNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // Replaces any earlier Pos reference rather than updating the old object in place.
                Pos = new GrPos();
                Pos.Read(ip);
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
        TStruct struc = new TStruct("TreeChangeMove");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Sent whenever it has been assigned, so an explicit TreeNo of 0 still goes on the wire.
        if (__isset.TreeNo)
        {
          field.Name = "TreeNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(TreeNo);
          op.WriteFieldEnd();
        }
        // Pos needs both the flag and a non-null reference before it is written.
        if (Pos != null && __isset.Pos)
        {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        // The closing marker that ends the reader's field loop.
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
