/*
 * Carries a time-skip request over a Thrift protocol as an int FactoryNo, a long ProductNo and an
 * int TicketRef. Setters record presence in __isset, Write emits only the recorded fields, and
 * Read restores them through the same setters until it reaches the Stop marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FactoryProductTimeSkipReq : ReqBase, TBase
  {
    private int _FactoryNo;
    private long _ProductNo;
    private int _TicketRef;

    public int FactoryNo
    {
      get
      {
        return _FactoryNo;
      }
      set
      {
        __isset.FactoryNo = true;
        this._FactoryNo = value;
      }
    }

    public long ProductNo
    {
      get
      {
        return _ProductNo;
      }
      set
      {
        __isset.ProductNo = true;
        this._ProductNo = value;
      }
    }

    public int TicketRef
    {
      get
      {
        return _TicketRef;
      }
      set
      {
        __isset.TicketRef = true;
        this._TicketRef = value;
      }
    }

    /// <summary>
    /// Once a flag is true it stays true here, so assigning zero still sends zero, and a field
    /// never assigned is omitted.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool FactoryNo;
      public bool ProductNo;
      public bool TicketRef;
    }

    public void Read(TProtocol ip)
    {
      // Balanced by the decrement in the finally block, so a failed read still leaves the depth as
      // it found it.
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
          // This numbering puts FactoryNo at 1 and ProductNo at 2, unlike
          // FactoryProductFinishNowReq, where they are 2 and 3. Values are matched by ID, not by
          // name.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                FactoryNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // A ProductNo sent with any wire type other than I64 is skipped, and the field stays
              // unset.
              if (field.Type == TType.I64)
              {
                ProductNo = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                TicketRef = ip.ReadI32();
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
        TStruct struc = new TStruct("FactoryProductTimeSkipReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.FactoryNo)
        {
          field.Name = "FactoryNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FactoryNo);
          op.WriteFieldEnd();
        }
        if (__isset.ProductNo)
        {
          field.Name = "ProductNo";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(ProductNo);
          op.WriteFieldEnd();
        }
        if (__isset.TicketRef)
        {
          field.Name = "TicketRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(TicketRef);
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
