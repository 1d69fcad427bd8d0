/*
 * Holds a reply made of a result code plus two lists of change records, and serializes it as a
 * Thrift struct with IDs 1 to 3. Read builds each list by creating a new element for each entry
 * and letting the element read itself, so list contents come entirely from the nested structs'
 * Read. Write emits a list only when it was assigned, is not null and has at least one element. On
 * the wire, an empty list and an unassigned one therefore look the same.
 */
using System;
using System.Collections.Generic;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
/// <summary>
/// 名誉点调整响应
/// </summary>
public class FamePointHackAck : AckBase, TBase
{
  #region Fields

  /// <summary>
  /// 处理结果
  /// </summary>
  private FameResult _Result;

  /// <summary>
  /// 名誉卡箱子
  /// </summary>
  private List<FameChangeBase> _FameChangeList;

  /// <summary>
  /// 挑战卡箱子
  /// </summary>
  private List<TicketChangeBase> _TicketChangeList;
  /// <summary>
  /// One presence flag per property. For the two lists, a true flag alone is not enough to be
  /// written; the list must also be non-null and non-empty.
  /// </summary>
  private Isset __isset;
  [Serializable]
  private struct Isset {
    public bool Result;
    public bool FameChangeList;
    public bool TicketChangeList;
  }
  #endregion

  #region Properties

  /// <summary>
  /// 处理结果
  /// </summary>
  public FameResult Result {
    get {
      return _Result;
    }
    set {
      __isset.Result = true;
      this._Result = value;
    }
  }

  /// <summary>
  /// 名誉卡箱子
  /// </summary>
  public List<FameChangeBase> FameChangeList {
    get {
      return _FameChangeList;
    }
    set {
      __isset.FameChangeList = true;
      this._FameChangeList = value;
    }
  }

  /// <summary>
  /// 挑战卡箱子
  /// </summary>
  public List<TicketChangeBase> TicketChangeList {
    get {
      return _TicketChangeList;
    }
    set {
      __isset.TicketChangeList = true;
      this._TicketChangeList = value;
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
              // Any int is accepted by the cast, so an undefined FameResult value is kept as its
              // number.
              Result = (FameResult)ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.List) {
              {
                // The list is replaced, not appended to, so a repeated field 2 keeps only the
                // entries of its last occurrence.
                FameChangeList = new List<FameChangeBase>();
                TList _list256 = ip.ReadListBegin();
                // The loop count comes from the list header. A count of 0 leaves an empty list
                // that is still marked present.
                for( int _i257 = 0; _i257 < _list256.Count; ++_i257)
                {
                  FameChangeBase _elem258;
                  _elem258 = new FameChangeBase();
                  // Each element's Read consumes its own struct from the stream, which is what
                  // moves the position on to the next element.
                  _elem258.Read(ip);
                  FameChangeList.Add(_elem258);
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
                TicketChangeList = new List<TicketChangeBase>();
                TList _list259 = ip.ReadListBegin();
                for( int _i260 = 0; _i260 < _list259.Count; ++_i260)
                {
                  TicketChangeBase _elem261;
                  _elem261 = new TicketChangeBase();
                  _elem261.Read(ip);
                  TicketChangeList.Add(_elem261);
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
      TStruct struc = new TStruct("FamePointHackAck");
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
      if (__isset.FameChangeList && FameChangeList != null) {
        // Example: if FameChangeList is set to an empty list, nothing is written for ID 2. The
        // receiver ends with FameChangeList null and its flag false, not with an empty list.
        if (FameChangeList.Count > 0) {
          TField field = new TField();
          field.Name = "FameChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares the element type as Struct along with the count. The loop must
            // write exactly that many elements so that the reader's count-driven loop stays in
            // step.
            op.WriteListBegin(new TList(TType.Struct, FameChangeList.Count));
            {
              foreach (FameChangeBase _iter262 in FameChangeList)
              {
                _iter262.Write(op);
              }
              op.WriteListEnd();
            }
          }
          op.WriteFieldEnd();
        }
      }
      // The same rule as for field 2 applies: a null or empty TicketChangeList is dropped.
      if (__isset.TicketChangeList && TicketChangeList != null) {
        if (TicketChangeList.Count > 0) {
          TField field = new TField();
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            {
              foreach (TicketChangeBase _iter263 in TicketChangeList)
              {
                _iter263.Write(op);
              }
              op.WriteListEnd();
            }
          }
          op.WriteFieldEnd();
        }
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
