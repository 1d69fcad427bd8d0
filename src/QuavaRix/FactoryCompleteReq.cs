/*
 * Encodes a request that names one factory by number as a Thrift struct with a single I32 field,
 * ID 1. The setter raises the FactoryNo flag that Write checks, and Read goes through that setter
 * when it decodes the field.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 공장 완료 요청
  /// </summary>
  public class FactoryCompleteReq : ReqBase, TBase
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


    private Isset __isset;
    private struct Isset {
      public bool FactoryNo;
    }
    public FactoryCompleteReq() {
    }

    /// <summary>
    /// Any field other than an I32 with ID 1 is skipped. A stream without that field leaves
    /// FactoryNo at 0 and unflagged.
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
        TStruct struc = new TStruct("FactoryCompleteReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An unassigned FactoryNo is left out entirely rather than written as 0.
        if (__isset.FactoryNo) {
          field.Name = "FactoryNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FactoryNo);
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
