/*
 * Request message carrying a single int EquipmentRef as field 1, read from and written to a Thrift
 * protocol. The setter flags the field, Write emits it only when flagged, and Read assigns it
 * through the setter so the flag follows the decoded value.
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
  /// 의상체결장 아이템 추가 요청<br/>
  /// </remark>
  /// <field name="EquipmentRef">
  /// 체결할 의상 아이템 참조 식별자<br/>
  /// </field>
  public class ClothCabinetItemAddReq : ReqBase, TBase
  {
    private int _EquipmentRef;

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

    private Isset __isset; // 선택적 필드 여부 확인 구조체. true이면 할당, false이면 미할당
    /// <summary>
    /// Hides any base-class Isset via new; tracks the one field this request has.
    /// </summary>
    private new struct Isset
    {
      public bool EquipmentRef; // 선택적 필드 할당 여부 확인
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
              EquipmentRef = ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
            // Any field other than ID 1 is skipped, such as an ItemCount sent as field 2.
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
        TStruct struc = new TStruct("ClothCabinetItemAddReq");
        op.WriteStructBegin(struc);
        // An EquipmentRef that was never assigned is not written, so on the receiver the property
        // reads 0 and its flag stays false.
        if (__isset.EquipmentRef) {
          TField field = new TField();
          field.Name = "EquipmentRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(EquipmentRef);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // In finally so the depth counter is restored even if a write throws midway.
        op.DecrementRecursionDepth();
      }
    }
  }
  /// <summary>
  /// Structure end
  /// </summary>
}
