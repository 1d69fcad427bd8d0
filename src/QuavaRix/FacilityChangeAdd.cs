/*
 * Wraps one Facility as the payload of a change and serializes it as a Thrift struct whose only
 * field holds that Facility. Write emits it only when it is set and non-null. Read builds a new
 * Facility and lets that Facility's own Read consume the nested struct.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FacilityChangeAdd : TBase
  {
    private Facility _NewFacility;

    public Facility NewFacility
    {
      get
      {
        return _NewFacility;
      }
      set
      {
        __isset.NewFacility = true;
        this._NewFacility = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewFacility;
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
              if (field.Type == TType.Struct)
              {
                // A fresh Facility each time means a second field 1 replaces the first rather than
                // merging into it.
                NewFacility = new Facility();
                NewFacility.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown IDs are skipped, so this reader gets past fields it does not know.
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
        TStruct struc = new TStruct("FacilityChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Without a set, non-null facility, the output is an empty struct holding only the Stop
        // marker.
        if (NewFacility != null && __isset.NewFacility)
        {
          field.Name = "NewFacility";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewFacility.Write(op);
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
