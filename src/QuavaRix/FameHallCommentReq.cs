/*
 * Encodes a request made of a turn ID and a hall number as a Thrift struct with field IDs 1 and 2.
 * Only assigned properties are written. Decoding assigns through the setters, so the set of
 * present fields survives a read followed by a write.
 */
using System;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
public class FameHallCommentReq : ReqBase, TBase
{
  #region Fields

  /// <summary>
  /// 回合ID
  /// </summary>
  private long _TurnId;

  /// <summary>
  /// 名人堂号
  /// </summary>
  private short _HallNo;
  private Isset __isset;
  [Serializable]
  private struct Isset {
    public bool TurnId;
    public bool HallNo;
  }
  #endregion

  #region Properties

  /// <summary>
  /// 回合ID
  /// </summary>
  public long TurnId {
    get {
      return _TurnId;
    }
    set {
      __isset.TurnId = true;
      this._TurnId = value;
    }
  }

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
        // A field whose wire type differs from the expected one is skipped whole rather than
        // converted. For example, ID 2 arriving as I32 instead of I16 leaves HallNo unset.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I64) {
              TurnId = ip.ReadI64();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 2:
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
      TStruct struc = new TStruct("FameHallCommentReq");
      op.WriteStructBegin(struc);
      // Both fields are scalars, so presence depends only on the flag. A TurnId of 0 that was
      // assigned is still sent, while one never assigned is left out.
      if (__isset.TurnId) {
        TField field = new TField();
        field.Name = "TurnId";
        field.Type = TType.I64;
        field.ID = 1;
        op.WriteFieldBegin(field);
        op.WriteI64(TurnId);
        op.WriteFieldEnd();
      }
      if (__isset.HallNo) {
        TField field = new TField();
        field.Name = "HallNo";
        field.Type = TType.I16;
        field.ID = 2;
        op.WriteFieldBegin(field);
        op.WriteI16(HallNo);
        op.WriteFieldEnd();
      }
      // The Stop marker ends the struct, and the reading side relies on it to leave its field
      // loop.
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
