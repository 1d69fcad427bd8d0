/*
 * Serialises as a Thrift struct with no fields. Read consumes and skips whatever fields arrive
 * until the stop marker, and Write emits only the struct boundaries and a stop marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class ConditionData : TBase
  {
    /// <summary>
    /// Has no flags, since there are no fields to track.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            // Every field ID lands here, so any content in the incoming struct is discarded.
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
        TStruct struc = new TStruct("ConditionData");
        op.WriteStructBegin(struc);
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    public enum Type
    {
    }
  }
}
