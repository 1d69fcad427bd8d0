/*
 * Carries the reply to a paper request: an enum Result code, a list of PondFishingPaperItem
 * entries, and an expiry time. Setters flag presence in Isset, and Write sends only flagged
 * fields, with the list also required to be non-null. The expiry crosses the wire as a 64-bit
 * DateTime tick count. Read turns that count back into a DateTime, dispatching each field by ID
 * and wire type and skipping the rest.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingContestPaperAck : AckBase, TBase
  {
    private PondFishingContestResult _Result;
    private List<PondFishingPaperItem> _PaperItemList;
    /// <summary>
    /// As a value type it defaults to DateTime.MinValue, whose Ticks is 0; that value is written if
    /// the flag has been set.
    /// </summary>
    private DateTime _PaperExpireAt;

    public PondFishingContestResult Result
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

    public List<PondFishingPaperItem> PaperItemList
    {
      get
      {
        return _PaperItemList;
      }
      set
      {
        __isset.PaperItemList = true;
        this._PaperItemList = value;
      }
    }

    public DateTime PaperExpireAt
    {
      get
      {
        return _PaperExpireAt;
      }
      set
      {
        __isset.PaperExpireAt = true;
        this._PaperExpireAt = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool PaperItemList;
      public bool PaperExpireAt;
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
                Result = (PondFishingContestResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List)
              {
                {
                  PaperItemList = new List<PondFishingPaperItem>();
                  TList _list1 = ip.ReadListBegin();
                  // The header count fixes how many PondFishingPaperItem structs are read; a count
                  // of 0 yields an empty, flagged list.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    PondFishingPaperItem _elem1 = new PondFishingPaperItem();
                    _elem1.Read(ip);
                    PaperItemList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64)
              {
                // The DateTime constructor throws ArgumentOutOfRangeException for a tick count
                // below 0 or above DateTime.MaxValue.Ticks; the result's Kind is Unspecified, so
                // UTC versus local is not recovered from the wire.
                PaperExpireAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("PondFishingContestPaperAck");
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
        if (PaperItemList != null && __isset.PaperItemList)
        {
          field.Name = "PaperItemList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, PaperItemList.Count));
            foreach (PondFishingPaperItem _iter2 in PaperItemList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Guarded by the flag only, because a DateTime cannot be null.
        if (__isset.PaperExpireAt)
        {
          field.Name = "PaperExpireAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // Ticks counts 100-nanosecond intervals from DateTime.MinValue, so one day is
          // 864,000,000,000 ticks; Kind is not sent, so a value read back has equal Ticks but Kind
          // Unspecified.
          op.WriteI64(PaperExpireAt.Ticks);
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
