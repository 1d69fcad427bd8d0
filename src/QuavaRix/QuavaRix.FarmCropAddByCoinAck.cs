/*
 * Answers a coin-paid crop request with a FarmResult code (ID 1), a list of farm changes (ID 2)
 * and a list of avatar money changes (ID 3), carried over a Thrift protocol. Properties flag
 * themselves in Isset when assigned. Read assigns through those properties, and Write uses the
 * flags to decide which fields to send. Lists are written only when assigned, non-null and
 * non-empty.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FarmCropAddByCoinAck : AckBase, TBase
  {
    private FarmResult _Result;
    private List<FarmChangeBase> _FarmChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;

    public FarmResult Result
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

    public List<FarmChangeBase> FarmChangeList
    {
      get
      {
        return _FarmChangeList;
      }
      set
      {
        __isset.FarmChangeList = true;
        this._FarmChangeList = value;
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


    public void Read (TProtocol ip)
    {
      // The depth is raised on entry and lowered in finally, so an exception during decoding still
      // leaves the counter balanced.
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
                // Any int is accepted by the cast, including values that match no named FarmResult
                // member.
                Result = (FarmResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // Any earlier list is discarded, so a repeated field 2 keeps only its last
                  // contents. The element count comes from the header, and each FarmChangeBase
                  // reads itself.
                  FarmChangeList = new List<FarmChangeBase>();
                  TList _list12 = ip.ReadListBegin();
                  for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                  {
                    FarmChangeBase _elem14;
                    _elem14 = new FarmChangeBase();
                    _elem14.Read(ip);
                    FarmChangeList.Add(_elem14);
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
                  // Each AvatarMoneyChangeBase reads its own fields from the stream, so this loop
                  // only counts elements. A header count of 0 gives an empty, non-null list with
                  // its flag set.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list15 = ip.ReadListBegin();
                  for( int _i16 = 0; _i16 < _list15.Count; ++_i16)
                  {
                    AvatarMoneyChangeBase _elem17;
                    _elem17 = new AvatarMoneyChangeBase();
                    _elem17.Read(ip);
                    MoneyChangeList.Add(_elem17);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // A field with an unknown ID is skipped, so newer senders with extra fields can still
            // be read.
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
        TStruct struc = new TStruct("FarmCropAddByCoinAck");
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
        if (FarmChangeList != null && __isset.FarmChangeList && FarmChangeList.Count != 0) {
          field.Name = "FarmChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FarmChangeList.Count));
            foreach (FarmChangeBase _iter18 in FarmChangeList)
            {
              _iter18.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // A zero-length MoneyChangeList is dropped here, so the receiver's MoneyChangeList stays
        // null instead of being empty.
        if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter19 in MoneyChangeList)
            {
              _iter19.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Read stops at this marker, so nothing may be written between it and WriteStructEnd.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// The setters are the only place these flags change, and they never turn back to false.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool FarmChangeList;
      public bool MoneyChangeList;
    }

  }

}
