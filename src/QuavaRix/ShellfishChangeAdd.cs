/*
 * Wraps one Shellfish as the added item of a change and serializes it as a single struct field
 * with ID 1. Read builds a new Shellfish and lets it read its own nested struct from the same
 * protocol, and Write hands the protocol to that Shellfish in the same way. Each level increments
 * the shared depth counter.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class ShellfishChangeAdd : TBase
  {
    private Shellfish _NewShellfish;

    public Shellfish NewShellfish
    {
      get
      {
        return _NewShellfish;
      }
      set
      {
        __isset.NewShellfish = true;
        this._NewShellfish = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewShellfish;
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
                // Every occurrence of field 1 creates a new Shellfish, so a repeated field
                // replaces the earlier one instead of merging into it.
                NewShellfish = new Shellfish();
                NewShellfish.Read(ip);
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
        TStruct struc = new TStruct("ShellfishChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A flagged but null NewShellfish is left out, so this struct can be written with no
        // fields at all.
        if (NewShellfish != null && __isset.NewShellfish)
        {
          field.Name = "NewShellfish";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewShellfish.Write(op);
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
