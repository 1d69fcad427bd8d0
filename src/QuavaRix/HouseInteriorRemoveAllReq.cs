/*
 * Request with no fields of its own. Read consumes and discards whatever fields arrive up to Stop,
 * and Write emits an empty struct containing only the Stop marker.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 家具の家具ロケーションを削除します。
  /// </summary>
  [Serializable]
  public class HouseInteriorRemoveAllReq : ReqBase, TBase
  {

    public HouseInteriorRemoveAllReq() {
    }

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
            default: 
              // With no known IDs, every incoming field is skipped, so an instance is left
              // unchanged.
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("HouseInteriorRemoveAllReq");
        op.WriteStructBegin(struc);
        // Even with no fields, the Stop marker is needed so the reader can find the end of the
        // struct.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }
  }

}
