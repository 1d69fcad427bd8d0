/*
 * Returns a TreeResult in field 1 and a list of TreeChangeBase records in field 2, using the same
 * layout as TreeMoveAck under its own struct name. Read loops over incoming fields until Stop and
 * keeps a field only when both its ID and its wire type match. Anything else goes to
 * TProtocolUtil.Skip, so unknown or mistyped fields are consumed without failing. Write emits the
 * flagged fields in ID order, then the Stop marker.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TreeRemoveAck : AckBase, TBase
  {
    private TreeResult _Result;
    private List<TreeChangeBase> _TreeChangeList;

    public TreeResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<TreeChangeBase> TreeChangeList
    {
      get
      {
        return _TreeChangeList;
      }
      set
      {
        __isset.TreeChangeList = true;
        this._TreeChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool TreeChangeList;
    }

    public void Read(TProtocol ip)
    {
      // The depth counter is raised before any nested TreeChangeBase reads and lowered in finally,
      // so an exception part-way through the list still leaves the protocol's count balanced.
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
              if (field.Type == TType.I32)
              {
                Result = (TreeResult)ip.ReadI32();
              }
              else
              {
                // If field 1 arrives with a type other than I32, it is skipped, and Result and its
                // flag stay as they were.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List)
              {
                {
                  // The list is built element by element from the header count. A count of zero
                  // yields an empty, non-null list, which Write would later send back as a
                  // zero-length list.
                  TreeChangeList = new List<TreeChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    TreeChangeBase _elem1 = new TreeChangeBase();
                    _elem1.Read(ip);
                    TreeChangeList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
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
        TStruct struc = new TStruct("TreeRemoveAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The enum is sent as its underlying integer, which matches the I32 read path.
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (TreeChangeList != null && __isset.TreeChangeList)
        {
          field.Name = "TreeChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TreeChangeList.Count));
            foreach (TreeChangeBase _iter2 in TreeChangeList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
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
