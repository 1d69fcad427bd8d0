/*
 * Encodes a request with no fields: Write emits an empty struct containing only the Stop marker,
 * and Read consumes and skips any fields it finds until Stop.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 아이템 모두 삭제.
  /// </summary>
  public class BarnItemRemoveAllReq : ReqBase
  {
    public BarnItemRemoveAllReq() {
    }

    public void Read (TProtocol ip)
    {
      // The finally block restores the depth even if skipping a field fails.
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
            // Every field is unknown to this struct, so any field a sender includes is skipped by
            // wire type.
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
        TStruct struc = new TStruct("BarnItemRemoveAllReq");
        op.WriteStructBegin(struc);
        // With nothing to write, Stop follows the struct header at once.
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
