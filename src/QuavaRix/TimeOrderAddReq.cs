/*
 * Serializes a request that has no fields of its own. Write emits an empty Thrift struct, and Read
 * consumes one and discards its contents, while still counting and restoring recursion depth like
 * the other messages.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class TimeOrderAddReq : ReqBase, Thrift.Protocol.TBase
  {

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
          // With no declared IDs, every incoming field is skipped, so any payload between the
          // struct markers is consumed and dropped.
          switch (field.ID)
          {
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
        TStruct struc = new TStruct("TimeOrderAddReq");
        op.WriteStructBegin(struc);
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
