/*
 * Encodes a reply made of a BarnResult code, carried on the wire as an I32 (field 1), and a list
 * of BarnChangeBase records (field 2). Read turns the integer back into BarnResult with a cast and
 * builds the list by calling BarnChangeBase.Read once per element; Write does the reverse in the
 * same order. Each setter raises a flag in Isset, and only flagged fields are written. Fields with
 * unknown IDs or mismatched wire types are skipped rather than rejected.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class BarnItemAddHackAck : AckBase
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
        // The flag is set even for the enum's default value, so a result of 0 is still sent once
        // assigned.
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
                  // A C# enum cast does not check the value, so an integer with no named
                  // BarnResult member is kept as that raw number.
                  Result = (BarnResult)ip.ReadI32();
              } else { 
                  TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // Each field-2 occurrence starts a new list, so a repeated field keeps only its
                  // last contents.
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list102 = ip.ReadListBegin();
                  // The header count decides how many BarnChangeBase structs are read, e.g. a
                  // count of 2 reads two in sequence.
                  for( int _i103 = 0; _i103 < _list102.Count; ++_i103)
                  {
                    BarnChangeBase _elem104 = new BarnChangeBase();
                    _elem104 = new BarnChangeBase();
                    _elem104.Read(ip);
                    BarnChangeList.Add(_elem104);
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
        TStruct struc = new TStruct("BarnItemAddHackAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The enum is written as its underlying integer so the cast in Read restores the same
          // value.
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Assigning null still raises the flag, hence the null check. An empty list is omitted as
        // well, so the receiver ends up with null and the flag unset.
        if (BarnChangeList != null && __isset.BarnChangeList) {
          if (BarnChangeList.Count > 0)
          {
            field.Name = "BarnChangeList";
            field.Type = TType.List;
            field.ID = 2;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
              foreach (BarnChangeBase _iter105 in BarnChangeList)
              {
                _iter105.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // Stop tells Read's loop that no more fields follow.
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
