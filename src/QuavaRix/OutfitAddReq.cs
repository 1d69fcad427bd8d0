/*
 * Serializes a request with one integer equipment reference as Thrift field 1 (I32). The setter
 * flags presence, so Write sends the value only after it has been assigned, then the stop marker.
 * Read takes field 1 only when it arrives as an I32 and skips every other field.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class OutfitAddReq : ReqBase, TBase
  {
    private int _EquipmentRef;

    public int EquipmentRef
    {
      get
      {
        return _EquipmentRef;
      }
      set
      {
        __isset.EquipmentRef = true;
        this._EquipmentRef = value;
      }
    }

    /// <summary>
    /// Assigning 0 still sets the flag, so a zero reference is written.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool EquipmentRef;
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
          // Dispatch is by ID plus wire type. A mismatched type under ID 1 is skipped and
          // EquipmentRef is not changed.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // Goes through the property, so the decoded reference is flagged and survives a
                // later Write.
                EquipmentRef = ip.ReadI32();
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
        TStruct struc = new TStruct("OutfitAddReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.EquipmentRef)
        {
          field.Name = "EquipmentRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(EquipmentRef);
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
