/*
 * Carries one optional 32-bit integer, DwellerActionCapacity, as a Thrift struct with field ID 1.
 * Assigning the property through its setter records that the field was set, and Write emits the
 * field only when that record exists. A fresh instance therefore serializes as an empty struct.
 * Read fills the property from a matching I32 field and passes over everything else.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DwellerActionChangeCapacity : TBase
  {
    private int _DwellerActionCapacity;

    public int DwellerActionCapacity
    {
      get
      {
        return _DwellerActionCapacity;
      }
      set
      {
        // The flag is raised even when 0 is assigned, so Write will emit an explicit zero rather
        // than omit the field.
        __isset.DwellerActionCapacity = true;
        this._DwellerActionCapacity = value;
      }
    }

    /// <summary>
    /// Holds one presence flag per field; nothing in this class clears it, so once set a field
    /// stays set.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool DwellerActionCapacity;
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
            case 1:
              if (field.Type == TType.I32)
              {
                DwellerActionCapacity = ip.ReadI32();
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
        TStruct struc = new TStruct("DwellerActionChangeCapacity");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.DwellerActionCapacity)
        {
          field.Name = "DwellerActionCapacity";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(DwellerActionCapacity);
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
