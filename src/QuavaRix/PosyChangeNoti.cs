/*
 * Carries one list of PosyChangeBase structs over a Thrift protocol, reading each element with its
 * own Read and writing it with its own Write. The setter flags the list as assigned, but Write
 * sends field 1 only when the list is non-null, flagged and holds at least one element. An empty
 * list therefore travels as no field at all, and a reader of that message ends with PosyChangeList
 * left null rather than empty.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class PosyChangeNoti : NotiBase, TBase
  {
    private List<PosyChangeBase> _PosyChangeList;

    public List<PosyChangeBase> PosyChangeList
    {
      get
      {
        return _PosyChangeList;
      }
      set
      {
        __isset.PosyChangeList = true;
        this._PosyChangeList = value;
      }
    }


    private Isset __isset;
    [Serializable]
    private struct Isset {
      public bool PosyChangeList;
    }

    public void Read (TProtocol ip)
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
                  // Each read of field 1 replaces any earlier list with a fresh one, so elements
                  // are never appended to a previous instance's contents.
                  PosyChangeList = new List<PosyChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  // The loop count comes from the list header, and each element consumes its own
                  // nested struct from the stream in order.
                  for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                  {
                    PosyChangeBase _elem5 = new PosyChangeBase();
                    _elem5.Read(ip);
                    PosyChangeList.Add(_elem5);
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosyChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // All three checks must pass, so a flagged but empty list is left out exactly like an
        // unassigned one.
        if (PosyChangeList != null && __isset.PosyChangeList && PosyChangeList.Count != 0) {
          field.Name = "PosyChangeList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, PosyChangeList.Count));
            foreach (PosyChangeBase _iter6 in PosyChangeList)
            {
              _iter6.Write(op);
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
