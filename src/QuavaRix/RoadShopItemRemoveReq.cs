/*
 * Carries a single slot number and converts it to and from a Thrift protocol. Its setter marks the
 * slot as assigned, Write emits the slot only then, and Read assigns it through that same setter.
 */
namespace QuavaRix
{
  using System;
  using Thrift;
  using Thrift.Collections;
  using Thrift.Protocol;
  using Thrift.Transport;

  public class RoadShopItemRemoveReq : ReqBase, TBase
  {
    private short _SlotNo;
    private Isset __isset;

    public short SlotNo
    {
      get
      {
        return this._SlotNo;
      }
      set
      {
        this.__isset.SlotNo = true;
        this._SlotNo = value;
      }
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
            break;
          // Only field 1 read as I16 is taken; field 1 with any other type, and every other ID, is
          // skipped.
          if ((int) field.ID == 1)
          {
            if (field.Type == TType.I16)
              this.SlotNo = ip.ReadI16();
            else
              TProtocolUtil.Skip(ip, field.Type);
          }
          else
            TProtocolUtil.Skip(ip, field.Type);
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
        TStruct struc = new TStruct("RoadShopItemRemoveReq");
        op.WriteStructBegin(struc);
        // An unassigned slot is left out entirely, so a slot of 0 is sent only when it was
        // explicitly set, and a reader that gets nothing keeps its own prior value.
        if (this.__isset.SlotNo)
        {
          TField field = new TField();
          field.Name = "SlotNo";
          field.Type = TType.I16;
          field.ID = (short) 1;
          op.WriteFieldBegin(field);
          op.WriteI16(this.SlotNo);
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

    private struct Isset
    {
      public bool SlotNo;
    }
  }
}
