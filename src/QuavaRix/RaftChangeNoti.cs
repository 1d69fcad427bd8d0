/*
 * Carries a batch of RaftChangeBase records as a Thrift list under field ID 1. Read allocates a
 * fresh list, takes the element count from the list header, and asks each new element to read
 * itself from the same protocol. Write writes a header with the struct element type and the count,
 * then writes each element in list order.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class RaftChangeNoti : NotiBase, Thrift.Protocol.TBase
  {
    private List<RaftChangeBase> _RaftChangeList;
    private Isset __isset;
    public List<RaftChangeBase> RaftChangeList
    {
      get
      {
        return _RaftChangeList;
      }
      set
      {
        __isset.RaftChangeList = true;
        this._RaftChangeList = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.List) {
                {
                  // A new list is allocated on each read of field 1, so a repeated field replaces
                  // the earlier list instead of appending to it.
                  RaftChangeList = new List<RaftChangeBase>();
                  TList _list0 = ip.ReadListBegin();
                  // The header's count alone decides how many elements are read, so a successful
                  // read yields exactly that many entries.
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    RaftChangeBase _elem2;
                    _elem2 = new QuavaRix.RaftChangeBase();
                    _elem2.Read(ip);
                    RaftChangeList.Add(_elem2);
                  }
                  ip.ReadListEnd();
                }
              } else { 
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

    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RaftChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An empty list is not written at all, so after a round trip the receiver sees
        // RaftChangeList as null and unset rather than as an empty list.
        if (__isset.RaftChangeList && RaftChangeList != null && RaftChangeList.Count >  0) {
          field.Name = "RaftChangeList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The count goes into the header before the loop runs, so the list must not change
            // during Write or the header would disagree with the elements that follow.
            op.WriteListBegin(new TList(TType.Struct, RaftChangeList.Count));
            foreach (RaftChangeBase _iter3 in RaftChangeList)
            {
              // Each element must be non-null, because Write is called on it directly.
              _iter3.Write(op);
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

    private struct Isset {
      public bool RaftChangeList;
    }
  }
}
