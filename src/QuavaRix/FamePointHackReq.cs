/*
 * Encodes a request holding a single integer point value as a Thrift struct, using field ID 1 of
 * type I32. The value is sent only once FamePoint has been assigned.
 */
using System;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
/// <summary>
/// 名誉点调整请求
/// </summary>
public class FamePointHackReq : ReqBase, TBase
{
  #region Fields

  /// <summary>
  /// 名誉点
  /// </summary>
  private int _FamePoint;
  private Isset __isset;
  [Serializable]
  private struct Isset {
    public bool FamePoint;
  }
  #endregion

  #region Properties

  /// <summary>
  /// 名誉点
  /// </summary>
  public int FamePoint {
    get {
      return _FamePoint;
    }
    set {
      __isset.FamePoint = true;
      this._FamePoint = value;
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
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              // Any int is accepted here, including zero and negative values; no range check is
              // made on decode.
              FamePoint = ip.ReadI32();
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
      TStruct struc = new TStruct("FamePointHackReq");
      op.WriteStructBegin(struc);
      // Assigning 0 still sets the flag, so an explicit zero is sent. An unassigned value omits
      // the field, which makes the two cases distinguishable on the wire.
      if (__isset.FamePoint) {
        TField field = new TField();
        field.Name = "FamePoint";
        field.Type = TType.I32;
        field.ID = 1;
        op.WriteFieldBegin(field);
        op.WriteI32(FamePoint);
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
