/*
 * Carries a request holding a boat reference and a crystal cost, and a reply holding a result code
 * plus boat change and money change lists, each readable from and writable to a Thrift protocol.
 * Property setters flag fields as present in private flag structs. Write emits flagged fields in
 * ID order, skips lists that are null or empty, and ends with a stop marker that Read loops until.
 * Read assigns through the setters, so decoded fields count as set, while fields absent from the
 * stream keep their earlier values.
 */
using Thrift;
using Thrift.Collections;
using System;
using Thrift.Protocol;
using Thrift.Transport;
using System.Collections.Generic;

namespace QuavaRix
{
  /// <summary>
  /// Written under the struct name BoatRewardCoolTimeSkipAck, with Result at ID 1, BoatChangeList
  /// at 2 and MoneyChangeList at 3.
  /// </summary>
  public class BoatRewardCoolTimeSkipAck : AckBase, TBase
  {
    private BoatResult _Result;
    private List<BoatChangeBase> _BoatChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private Isset __isset;

    /// <summary>
    /// 結果
    /// </summary>
    /// <seealso cref="QuavaRix.BoatResult"/>
    public BoatResult Result {
      get {
        return _Result;
      }
      set {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<BoatChangeBase> BoatChangeList {
      get {
        return _BoatChangeList;
      }
      set {
        __isset.BoatChangeList = true;
        this._BoatChangeList = value;
      }
    }

    public List<AvatarMoneyChangeBase> MoneyChangeList {
      get {
        return _MoneyChangeList;
      }
      set {
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }

    public BoatRewardCoolTimeSkipAck() {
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
                // Any integer is accepted as a BoatResult, and values with no named member are not
                // rejected.
                Result = (BoatResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // The list is recreated each time field 2 appears, so a repeated field keeps
                  // only its last copy. Elements are read in wire order and appended in that
                  // order.
                  BoatChangeList = new List<BoatChangeBase>();
                  TList _list54 = ip.ReadListBegin();
                  for( int _i55 = 0; _i55 < _list54.Count; ++_i55)
                  {
                    BoatChangeBase _elem56 = new BoatChangeBase();
                    _elem56 = new BoatChangeBase();
                    _elem56.Read(ip);
                    BoatChangeList.Add(_elem56);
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
                  // Follows the same pattern as the boat list: each AvatarMoneyChangeBase element
                  // reads its own body from the stream between the list header and the list end.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list57 = ip.ReadListBegin();
                  for( int _i58 = 0; _i58 < _list57.Count; ++_i58)
                  {
                    AvatarMoneyChangeBase _elem59 = new AvatarMoneyChangeBase();
                    _elem59 = new AvatarMoneyChangeBase();
                    _elem59.Read(ip);
                    MoneyChangeList.Add(_elem59);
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
        // Runs even when an element's Read throws, keeping the protocol's nesting counter
        // balanced.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("BoatRewardCoolTimeSkipAck");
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
        // Setting BoatChangeList to an empty list still raises its flag, but the Count check drops
        // the field, so a reader gets null rather than an empty list.
        if (__isset.BoatChangeList && BoatChangeList != null && BoatChangeList.Count != 0) {
          field.Name = "BoatChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BoatChangeList.Count));
            foreach (BoatChangeBase _iter60 in BoatChangeList)
            {
              _iter60.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.MoneyChangeList && MoneyChangeList != null && MoneyChangeList.Count != 0) {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            // The list header records element type Struct and the element count. For example, two
            // money changes give a count of 2 followed by both bodies in list order.
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter61 in MoneyChangeList)
            {
              _iter61.Write(op);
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
      public bool BoatChangeList;
      public bool MoneyChangeList;
    }
  }

  /// <summary>
  /// The request holds two 32-bit fields: BoatRef at ID 1 and CostCrystal at ID 2.
  /// </summary>
  public class BoatRewardCoolTimeSkipReq : ReqBase, TBase
  {
    private int _BoatRef;
    private int _CostCrystal;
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
    /// クリスタル消費量
    /// </summary>
    public int CostCrystal {
      get {
        return _CostCrystal;
      }
      set {
        __isset.CostCrystal = true;
        this._CostCrystal = value;
      }
    }

    public BoatRewardCoolTimeSkipReq() {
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
                BoatRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                // The value is stored exactly as received; neither Read nor the setter checks its
                // sign or range.
                CostCrystal = ip.ReadI32();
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
        TStruct struc = new TStruct("BoatRewardCoolTimeSkipReq");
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
        // CostCrystal is written only if it was assigned, so an explicit 0 and a never-set cost
        // differ on the wire. The first sends field 2 holding 0; the second sends no field 2 at
        // all.
        if (__isset.CostCrystal) {
          field.Name = "CostCrystal";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(CostCrystal);
          op.WriteFieldEnd();
        }
        // Always closes the struct, even when neither field was flagged, so a reader's loop ends
        // cleanly on an empty request.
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
      public bool CostCrystal;
    }
  }
}
