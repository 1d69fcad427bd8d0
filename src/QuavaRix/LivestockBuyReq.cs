/*
 * Carries two ints, LivestockRef (field 1) and RanchNo (field 2), over a Thrift protocol. Each has
 * a presence flag that its setter raises and that Write uses to choose which fields to send.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LivestockBuyReq : ReqBase, TBase
  {
    private int _LivestockRef;
    private int _RanchNo;

    public int LivestockRef
    {
      get
      {
        return _LivestockRef;
      }
      set
      {
        __isset.LivestockRef = true;
        this._LivestockRef = value;
      }
    }

    public int RanchNo
    {
      get
      {
        return _RanchNo;
      }
      set
      {
        __isset.RanchNo = true;
        this._RanchNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool LivestockRef;
      public bool RanchNo;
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
          // The fields may arrive in either order. Each is accepted only with type I32, and other
          // types or IDs are skipped without touching the properties.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                LivestockRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // Going through the setter marks RanchNo present, so it is written again if this
                // object is serialised later.
                RanchNo = ip.ReadI32();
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
        TStruct struc = new TStruct("LivestockBuyReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The two fields are written independently. Setting only LivestockRef = 7 sends field 1
        // with 7 and no field 2.
        if (__isset.LivestockRef)
        {
          field.Name = "LivestockRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(LivestockRef);
          op.WriteFieldEnd();
        }
        // Once assigned, a RanchNo of 0 counts as set and is sent, because the flag, not the
        // value, decides.
        if (__isset.RanchNo)
        {
          field.Name = "RanchNo";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(RanchNo);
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
