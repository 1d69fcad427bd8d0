/*
 * Holds the reply to a factory move as a Thrift struct with a FactoryResult code (ID 1) and a list
 * of FactoryChangeBase records (ID 2). Setters raise Isset flags. Write emits Result when it is
 * flagged, and emits the list only when it is flagged, non-null and non-empty. Read rebuilds the
 * list from scratch and assigns through the setters, so decoded fields are flagged again.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 공장 이동 응답
  /// </summary>
  public class FactoryMoveAck : AckBase, TBase
  {
    private FactoryResult _Result;
    /// <summary>
    /// 결과
    /// </summary>
    public FactoryResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    private System.Collections.Generic.List<FactoryChangeBase> _FactoryChangeList;
    /// <summary>
    /// 공장 변화 목록
    /// </summary>
    public System.Collections.Generic.List<FactoryChangeBase> FactoryChangeList
    {
      get
      {
        return _FactoryChangeList;
      }
      set
      {
        __isset.FactoryChangeList = true;
        this._FactoryChangeList = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool FactoryChangeList;
    }
    public FactoryMoveAck() {
    }

    /// <summary>
    /// Loops over fields until Stop. A field with a known ID but an unexpected type is skipped
    /// rather than rejected, and unknown IDs are skipped as well.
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
                // The value is cast without a range check, so an unnamed enum value survives a
                // round trip unchanged.
                Result = (FactoryResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // Replaces any existing list. Elements are decoded through
                  // FactoryChangeBase.Read, one for each entry in the header count.
                  FactoryChangeList = new System.Collections.Generic.List<FactoryChangeBase>();
                  TList _list80 = ip.ReadListBegin();
                  for( int _i81 = 0; _i81 < _list80.Count; ++_i81)
                  {
                    FactoryChangeBase _elem82 = new FactoryChangeBase();
                    _elem82.Read(ip);
                    FactoryChangeList.Add(_elem82);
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
        TStruct struc = new TStruct("FactoryMoveAck");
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
        // An empty list emits nothing, so the peer's Read leaves FactoryChangeList null instead of
        // empty.
        if (FactoryChangeList != null && __isset.FactoryChangeList && FactoryChangeList.Count != 0) {
          field.Name = "FactoryChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FactoryChangeList.Count));
            foreach (FactoryChangeBase _iter83 in FactoryChangeList)
            {
              _iter83.Write(op);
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

  }

}
