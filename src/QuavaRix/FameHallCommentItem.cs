/*
 * Holds one comment entry, a writer ID and the comment text, and reads or writes it as a Thrift
 * struct with field IDs 1 and 2. Setters mark fields as present, Write sends only present fields,
 * and Read assigns through the setters, so presence carries over a decode.
 */
using System;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
/// <summary>
/// 评论条目
/// </summary>
public class FameHallCommentItem : TBase
{
  #region Fields

  /// <summary>
  /// 发表者
  /// </summary>
  private long _WriterId;

  /// <summary>
  /// 评论内容
  /// </summary>
  private string _Text;
  private Isset __isset;
  [Serializable]
  private struct Isset {
    public bool WriterId;
    public bool Text;
  }
  #endregion

  #region Properties

  /// <summary>
  /// 发表者
  /// </summary>
  public long WriterId {
    get {
      return _WriterId;
    }
    set {
      __isset.WriterId = true;
      this._WriterId = value;
    }
  }

  /// <summary>
  /// 评论内容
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

  public void Read (TProtocol ip)
  {
    // The finally block below undoes this increment even when a read throws, which keeps the
    // protocol's nesting counter balanced for later structs.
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
        // The field ID, not the field's position, decides where a value goes. If the same ID
        // arrives twice, the later value replaces the earlier one.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I64) {
              WriterId = ip.ReadI64();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 2:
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
      TStruct struc = new TStruct("FameHallCommentItem");
      op.WriteStructBegin(struc);
      // WriterId is a scalar, so only the flag decides whether it is sent; an assigned 0 is still
      // written.
      if (__isset.WriterId) {
        TField field = new TField();
        field.Name = "WriterId";
        field.Type = TType.I64;
        field.ID = 1;
        op.WriteFieldBegin(field);
        op.WriteI64(WriterId);
        op.WriteFieldEnd();
      }
      // Text set to null or "" is left out, so the reader keeps Text null and its presence flag
      // false.
      if (__isset.Text && !string.IsNullOrEmpty(Text)) {
        TField field = new TField();
        field.Name = "Text";
        field.Type = TType.String;
        field.ID = 2;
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
