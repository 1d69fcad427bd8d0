/*
 * Carries the outcome of removing an item from the cabinet: a ClothCabinetResult code, a list of
 * cabinet change records and a list of bag change records. The field IDs and types are the same as
 * in ClothCabinetItemAddAck. Assigning any property sets its __isset flag. Write sends the result
 * when it is flagged and each list only if it is non-null, flagged and non-empty, handing each
 * element to its own Write. Read loops over incoming fields until the stop marker, recreating each
 * list and letting every element read itself. In both directions, recursion depth is raised on
 * entry and lowered in finally.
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
  /// 의상체결장 아이템 제거 결과<br/>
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
  public class ClothCabinetItemRemoveAck : AckBase, TBase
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
    /// Declared new to hide any base-class Isset; all flags stay false until a setter runs.
    /// </summary>
    private new struct Isset
    {
      public bool Result; // 선택적 필드 할당 여부 확인
      public bool ClothCabinetChangeList; // 선택적 필드 할당 여부 확인
      public bool ClothBagChangeList; // 선택적 필드 할당 여부 확인
    }

    /// <summary>
    /// Declared new, so binding depends on the reference type: calls through TBase reach this
    /// method, while calls through a base-class reference do not.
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
              // The raw I32 is cast without validation, so values outside the enum's named members
              // pass through unchanged.
              Result = (ClothCabinetResult)ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
            case (short)2:
            if (field.Type == TType.List) {
              {
                ClothCabinetChangeList = new List<ClothCabinetChangeBase>();
                TList _list132 = ip.ReadListBegin();
                // The loop bound is the count in the list header; a header of 0 leaves an empty,
                // non-null list with its flag set.
                for( int _i133 = 0; _i133 < _list132.Count; ++_i133)
                {
                  ClothCabinetChangeBase _elem134 = new ClothCabinetChangeBase();
                  _elem134.Read(ip);
                  ClothCabinetChangeList.Add(_elem134);
                }
                ip.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
            case (short)3:
            // A field 3 with a non-list type is skipped, and ClothBagChangeList stays as it was.
            if (field.Type == TType.List) {
              {
                ClothBagChangeList = new List<ClothBagChangeBase>();
                TList _list135 = ip.ReadListBegin();
                for( int _i136 = 0; _i136 < _list135.Count; ++_i136)
                {
                  ClothBagChangeBase _elem137 = new ClothBagChangeBase();
                  _elem137.Read(ip);
                  ClothBagChangeList.Add(_elem137);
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
        TStruct struc = new TStruct("ClothCabinetItemRemoveAck");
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
        // Null is checked first so Count is never read on a missing list; an empty list is
        // dropped, which the receiver sees as null.
        if (ClothCabinetChangeList != null && __isset.ClothCabinetChangeList && ClothCabinetChangeList.Count != 0) {
          TField field = new TField();
          field.Name = "ClothCabinetChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ClothCabinetChangeList.Count));
            foreach (ClothCabinetChangeBase _iter138 in ClothCabinetChangeList)
            {
              _iter138.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Same rule as field 2. For example, a bag list holding two changes writes a list header
        // with count 2 and then two element structs, while an empty list writes nothing.
        if (ClothBagChangeList != null && __isset.ClothBagChangeList && ClothBagChangeList.Count != 0) {
          TField field = new TField();
          field.Name = "ClothBagChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ClothBagChangeList.Count));
            foreach (ClothBagChangeBase _iter139 in ClothBagChangeList)
            {
              _iter139.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker ends the struct; a Read on the other side leaves its loop when it meets
        // it.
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
