/*
 * Carries a request made of a turn ID, a hall number and comment text, and converts it to and from
 * a Thrift protocol stream. Each property setter records in __isset that a value was given. Write
 * sends only the fields whose flag is set, so a request built by hand carries just what the caller
 * assigned. Read fills the properties through the same setters, so a decoded request that is
 * written again sends the same set of fields it received.
 */
using System;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
public class FameHallCommentAddReq : ReqBase, TBase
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

  /// <summary>
  /// 留言内容
  /// </summary>
  private string _Text;
  /// <summary>
  /// Marks which properties have been assigned. Assigning a default such as 0 still marks the field
  /// as present, so it will be written.
  /// </summary>
  private Isset __isset;
  [Serializable]
  private struct Isset {
    public bool TurnId;
    public bool HallNo;
    public bool Text;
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

  /// <summary>
  /// 留言内容
  /// </summary>
  public string Text {
    get {
      return _Text;
    }
    set {
      __isset.Text = true;
      this._Text = value;
    }
  }

  #endregion

  #region TBase

  /// <summary>
  /// Loops over incoming fields until the Stop marker and places each one by its ID and wire type.
  /// An unknown ID, or a known ID whose type differs from the expected one, is skipped whole, so
  /// that property stays unset instead of the read failing.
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
          case 3:
            if (field.Type == TType.String) {
              Text = ip.ReadString();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(ip, field.Type);
            break;
        }
        // Every field, whether read or skipped, must be closed before the next ReadFieldBegin;
        // otherwise the stream position drifts out of step.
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
      TStruct struc = new TStruct("FameHallCommentAddReq");
      op.WriteStructBegin(struc);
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
      // Text that is assigned but null or empty is not written. The receiver then sees field 3 as
      // absent, not as an empty string, and keeps Text null with its flag false.
      if (__isset.Text && !string.IsNullOrEmpty(Text)) {
        TField field = new TField();
        field.Name = "Text";
        field.Type = TType.String;
        field.ID = 3;
        op.WriteFieldBegin(field);
        op.WriteString(Text);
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
