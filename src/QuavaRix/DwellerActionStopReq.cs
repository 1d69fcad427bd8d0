/*
 * Requests that the action of one dweller group stop, naming the group by the 32-bit
 * DwellerGroupRef in Thrift field 1. Read assigns through the setter, so a decoded request is
 * marked and will re-serialize the same field. An instance that was neither decoded nor assigned
 * writes an empty struct.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DwellerActionStopReq : ReqBase, TBase
  {
    private int _DwellerGroupRef;

    public int DwellerGroupRef
    {
      get
      {
        return _DwellerGroupRef;
      }
      set
      {
        __isset.DwellerGroupRef = true;
        this._DwellerGroupRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool DwellerGroupRef;
    }

    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally so the protocol's recursion counter returns to its
      // prior level whether the read completes or throws.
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
            case 1:
              if (field.Type == TType.I32)
              {
                // Assignment through the property raises the presence flag that Write checks.
                DwellerGroupRef = ip.ReadI32();
              }
              else
              {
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
        TStruct struc = new TStruct("DwellerActionStopReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.DwellerGroupRef)
        {
          field.Name = "DwellerGroupRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(DwellerGroupRef);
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
}
