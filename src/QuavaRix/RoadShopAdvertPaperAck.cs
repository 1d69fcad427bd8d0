/*
 * Carries the reply to a RoadShopAdvertPaperReq-style exchange: a RoadShopResult code and an
 * optional RoadShopAdvertPaper, converted to and from Thrift's field-tagged struct encoding.
 * Setting either property records it in __isset, and Write emits only recorded fields, so a field
 * never assigned is absent from the output and the reader keeps its own default. Read fills the
 * properties through their setters, so a decoded message can be written back out with the same
 * fields present.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RoadShopAdvertPaperAck : AckBase, TBase
  {
    private RoadShopResult _Result;
    private RoadShopAdvertPaper _AdvertPaper;

    public RoadShopResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public RoadShopAdvertPaper AdvertPaper
    {
      get
      {
        return _AdvertPaper;
      }
      set
      {
        __isset.AdvertPaper = true;
        this._AdvertPaper = value;
      }
    }

    /// <summary>
    /// One flag per property, raised by the setters and never cleared; assigning null to
    /// AdvertPaper still raises its flag, and Write's own null check is what leaves that field out.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool AdvertPaper;
    }

    /// <summary>
    /// Reads fields until the stop marker. Field 1 must arrive as I32 and field 2 as Struct;
    /// otherwise the value is skipped and the property keeps its prior value and flag. Unknown IDs
    /// are skipped too, so a sender with extra fields still decodes.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally, so the protocol's nesting count is restored even
      // when a read throws partway.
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
                // The enum cast keeps any integer, including ones outside RoadShopResult's named
                // values.
                Result = (RoadShopResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // A fresh object is built per occurrence, so a repeated field 2 replaces the
                // earlier one rather than merging into it.
                AdvertPaper = new RoadShopAdvertPaper();
                AdvertPaper.Read(ip);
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

    /// <summary>
    /// Emits Result, then AdvertPaper, and always ends with the stop marker that Read's loop waits
    /// for. For example, with only Result assigned, the output is field 1 (I32) followed by stop.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RoadShopAdvertPaperAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (AdvertPaper != null && __isset.AdvertPaper)
        {
          field.Name = "AdvertPaper";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          AdvertPaper.Write(op);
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
