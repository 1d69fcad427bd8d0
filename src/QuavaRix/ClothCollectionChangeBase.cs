/*
 * Wraps one optional nested ClothCollectionChangeRewarded as Thrift struct field 1 and hands its
 * encoding to that object's own Read and Write. The setter flags the field, and Write emits it
 * only when it is both flagged and non-null. Read creates a fresh instance and then lets it decode
 * itself from the same protocol.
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
  /// 의상 컬렉션 변경 정보<br/>
  /// </remark>
  /// <field name="ClothCollectionChangeRewarded">
  /// 의상 컬렉션 보상완료 갱신<br/>
  /// </field>
  public class ClothCollectionChangeBase : TBase
  {
    private ClothCollectionChangeRewarded _ClothCollectionChangeRewarded;

    public ClothCollectionChangeRewarded ClothCollectionChangeRewarded
    {
      get
      {
        return _ClothCollectionChangeRewarded;
      }
      set
      {
        __isset.ClothCollectionChangeRewarded = true;
        this._ClothCollectionChangeRewarded = value;
      }
    }

    private Isset __isset; // 선택적 필드 여부 확인 구조체. true이면 할당, false이면 미할당
    /// <summary>
    /// Starts false; setting the property to null leaves the flag true, but Write still skips the
    /// field.
    /// </summary>
    private struct Isset
    {
      public bool ClothCollectionChangeRewarded; // 선택적 필드 할당 여부 확인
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
            case (short)1:
            if (field.Type == TType.Struct) {
              // A new instance is created before reading, so a repeated field 1 never merges into
              // an earlier object.
              ClothCollectionChangeRewarded = new ClothCollectionChangeRewarded();
              ClothCollectionChangeRewarded.Read(ip);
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
        TStruct struc = new TStruct("ClothCollectionChangeBase");
        op.WriteStructBegin(struc);
        // Both checks are needed: the flag alone can be true with a null value, which would fail
        // at the Write call below.
        if (ClothCollectionChangeRewarded != null && __isset.ClothCollectionChangeRewarded) {
          TField field = new TField();
          field.Name = "ClothCollectionChangeRewarded";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The nested Write adds its own depth increment, so the counter goes one level deeper
          // during this call.
          ClothCollectionChangeRewarded.Write(op);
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
