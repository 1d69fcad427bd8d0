/*
 * Request message holding an int EquipmentRef and a 16-bit ItemCount, serialized through a Thrift
 * protocol. It matches ClothCabinetItem field for field, with IDs 1 and 2 and the same types, and
 * differs only in the struct name handed to WriteStructBegin. Each setter flags its field, Write
 * sends only flagged fields, and Read sets them back through the setters.
 */
using System;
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
  /// 의상체결장 아이템 추가(핵) 요청<br/>
  /// </remark>
  /// <field name="EquipmentRef">
  /// 체결할 의상 아이템 참조 식별자<br/>
  /// </field>
  /// <field name="ItemCount">
  /// 아이템 개수<br/>
  /// </field>
  public class ClothCabinetItemAddHackReq : ReqBase, TBase
  {
    private int _EquipmentRef;
    private short _ItemCount;

    public int EquipmentRef
    {
      get
      {
        return _EquipmentRef;
      }
      set
      {
        __isset.EquipmentRef = true;
        this._EquipmentRef = value;
      }
    }

    public short ItemCount
    {
      get
      {
        return _ItemCount;
      }
      set
      {
        __isset.ItemCount = true;
        this._ItemCount = value;
      }
    }

    private Isset __isset; // 선택적 필드 여부 확인 구조체. true이면 할당, false이면 미할당
    /// <summary>
    /// Both flags start false, so a new request with no properties set writes only the stop marker.
    /// </summary>
    private new struct Isset
    {
      public bool EquipmentRef; // 선택적 필드 할당 여부 확인
      public bool ItemCount; // 선택적 필드 할당 여부 확인
    }

    /// <summary>
    /// Declared new, so it is reached through TBase or a ClothCabinetItemAddHackReq reference, but
    /// not through a base-class reference if the base declares its own Read.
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
              EquipmentRef = ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
            // A count sent with another integer type, such as I32, does not match here and is
            // skipped.
            case (short)2:
            if (field.Type == TType.I16) {
              // ReadI16 fills a short directly, so no range check is needed on decode.
              ItemCount = ip.ReadI16();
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
        TStruct struc = new TStruct("ClothCabinetItemAddHackReq");
        op.WriteStructBegin(struc);
        if (__isset.EquipmentRef) {
          TField field = new TField();
          field.Name = "EquipmentRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(EquipmentRef);
          op.WriteFieldEnd();
        }
        // Written only when assigned; a count left unset is omitted rather than sent as 0.
        if (__isset.ItemCount) {
          TField field = new TField();
          field.Name = "ItemCount";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(ItemCount);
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
