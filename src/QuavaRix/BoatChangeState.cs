/*
 * Describes a boat moving to a new state, together with its next reward time and a list of
 * rewards, and reads or writes that as a Thrift struct. Setters record presence in a private flag
 * struct, Write consults those flags, and Read assigns through the setters so decoded fields are
 * flagged too. RewardList elements are RewardItem structs that read and write their own bodies
 * inside the list. The list property hands out the stored reference, so changes made through the
 * getter show up in the next Write.
 */
using Thrift;
using Thrift.Collections;
using System;
using Thrift.Protocol;
using Thrift.Transport;
using System.Collections.Generic;

namespace QuavaRix
{
  public class BoatChangeState : TBase
  {
    private int _BoatRef;
    private BoatState _BoatState;
    private DateTime _RewardAt;
    private List<RewardItem> _RewardList;
    /// <summary>
    /// Flags begin false and are raised only by setters. Assigning null to RewardList still raises
    /// its flag.
    /// </summary>
    private Isset __isset;

    /// <summary>
    /// 管理ボートマスタ
    /// </summary>
    public int BoatRef {
      get {
        return _BoatRef;
      }
      set {
        __isset.BoatRef = true;
        this._BoatRef = value;
      }
    }

    /// <summary>
    /// 遷移先の状態
    /// </summary>
    /// <seealso cref="QuavaRix.BoatState"/>
    public BoatState BoatState {
      get {
        return _BoatState;
      }
      set {
        __isset.BoatState = true;
        this._BoatState = value;
      }
    }

    /// <summary>
    /// 次回報酬獲得時間
    /// </summary>
    public DateTime RewardAt {
      get {
        return _RewardAt;
      }
      set {
        __isset.RewardAt = true;
        this._RewardAt = value;
      }
    }

    /// <summary>
    /// 獲得できる報酬リスト
    /// </summary>
    /// <seealso cref="QuavaRix.RewardItem"/>
    public List<RewardItem> RewardList {
      get {
        return _RewardList;
      }
      set {
        __isset.RewardList = true;
        this._RewardList = value;
      }
    }

    public BoatChangeState() {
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
          // A field with an unknown ID, or a known ID with a different wire type, is skipped
          // rather than rejected. Fields missing from the stream leave the property and its flag
          // as they were before Read.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                BoatRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                // Any 32-bit value is cast to BoatState without being checked against the enum's
                // named members.
                BoatState = (BoatState)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64) {
                RewardAt = new System.DateTime(ip.ReadI64());
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.List) {
                {
                  // A fresh list replaces any earlier one, so if field 4 appears twice only the
                  // later list is kept.
                  RewardList = new List<RewardItem>();
                  TList _list17 = ip.ReadListBegin();
                  // The loop runs for the count given in the list header. A count of 0 leaves
                  // RewardList as an empty, non-null list.
                  for( int _i18 = 0; _i18 < _list17.Count; ++_i18)
                  {
                    RewardItem _elem19 = new RewardItem();
                    _elem19 = new RewardItem();
                    _elem19.Read(ip);
                    RewardList.Add(_elem19);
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
        TStruct struc = new TStruct("BoatChangeState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.BoatRef) {
          field.Name = "BoatRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(BoatRef);
          op.WriteFieldEnd();
        }
        if (__isset.BoatState) {
          field.Name = "BoatState";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)BoatState);
          op.WriteFieldEnd();
        }
        if (__isset.RewardAt) {
          field.Name = "RewardAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI64(RewardAt.Ticks);
          op.WriteFieldEnd();
        }
        // A null or empty list is left out entirely. A reader then receives no field 4, and its
        // RewardList stays null and unflagged rather than becoming empty.
        if (__isset.RewardList && RewardList != null && RewardList.Count != 0) {
          field.Name = "RewardList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            // The header gives element type Struct and the element count. For example, three items
            // write a count of 3 followed by three RewardItem bodies in list order.
            op.WriteListBegin(new TList(TType.Struct, RewardList.Count));
            foreach (RewardItem _iter20 in RewardList)
            {
              _iter20.Write(op);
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
      public bool BoatRef;
      public bool BoatState;
      public bool RewardAt;
      public bool RewardList;
    }
  }
}
