/*
 * Carries an AdvertResult code, a list of currency changes and a list of advert-state changes as
 * Thrift fields 1, 2 and 3. Property setters flag fields in __isset, and Read goes through those
 * setters. Write emits the result only when flagged, and emits each list only when it is flagged,
 * non-null and non-empty. Every list element is read and written as a nested struct by its own
 * Read and Write. Unknown fields and fields of an unexpected type are skipped.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class AdvertRewardCollectAck : AckBase, TBase
  {
    private AdvertResult _Result;
    /// <summary>
    /// 結果
    /// </summary>
    public AdvertResult Result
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

    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    /// <summary>
    /// 通貨の変更（追加、削除あり）
    /// </summary>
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

    private List<AdvertChangeBase> _AdvertChangeList;
    /// <summary>
    /// 広告状態の変更（追加、削除あり）
    /// </summary>
    public List<AdvertChangeBase> AdvertChangeList
    {
      get
      {
        return _AdvertChangeList;
      }
      set
      {
        __isset.AdvertChangeList = true;
        this._AdvertChangeList = value;
      }
    }

    private struct Isset
    {
      public bool Result;
      public bool MoneyChangeList;
      public bool AdvertChangeList;
    }

    private Isset __isset;

    public AdvertRewardCollectAck()
    {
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
              if (field.Type == TType.I32) {
                // The cast accepts any int, so a code not defined in AdvertResult is kept as its
                // numeric value without error.
                Result = (AdvertResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // The list is recreated on each occurrence of field 2, so items from an earlier
                  // occurrence are dropped.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list18 = ip.ReadListBegin();
                  for( int _i19 = 0; _i19 < _list18.Count; ++_i19)
                  {
                    AvatarMoneyChangeBase _elem20 = new AvatarMoneyChangeBase();
                    // Each element reads its own struct from the current position. If that read
                    // throws, the outer finally still restores the nesting count.
                    _elem20.Read(ip);
                    MoneyChangeList.Add(_elem20);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                // A mismatched type leaves MoneyChangeList untouched, which is null on a fresh
                // instance.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List) {
                {
                  // The same per-occurrence rebuild is used for advert-state changes as for field
                  // 2.
                  AdvertChangeList = new List<AdvertChangeBase>();
                  TList _list21 = ip.ReadListBegin();
                  for( int _i22 = 0; _i22 < _list21.Count; ++_i22)
                  {
                    AdvertChangeBase _elem23 = new AdvertChangeBase();
                    _elem23.Read(ip);
                    AdvertChangeList.Add(_elem23);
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
        TStruct struc = new TStruct("AdvertRewardCollectAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An unset Result is omitted even though its in-memory value is the enum's 0.
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Because an empty list is never written, an empty list and a null list look the same to
        // the receiver: both arrive as a null, unflagged MoneyChangeList.
        if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header carries the element type and the count, and the receiver loops that many
            // times.
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter24 in MoneyChangeList)
            {
              _iter24.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The same null, unset and empty tests as for the money list apply to field 3.
        if (AdvertChangeList != null && __isset.AdvertChangeList && AdvertChangeList.Count != 0) {
          field.Name = "AdvertChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, AdvertChangeList.Count));
            foreach (AdvertChangeBase _iter25 in AdvertChangeList)
            {
              _iter25.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Closes the field sequence so the reader's loop can stop.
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
