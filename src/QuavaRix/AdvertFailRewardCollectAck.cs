/*
 * Carries an AdvertResult code plus two lists, one of currency changes and one of advert-state
 * changes, and reads and writes them in Thrift form as field ids 1, 2 and 3. Setters flag each
 * field in __isset. Write checks those flags, and for the lists it also needs them to be non-null
 * and non-empty. Read builds each list afresh and reads every element as a nested struct through
 * that element's own Read. Unknown ids, and known ids with an unexpected type, are skipped.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class AdvertFailRewardCollectAck : AckBase, TBase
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

    public AdvertFailRewardCollectAck()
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
                // The int is cast straight to AdvertResult. C# does not check that it names a
                // defined member, so an unknown code passes through as its raw number.
                Result = (AdvertResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A new list replaces any earlier one, so if field 2 arrives twice only the last
                  // copy remains.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list10 = ip.ReadListBegin();
                  // The loop bound is the count from the list header. Each pass creates one
                  // element and lets it consume its own bytes before the next one starts.
                  for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
                  {
                    AvatarMoneyChangeBase _elem12 = new AvatarMoneyChangeBase();
                    _elem12.Read(ip);
                    MoneyChangeList.Add(_elem12);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                // A field 2 of a non-list type is skipped whole, leaving MoneyChangeList as it
                // was: null and unflagged on a fresh instance.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List) {
                {
                  // The same rebuild-per-field rule as field 2 applies, here for advert-state
                  // changes.
                  AdvertChangeList = new List<AdvertChangeBase>();
                  TList _list13 = ip.ReadListBegin();
                  for( int _i14 = 0; _i14 < _list13.Count; ++_i14)
                  {
                    AdvertChangeBase _elem15 = new AdvertChangeBase();
                    _elem15.Read(ip);
                    AdvertChangeList.Add(_elem15);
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
        TStruct struc = new TStruct("AdvertFailRewardCollectAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An enum has no null case, so only the flag decides whether field 1 goes out. An unset
        // Result, whose value is 0, is omitted.
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // All three tests must pass. A flagged but empty list is not written, so the reader never
        // sees field 2 and its MoneyChangeList stays null instead of empty. For example, assigning
        // new List<AvatarMoneyChangeBase>() sends nothing for id 2.
        if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares Struct elements and the count taken here. The reader uses that
            // count as its loop bound, so it has to match the number of elements written next.
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter16 in MoneyChangeList)
            {
              _iter16.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Same rule as the money list: a null, unset or empty AdvertChangeList produces no field
        // 3.
        if (AdvertChangeList != null && __isset.AdvertChangeList && AdvertChangeList.Count != 0) {
          field.Name = "AdvertChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, AdvertChangeList.Count));
            foreach (AdvertChangeBase _iter17 in AdvertChangeList)
            {
              _iter17.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker ends the struct; the reader's field loop exits only when it reaches it.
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
