/*
 * Wraps a single nested Tree as field 1, and TreeChangeBase can hold it as one of its changes.
 * Read decodes the field when it arrives as a struct and skips anything else. Write emits it only
 * when it was assigned and is non-null, so an empty instance writes nothing but a stop marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TreeChangeAdd : TBase
  {
    private Tree _NewTree;

    public Tree NewTree
    {
      get
      {
        return _NewTree;
      }
      set
      {
        __isset.NewTree = true;
        this._NewTree = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewTree;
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
              if (field.Type == TType.Struct)
              {
                // The Tree is built before reading, so its own Read consumes the nested struct
                // bytes up to that struct's stop marker.
                NewTree = new Tree();
                NewTree.Read(ip);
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
        TStruct struc = new TStruct("TreeChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Assigning null sets the flag, but this check still leaves the field out.
        if (NewTree != null && __isset.NewTree)
        {
          field.Name = "NewTree";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewTree.Write(op);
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
