/*
 * Request to remove a decoration item, encoding only its i32 number as field ID 1. Read and Write
 * follow the same flag-guarded pattern as DecoItemChangeRemove, with the same field ID and type,
 * so the two encode their number identically under different struct names.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DecoItemRemoveReq : ReqBase, TBase
  {
    private int _DecoItemNo;

    public int DecoItemNo
    {
      get
      {
        return _DecoItemNo;
      }
      set
      {
        // Assigning the number here is the only way its flag is raised, and nothing in the class
        // lowers it again.
        __isset.DecoItemNo = true;
        this._DecoItemNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool DecoItemNo;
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
                // A decoded number goes through the setter, so it is written back even when it is
                // 0.
                DecoItemNo = ip.ReadI32();
              }
              else
              {
                // A field 1 with a wire type other than i32 is skipped, so DecoItemNo keeps its
                // previous value and flag.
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
        TStruct struc = new TStruct("DecoItemRemoveReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An instance whose number was never set writes only the Stop marker, and reading that
        // back leaves DecoItemNo at 0 with its flag lowered.
        if (__isset.DecoItemNo)
        {
          field.Name = "DecoItemNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(DecoItemNo);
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
