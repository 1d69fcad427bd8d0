/*
 * Carries a ClothCabinetResult code and an optional list of cabinet change records, with no bag
 * list. Setters flag each field in __isset. Write emits the result when it is flagged and the list
 * only when it is non-null, flagged and non-empty, and Read rebuilds the list element by element
 * from the stream. The depth count around both methods is undone in finally blocks, even when a
 * nested read or write throws.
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
  /// Structure begin
  /// </summary>
  /// <remark>
  /// 의상체결장 아이템 추가(핵) 응답<br/>
  /// </remark>
  /// <field name="Result">
  /// 응답 결과 상태<br/>
  /// </field>
  /// <field name="ClothCabinetChangeList">
  /// 의상체결장 변경 정보<br/>
  /// </field>
  public class ClothCabinetItemAddHackAck : AckBase, TBase
  {
    private ClothCabinetResult _Result;
    private List<ClothCabinetChangeBase> _ClothCabinetChangeList;

    public ClothCabinetResult Result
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

    public List<ClothCabinetChangeBase> ClothCabinetChangeList
    {
      get
      {
        return _ClothCabinetChangeList;
      }
      set
      {
        __isset.ClothCabinetChangeList = true;
        this._ClothCabinetChangeList = value;
      }
    }

    private Isset __isset; // 선택적 필드 여부 확인 구조체. true이면 할당, false이면 미할당
    /// <summary>
    /// Hides any base-class Isset via new; only Result and ClothCabinetChangeList are tracked here.
    /// </summary>
    private new struct Isset
    {
      public bool Result; // 선택적 필드 할당 여부 확인
      public bool ClothCabinetChangeList; // 선택적 필드 할당 여부 확인
    }

    public new void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case (short)1:
            if (field.Type == TType.I32) {
              // Stored through the setter, so decoding a result also marks it for a later Write.
              Result = (ClothCabinetResult)ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
            case (short)2:
            if (field.Type == TType.List) {
              {
                // Replaces any list already held; elements from a previous Read are not merged.
                ClothCabinetChangeList = new List<ClothCabinetChangeBase>();
                TList _list128 = ip.ReadListBegin();
                for( int _i129 = 0; _i129 < _list128.Count; ++_i129)
                {
                  ClothCabinetChangeBase _elem130 = new ClothCabinetChangeBase();
                  _elem130.Read(ip);
                  ClothCabinetChangeList.Add(_elem130);
                }
                ip.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
            // Field ID 3, which ClothCabinetItemAddAck uses for its bag list, falls here and is
            // skipped.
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

    public new void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ClothCabinetItemAddHackAck");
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
        // The three checks together mean an unassigned, null or zero-length list produces no field
        // at all, and the reader then keeps its property null.
        if (ClothCabinetChangeList != null && __isset.ClothCabinetChangeList && ClothCabinetChangeList.Count != 0) {
          TField field = new TField();
          field.Name = "ClothCabinetChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The list header carries the element type and count, for example TList(Struct, 2) for
            // two changes, followed by the two element structs.
            op.WriteListBegin(new TList(TType.Struct, ClothCabinetChangeList.Count));
            foreach (ClothCabinetChangeBase _iter131 in ClothCabinetChangeList)
            {
              _iter131.Write(op);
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
  /// <summary>
  /// Structure end
  /// </summary>
}
