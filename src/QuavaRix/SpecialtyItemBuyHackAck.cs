/*
 * Encodes a reply struct holding a SpecialtyResult code and a list of SpecialtyChangeBase entries,
 * each a wrapper around one SpecialtyItemChangeCount. Read fills the properties from tagged
 * fields; Write sends the result as a 32-bit integer and the list as a Struct list, calling each
 * element's own Write. As in the other structs, setters raise Isset flags and only flagged fields
 * are written.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class SpecialtyItemBuyHackAck : AckBase, TBase
  {
    private SpecialtyResult _Result;
    private List<SpecialtyChangeBase> _SpecialtyChangeList;
    private Isset __isset;

    public SpecialtyResult Result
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

    public List<SpecialtyChangeBase> SpecialtyChangeList
    {
      get
      {
        return _SpecialtyChangeList;
      }
      set
      {
        __isset.SpecialtyChangeList = true;
        this._SpecialtyChangeList = value;
      }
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
              if (field.Type == TType.I32) {
                // The cast accepts any 32-bit value, including ones that are not named members of
                // SpecialtyResult, so code that switches on Result needs a default case.
                Result = (SpecialtyResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A new list replaces any earlier value; each element is a fresh
                  // SpecialtyChangeBase that reads its own nested struct.
                  SpecialtyChangeList = new List<SpecialtyChangeBase>();
                  TList _list10 = ip.ReadListBegin();
                  for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
                  {
                    SpecialtyChangeBase _elem12;
                    _elem12 = new SpecialtyChangeBase();
                    _elem12.Read(ip);
                    SpecialtyChangeList.Add(_elem12);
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
        // Restores the nesting depth raised at the start, including the levels added by each
        // element's Read.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("SpecialtyItemBuyHackAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The enum goes out as its underlying integer, matching the I32 read path.
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Null, unflagged or empty lists are omitted, so a reply with no changes reads back with
        // SpecialtyChangeList null, not an empty list.
        if (SpecialtyChangeList != null && __isset.SpecialtyChangeList && SpecialtyChangeList.Count != 0) {
          field.Name = "SpecialtyChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SpecialtyChangeList.Count));
            foreach (SpecialtyChangeBase _iter13 in SpecialtyChangeList)
            {
              _iter13.Write(op);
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
      public bool Result;
      public bool SpecialtyChangeList;
    }
  }

}
