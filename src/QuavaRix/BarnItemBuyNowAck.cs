/*
 * Encodes a reply with three parts: a BarnResult code sent as an I32 (field 1), a list of
 * AvatarMoneyChangeBase records (field 2) and a list of BarnChangeBase records (field 3). Read
 * loops over tagged fields until Stop, casting the integer back to BarnResult and decoding each
 * list element with that element type's own Read. Write walks the same fields in ID order but
 * includes only those whose Isset flag was raised by a setter, and it also leaves out null or
 * empty lists. Field IDs and wire types here must match the other side of the exchange.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class BarnItemBuyNowAck : AckBase, TBase
  {
    private BarnResult _Result;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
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
        // Setting the flag here is what makes Write include the result, even when it is the enum's
        // default value.
        this._Result = value;
      }
    }

    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return _MoneyChangeList;
      }
      set
      {
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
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
      // Nested list elements are read under this raised depth; the finally block restores it on
      // success or error.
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
                  // The cast accepts any integer, including one BarnResult has no name for.
                  Result = (BarnResult)ip.ReadI32();
              } else { 
                  TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A new list is created per occurrence of field 2, so a duplicate field replaces
                  // the earlier list instead of extending it.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list58 = ip.ReadListBegin();
                  // The header count fixes how many elements are read, e.g. a header of 0 leaves
                  // an empty list that is still flagged.
                  for( int _i59 = 0; _i59 < _list58.Count; ++_i59)
                  {
                    AvatarMoneyChangeBase _elem60 = new AvatarMoneyChangeBase();
                    _elem60 = new AvatarMoneyChangeBase();
                    _elem60.Read(ip);
                    MoneyChangeList.Add(_elem60);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List) {
                {
                  // Field 3 is decoded the same way but into BarnChangeBase, independent of the
                  // money list.
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list61 = ip.ReadListBegin();
                  for( int _i62 = 0; _i62 < _list61.Count; ++_i62)
                  {
                    BarnChangeBase _elem63 = new BarnChangeBase();
                    _elem63 = new BarnChangeBase();
                    _elem63.Read(ip);
                    BarnChangeList.Add(_elem63);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped by wire type, so a peer with more fields is still readable.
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
        TStruct struc = new TStruct("BarnItemBuyNowAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Assigning null still raises the flag, which is why null is checked as well. An empty
        // list is left out, so it arrives as null with the flag unset.
        if (MoneyChangeList != null && __isset.MoneyChangeList) {
          if (MoneyChangeList.Count > 0)
          {
            field.Name = "MoneyChangeList";
            field.Type = TType.List;
            field.ID = 2;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
              foreach (AvatarMoneyChangeBase _iter64 in MoneyChangeList)
              {
                _iter64.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // Same rule as the money list: null or empty change lists are not written.
        if (BarnChangeList != null && __isset.BarnChangeList) {
          if (BarnChangeList.Count > 0)
          {
            field.Name = "BarnChangeList";
            field.Type = TType.List;
            field.ID = 3;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
              foreach (BarnChangeBase _iter65 in BarnChangeList)
              {
                _iter65.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // Stop ends the struct; Read's loop depends on it to exit.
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
      public bool MoneyChangeList;
      public bool BarnChangeList;
    }

  }

}
