/*
 * Encodes a reply made of a BarnResult code sent as an I32 (field 1) and a list of BarnChangeBase
 * records (field 2). Read loops until the Stop marker, casting the integer back to the enum and
 * building the list by calling BarnChangeBase.Read for each element; Write emits the same fields
 * in ID order. Each setter raises a flag in Isset, and Write includes only flagged fields, also
 * leaving out null or empty lists. Unknown or mistyped fields are skipped on read.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class BarnItemRemoveAllAck : AckBase
  {
    private BarnResult _Result;
    private List<BarnChangeBase> _BarnChangeList;

    public BarnResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        // Flagging on assignment means a result equal to the enum's default value is still
        // written.
        this._Result = value;
      }
    }

    public List<BarnChangeBase> BarnChangeList
    {
      get
      {
        return _BarnChangeList;
      }
      set
      {
        __isset.BarnChangeList = true;
        this._BarnChangeList = value;
      }
    }


    public void Read (TProtocol ip)
    {
      // The depth is raised before any nested BarnChangeBase read and restored in finally.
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
                  // The cast does not validate the integer, so a value with no BarnResult name
                  // passes through unchanged.
                  Result = (BarnResult)ip.ReadI32();
              } else { 
                  TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // Each occurrence of field 2 builds a fresh list, so only the last duplicate is
                  // kept.
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list106 = ip.ReadListBegin();
                  // The header count sets how many elements are read, e.g. 5 reads five
                  // BarnChangeBase structs.
                  for( int _i107 = 0; _i107 < _list106.Count; ++_i107)
                  {
                    BarnChangeBase _elem108 = new BarnChangeBase();
                    _elem108 = new BarnChangeBase();
                    _elem108.Read(ip);
                    BarnChangeList.Add(_elem108);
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("BarnItemRemoveAllAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // Written as the enum's underlying integer, which the cast in Read turns back into the
          // same value.
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Assigning null still raises the flag, hence the null check. An empty list is left out
        // too, so the receiver sees null rather than an empty list.
        if (BarnChangeList != null && __isset.BarnChangeList) {
          if (BarnChangeList.Count > 0)
          {
            field.Name = "BarnChangeList";
            field.Type = TType.List;
            field.ID = 2;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
              foreach (BarnChangeBase _iter109 in BarnChangeList)
              {
                _iter109.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // Stop closes the struct for the reader's loop.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool BarnChangeList;
    }

  }

}
