/*
 * Holds one int CollectionRef as Thrift field 1 and reads or writes it through a protocol;
 * ClothCollectionChangeBase nests it as its payload. The setter flags the field, Write sends it
 * only when flagged, and Read sets it through the setter.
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
  /// 의상 컬렉션 보상완료 갱신<br/>
  /// </remark>
  /// <field name="CollectionRef">
  /// 컬렉션 참조 식별자<br/>
  /// </field>
  public class ClothCollectionChangeRewarded : TBase
  {
    private int _CollectionRef;

    public int CollectionRef
    {
      get
      {
        return _CollectionRef;
      }
      set
      {
        __isset.CollectionRef = true;
        this._CollectionRef = value;
      }
    }

    /// <summary>
    /// All false until CollectionRef is assigned, either directly or by Read.
    /// </summary>
    private Isset __isset; // 선택적 필드 여부 확인 구조체. true이면 할당, false이면 미할당
    private struct Isset
    {
      public bool CollectionRef; // 선택적 필드 할당 여부 확인
    }

    public void Read (TProtocol ip)
    {
      // When called from ClothCollectionChangeBase.Read, this adds a second depth level on the
      // same protocol.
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
            // If field 1 has a mismatched type it is skipped, which leaves CollectionRef at 0 and
            // unflagged on a fresh object.
            if (field.Type == TType.I32) {
              CollectionRef = ip.ReadI32();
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ClothCollectionChangeRewarded");
        op.WriteStructBegin(struc);
        // An unassigned CollectionRef is omitted, so the struct then holds only its stop marker.
        if (__isset.CollectionRef) {
          TField field = new TField();
          field.Name = "CollectionRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(CollectionRef);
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
