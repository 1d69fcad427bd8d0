/*
 * Carries the reply to a hack-removal request in the chance shop: a result code under ID 1 and a
 * list of change records under ID 2. Property setters flag each field as assigned, and Write sends
 * only flagged fields. Read fills the properties through those setters, and it hands the protocol
 * to each list element's own Read. The layout matches ChanceShopOpenAck field for field, and only
 * the struct name written differs.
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
  /// 유저의 찬스 상점 핵해킹을 위한 응답 메시지 정의
  /// </summary>
  public class ChanceShopRemoveHackAck : AckBase, TBase
  {
    private ChanceShopResult _Result;
    private List<ChanceShopChangeBase> _ChanceShopChangeList;
    /// <summary>
    /// All flags start false, so an untouched reply encodes as an empty struct.
    /// </summary>
    private Isset __isset;

    public ChanceShopRemoveHackAck() {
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
      // Counts this struct's nesting level for the protocol's recursion limit. The matching
      // decrement sits in finally, so the count stays balanced if a nested element throws.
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
                // The cast accepts any 32-bit number, including values that match no named
                // ChanceShopResult member.
                Result = (ChanceShopResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // If field 2 appears twice, the second list replaces the first rather than
                  // adding to it.
                  ChanceShopChangeList = new List<ChanceShopChangeBase>();
                  TList _list30 = ip.ReadListBegin();
                  // The loop runs exactly the count from the list header. For instance, a count of
                  // 2 calls ChanceShopChangeBase.Read twice before the list end is read.
                  for( int _i31 = 0; _i31 < _list30.Count; ++_i31)
                  {
                    ChanceShopChangeBase _elem32;
                    _elem32 = new ChanceShopChangeBase();
                    _elem32.Read(ip);
                    ChanceShopChangeList.Add(_elem32);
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
        TStruct struc = new TStruct("ChanceShopRemoveHackAck");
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
        // Both the null check and the count check must pass. An empty list is therefore never
        // written, and the reader sees null rather than an empty list.
        if (__isset.ChanceShopChangeList && ChanceShopChangeList != null) {
          if (ChanceShopChangeList.Count > 0) {
            field.Name = "ChanceShopChangeList";
            field.Type = TType.List;
            field.ID = 2;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, ChanceShopChangeList.Count));
              foreach (ChanceShopChangeBase _iter33 in ChanceShopChangeList)
              {
                _iter33.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // Write the stop marker before the struct end so the reader's field loop can terminate.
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
