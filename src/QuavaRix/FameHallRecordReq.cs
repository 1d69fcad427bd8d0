/*
 * Encodes a request holding one hall number as a Thrift struct with field ID 1. HallNo is written
 * only after it has been assigned, and it is read back through the setter so its flag is restored.
 */
using System;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
public class FameHallRecordReq : ReqBase, TBase
{
  #region Fields

  /// <summary>
  /// 名人堂号
  /// </summary>
  private short _HallNo;
  private Isset __isset;
  [Serializable]
  private struct Isset {
    public bool HallNo;
  }
  #endregion

  #region Properties

  /// <summary>
  /// 名人堂号
  /// </summary>
  public short HallNo {
    get {
      return _HallNo;
    }
    set {
      __isset.HallNo = true;
      this._HallNo = value;
    }
  }

  #endregion

  #region TBase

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
        // ID 1 is the only field known here. Every other field is skipped according to its wire
        // type, so fields this struct does not define are passed over without error.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I16) {
              HallNo = ip.ReadI16();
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
      TStruct struc = new TStruct("FameHallRecordReq");
      op.WriteStructBegin(struc);
      // An unassigned HallNo produces a struct containing only the Stop marker. The reader then
      // leaves HallNo at 0 with its flag false.
      if (__isset.HallNo) {
        TField field = new TField();
        field.Name = "HallNo";
        field.Type = TType.I16;
        field.ID = 1;
        op.WriteFieldBegin(field);
        op.WriteI16(HallNo);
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
  #endregion
    }
}
