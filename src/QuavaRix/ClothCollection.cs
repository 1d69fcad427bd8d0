/*
 * Holds a character's list of integer collection references and reads or writes it as Thrift field
 * 1, a list of I32. The setter flags the list as assigned. Write sends it only when it is
 * non-null, flagged and non-empty, and Read rebuilds it from the stream.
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
  /// 캐릭터의 의상 컬렉션 정보<br/>
  /// </remark>
  /// <field name="RewardedList">
  /// 보상완료된 의상 컬렉션 참조 식별자 배열<br/>
  /// </field>
  public class ClothCollection : TBase
  {
    private List<int> _RewardedList;

    public List<int> RewardedList
    {
      get
      {
        return _RewardedList;
      }
      set
      {
        __isset.RewardedList = true;
        this._RewardedList = value;
      }
    }

    /// <summary>
    /// A struct field, so the flag starts false; assigning null still sets it, and the null check
    /// in Write then suppresses the field.
    /// </summary>
    private Isset __isset; // 선택적 필드 여부 확인 구조체. true이면 할당, false이면 미할당
    private struct Isset
    {
      public bool RewardedList; // 선택적 필드 할당 여부 확인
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
            if (field.Type == TType.List) {
              {
                // Each time field 1 appears, a new list replaces any existing one.
                RewardedList = new List<int>();
                TList _list173 = ip.ReadListBegin();
                for( int _i174 = 0; _i174 < _list173.Count; ++_i174)
                {
                  int _elem175 = 0;
                  // Each element is a bare I32 with no struct framing, so a list header of count 2
                  // is followed by exactly two ReadI32 calls.
                  _elem175 = ip.ReadI32();
                  RewardedList.Add(_elem175);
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ClothCollection");
        op.WriteStructBegin(struc);
        // Example: RewardedList = [3, 7] writes a list header of type I32 with count 2, then 3 and
        // 7. An empty list writes no field, so the reader's RewardedList stays null.
        if (RewardedList != null && __isset.RewardedList && RewardedList.Count != 0) {
          TField field = new TField();
          field.Name = "RewardedList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.I32, RewardedList.Count));
            foreach (int _iter176 in RewardedList)
            {
              op.WriteI32(_iter176);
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
