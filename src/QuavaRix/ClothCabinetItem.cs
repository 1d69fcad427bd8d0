/*
 * Holds one cabinet slot entry, an int reference and a 16-bit count, and moves it to and from a
 * Thrift protocol stream. Each property setter records in __isset that the value was assigned.
 * Write checks those flags so only assigned fields go on the wire, and Read assigns through the
 * same setters so a decoded object reports the same fields as set. Read and Write each raise the
 * recursion depth on entry and lower it again in finally.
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
  /// 의상체결장 한칸 아이템<br/>
  /// </remark>
  /// <field name="EquipmentRef">
  /// 정수형 참조 식별자<br/>
  /// </field>
  /// <field name="ItemCount">
  /// 아이템 개수<br/>
  /// </field>
  public class ClothCabinetItem : TBase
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

    /// <summary>
    /// Starts all false because it is a struct field; setting a property, even to 0, makes that
    /// field count as present for Write.
    /// </summary>
    private Isset __isset; // 선택적 필드 여부 확인 구조체. true이면 할당, false이면 미할당
    private struct Isset
    {
      public bool EquipmentRef; // 선택적 필드 할당 여부 확인
      public bool ItemCount;    // 선택적 필드 할당 여부 확인
    }

    public void Read (TProtocol ip)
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
            // A field whose ID matches but whose wire type differs is skipped, leaving the
            // property and its flag untouched.
            case (short)1:
            if (field.Type == TType.I32) {
              EquipmentRef = ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
            case (short)2:
            if (field.Type == TType.I16) {
              ItemCount = ip.ReadI16();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
            // Unknown field IDs are skipped, so a stream from a sender with extra fields still
            // decodes.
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ClothCabinetItem");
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
        // ItemCount goes out as I16, so only values from -32768 to 32767 can be carried.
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
