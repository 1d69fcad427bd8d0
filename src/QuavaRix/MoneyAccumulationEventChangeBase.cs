/*
 * Wraps a single MoneyAccumulationEventChangeState as field 1 of a Thrift struct and hands the
 * nested reading and writing to that type's own Read and Write. As in the other structs here, the
 * setter raises an __isset flag, and Write checks that flag.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 컨텐츠 상태 변경 정보
  /// </summary>
  public class MoneyAccumulationEventChangeBase : TBase
  {
    private MoneyAccumulationEventChangeState _MoneyAccumulationEventChangeState;

    /// <summary>
    /// 뽑기 이벤트 일부 변화 (MoneyAccumulationEventChangeState),MoneyAccumulationEventChangeState,1
    /// </summary>
    public MoneyAccumulationEventChangeState MoneyAccumulationEventChangeState
    {
      get
      {
        return _MoneyAccumulationEventChangeState;
      }
      set
      {
        __isset.MoneyAccumulationEventChangeState = true;
        this._MoneyAccumulationEventChangeState = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool MoneyAccumulationEventChangeState;
    }

    /// <summary>
    /// A struct-typed field 1 replaces any existing state with a new instance and reads into it;
    /// any other type or ID is skipped.
    /// </summary>
    public void Read (TProtocol ip)
    {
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
              if (field.Type == TType.Struct) {
                MoneyAccumulationEventChangeState = new MoneyAccumulationEventChangeState();
                MoneyAccumulationEventChangeState.Read(ip);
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

    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("MoneyAccumulationEventChangeBase");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // Both checks are needed because assigning null still raises the flag, and calling Write
        // on a null state would throw. A null state therefore leaves only the Stop marker in the
        // output.
        if (MoneyAccumulationEventChangeState != null && __isset.MoneyAccumulationEventChangeState) {
          field.Name = "MoneyAccumulationEventChangeState";
          field.Type = TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          MoneyAccumulationEventChangeState.Write(oprot);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }
  }

}
