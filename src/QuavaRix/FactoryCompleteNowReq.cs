/*
 * Carries a factory number and the current crystal price for instant completion as a Thrift
 * request struct of two I32 fields, IDs 1 and 2. Setters raise flags in Isset, and Write emits
 * only flagged fields. Read assigns through the setters, so decoded fields are flagged as well.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 공장 즉시 완료 요청
  /// </summary>
  public class FactoryCompleteNowReq : ReqBase, TBase
  {
    private int _FactoryNo;
    /// <summary>
    /// 공장번호
    /// </summary>
    public int FactoryNo
    {
      get
      {
        return _FactoryNo;
      }
      set
      {
        __isset.FactoryNo = true;
        this._FactoryNo = value;
      }
    }

    /// <summary>
    /// Wire field ID 2. A value of 0 is still written once it has been assigned, because output
    /// depends on the flag rather than the value.
    /// </summary>
    private int _CostCrystalSum;
    /// <summary>
    /// 현재 즉시완료시 가격
    /// </summary>
    public int CostCrystalSum
    {
      get
      {
        return _CostCrystalSum;
      }
      set
      {
        __isset.CostCrystalSum = true;
        this._CostCrystalSum = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool FactoryNo;
      public bool CostCrystalSum;
    }
    public FactoryCompleteNowReq() {
    }

    /// <summary>
    /// Reads fields in any order until Stop. An I32 under ID 1 or ID 2 is stored, and anything else
    /// is skipped.
    /// </summary>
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
                FactoryNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                CostCrystalSum = ip.ReadI32();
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

    /// <summary>
    /// Writes FactoryNo and then CostCrystalSum, each only if it was assigned. A new instance with
    /// nothing set produces just the Stop marker.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FactoryCompleteNowReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.FactoryNo) {
          field.Name = "FactoryNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FactoryNo);
          op.WriteFieldEnd();
        }
        if (__isset.CostCrystalSum) {
          field.Name = "CostCrystalSum";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(CostCrystalSum);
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
