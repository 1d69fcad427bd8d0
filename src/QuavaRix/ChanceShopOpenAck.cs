/*
 * Carries the reply to a request to open the chance shop: a result code and a list of change
 * records, read from and written to a Thrift protocol. Each property setter raises its flag in the
 * private Isset struct. Write sends only flagged fields, so a property never assigned is left off
 * the wire. Read assigns through the same setters, so decoded fields are flagged and can be
 * re-sent. Each ChanceShopChangeBase element encodes and decodes itself through its own Read and
 * Write, using the same protocol object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 유저의 찬스 상점 오픈을 위한 응답 메시지 정의
  /// </summary>
  public class ChanceShopOpenAck : AckBase, TBase
  {
    private ChanceShopResult _Result;
    private List<ChanceShopChangeBase> _ChanceShopChangeList;
    /// <summary>
    /// A new instance has every flag false, so until a setter runs, Write emits only the stop
    /// marker and the struct end.
    /// </summary>
    private Isset __isset;

    public ChanceShopOpenAck() {
    }

    public ChanceShopResult Result {
      get {
        return _Result;
      }
      set {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<ChanceShopChangeBase> ChanceShopChangeList {
      get {
        return _ChanceShopChangeList;
      }
      set {
        __isset.ChanceShopChangeList = true;
        this._ChanceShopChangeList = value;
      }
    }


    public void Read (TProtocol ip)
    {
      // Raises the protocol's nesting count so the library's recursion limit applies to nested
      // elements. The finally block lowers it again even when decoding throws.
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
          // Fields are matched by numeric ID, not by name. An unknown ID, or a known ID with the
          // wrong wire type, is skipped, and the property stays unset instead of the read failing.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                Result = (ChanceShopResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A new list replaces any earlier one, and exactly the announced count is read.
                  // For example, a header with count 3 reads three elements, and count 0 yields an
                  // empty list that is still flagged as set.
                  ChanceShopChangeList = new List<ChanceShopChangeBase>();
                  TList _list22 = ip.ReadListBegin();
                  for( int _i23 = 0; _i23 < _list22.Count; ++_i23)
                  {
                    ChanceShopChangeBase _elem24;
                    _elem24 = new ChanceShopChangeBase();
                    _elem24.Read(ip);
                    ChanceShopChangeList.Add(_elem24);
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
        TStruct struc = new TStruct("ChanceShopOpenAck");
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
        // A null or empty list is left out completely, so a sender's empty list arrives as a null
        // ChanceShopChangeList with its flag false.
        if (__isset.ChanceShopChangeList && ChanceShopChangeList != null) {
          if (ChanceShopChangeList.Count > 0) {
            field.Name = "ChanceShopChangeList";
            field.Type = TType.List;
            field.ID = 2;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, ChanceShopChangeList.Count));
              foreach (ChanceShopChangeBase _iter25 in ChanceShopChangeList)
              {
                _iter25.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // The stop marker is what ends the field loop in Read. Without it the reader would treat
        // the following bytes as another field header.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool Result;
      public bool ChanceShopChangeList;
    }
  }

}
