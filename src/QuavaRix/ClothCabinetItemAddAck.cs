/*
 * Carries the result of adding an item to the cabinet: a ClothCabinetResult code plus two optional
 * lists of change records, one for the cabinet and one for the bag. Setters mark fields as
 * assigned in __isset. Write emits the result when it is flagged, and emits each list only when it
 * is non-null, flagged and non-empty, handing each element to its own Write. Read walks the fields
 * until the stop marker, builds fresh lists and lets every element decode itself from the same
 * protocol. Both methods keep the protocol's recursion depth balanced with try/finally, and this
 * also covers the nested element calls.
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
  /// 의상체결장 아이템 추가 결과<br/>
  /// </remark>
  /// <field name="Result">
  /// 응답 결과 상태<br/>
  /// </field>
  /// <field name="ClothCabinetChangeList">
  /// 의상체결장 변경 정보<br/>
  /// </field>
  /// <field name="ClothBagChangeList">
  /// 의상가방 변경 정보 리스트<br/>
  /// </field>
  public class ClothCabinetItemAddAck : AckBase, TBase
  {
    private ClothCabinetResult _Result;
    private List<ClothCabinetChangeBase> _ClothCabinetChangeList;
    private List<ClothBagChangeBase> _ClothBagChangeList;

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

    public List<ClothBagChangeBase> ClothBagChangeList
    {
      get
      {
        return _ClothBagChangeList;
      }
      set
      {
        __isset.ClothBagChangeList = true;
        this._ClothBagChangeList = value;
      }
    }

    private Isset __isset; // 선택적 필드 여부 확인 구조체. true이면 할당, false이면 미할당
    /// <summary>
    /// Declared new, so it hides any Isset of the same name in the base class; this class's setters
    /// and Write use only this copy.
    /// </summary>
    private new struct Isset
    {
      public bool Result; // 선택적 필드 할당 여부 확인
      public bool ClothCabinetChangeList; // 선택적 필드 할당 여부 확인
      public bool ClothBagChangeList; // 선택적 필드 할당 여부 확인
    }

    /// <summary>
    /// Declared new, so a call through a base-class reference does not reach this method, while
    /// calls through TBase, which the class lists again, do.
    /// </summary>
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
              // The cast does not check the value, so an integer that matches no named
              // ClothCabinetResult member is kept as received.
              Result = (ClothCabinetResult)ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
            case (short)2:
            if (field.Type == TType.List) {
              {
                // A fresh list replaces any earlier one, so if field ID 2 appears twice in the
                // stream, only the last list's elements are kept.
                ClothCabinetChangeList = new List<ClothCabinetChangeBase>();
                TList _list140 = ip.ReadListBegin();
                // The element count comes from the list header; for a header of 3 the loop runs
                // three element reads, each consuming one nested struct.
                for( int _i141 = 0; _i141 < _list140.Count; ++_i141)
                {
                  ClothCabinetChangeBase _elem142 = new ClothCabinetChangeBase();
                  _elem142.Read(ip);
                  ClothCabinetChangeList.Add(_elem142);
                }
                ip.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
            case (short)3:
            if (field.Type == TType.List) {
              {
                ClothBagChangeList = new List<ClothBagChangeBase>();
                TList _list143 = ip.ReadListBegin();
                for( int _i144 = 0; _i144 < _list143.Count; ++_i144)
                {
                  ClothBagChangeBase _elem145 = new ClothBagChangeBase();
                  _elem145.Read(ip);
                  ClothBagChangeList.Add(_elem145);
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

    public new void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ClothCabinetItemAddAck");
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
        // Empty or null lists are left out entirely. For example, an assigned empty
        // ClothCabinetChangeList writes nothing, so the receiver's Read leaves the property null
        // rather than empty.
        if (ClothCabinetChangeList != null && __isset.ClothCabinetChangeList && ClothCabinetChangeList.Count != 0) {
          TField field = new TField();
          field.Name = "ClothCabinetChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares Struct elements and the list count up front, so the list must
            // not change while the loop below writes it.
            op.WriteListBegin(new TList(TType.Struct, ClothCabinetChangeList.Count));
            foreach (ClothCabinetChangeBase _iter146 in ClothCabinetChangeList)
            {
              _iter146.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (ClothBagChangeList != null && __isset.ClothBagChangeList && ClothBagChangeList.Count != 0) {
          TField field = new TField();
          field.Name = "ClothBagChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ClothBagChangeList.Count));
            foreach (ClothBagChangeBase _iter147 in ClothBagChangeList)
            {
              _iter147.Write(op);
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
