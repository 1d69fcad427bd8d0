/*
 * Carries a reply made of a result code and optional hall data, and maps it to and from a Thrift
 * struct with IDs 1 and 2. Result is an enum sent as I32. Hall is a nested struct parsed and
 * written by FameHall's own Read and Write. Both fields follow the presence flags set by the
 * setters.
 */
using System;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
public class FameHallRecordAck : AckBase, TBase
{
  #region Fields

  /// <summary>
  /// 应答结果
  /// </summary>
  private FameHallResult _Result;

  /// <summary>
  /// 名人堂数据
  /// </summary>
  private FameHall _Hall;
  private Isset __isset;
  [Serializable]
  private struct Isset {
    public bool Result;
    public bool Hall;
  }
  #endregion

  #region Properties

  /// <summary>
  /// 应答结果
  /// </summary>
  public FameHallResult Result {
    get {
      return _Result;
    }
    set {
      __isset.Result = true;
      this._Result = value;
    }
  }

  /// <summary>
  /// 名人堂数据
  /// </summary>
  public FameHall Hall {
    get {
      return _Hall;
    }
    set {
      __isset.Hall = true;
      this._Hall = value;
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
              // The cast accepts any int, so a result code that FameHallResult does not define
              // arrives as that number rather than raising an error.
              Result = (FameHallResult)ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Struct) {
              // Hall stays null when field 2 is absent or arrives with another wire type. A reply
              // that carries only Result therefore leaves Hall null.
              Hall = new FameHall();
              Hall.Read(ip);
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
      TStruct struc = new TStruct("FameHallRecordAck");
      op.WriteStructBegin(struc);
      if (__isset.Result) {
        TField field = new TField();
        field.Name = "Result";
        field.Type = TType.I32;
        field.ID = 1;
        op.WriteFieldBegin(field);
        op.WriteI32((int)Result);
        op.WriteFieldEnd();
      }
      // Hall is written only when it is assigned and not null. Assigning null still marks it
      // present, but nothing is sent for it.
      if (__isset.Hall && Hall != null) {
        TField field = new TField();
        field.Name = "Hall";
        field.Type = TType.Struct;
        field.ID = 2;
        op.WriteFieldBegin(field);
        Hall.Write(op);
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
