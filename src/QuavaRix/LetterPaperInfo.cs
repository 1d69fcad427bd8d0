/*
 * Holds a count and a last-update time and serializes both with Thrift: the count as a 32-bit
 * integer in field 1 and the time as a 64-bit tick count in field 2. Both are value types, so
 * Write checks only the Isset flags. Once a setter has run, the field is sent even if its value is
 * zero or DateTime.MinValue, while a never-assigned field is left out.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LetterPaperInfo : TBase
  {
    private int _LetterPaperCount;
    private DateTime _LetterPaperLastUpdateAt;

    public int LetterPaperCount
    {
      get
      {
        return _LetterPaperCount;
      }
      set
      {
        __isset.LetterPaperCount = true;
        this._LetterPaperCount = value;
      }
    }

    public DateTime LetterPaperLastUpdateAt
    {
      get
      {
        return _LetterPaperLastUpdateAt;
      }
      set
      {
        __isset.LetterPaperLastUpdateAt = true;
        this._LetterPaperLastUpdateAt = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool LetterPaperCount;
      public bool LetterPaperLastUpdateAt;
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
                LetterPaperCount = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // The ticks become a DateTime whose Kind is Unspecified, because Kind is not on
                // the wire; a value written from a UTC time comes back with the same ticks but
                // without the UTC marking. A tick count below zero or above
                // DateTime.MaxValue.Ticks makes the DateTime constructor throw.
                LetterPaperLastUpdateAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("LetterPaperInfo");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.LetterPaperCount)
        {
          field.Name = "LetterPaperCount";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(LetterPaperCount);
          op.WriteFieldEnd();
        }
        if (__isset.LetterPaperLastUpdateAt)
        {
          field.Name = "LetterPaperLastUpdateAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Ticks counts 100-nanosecond intervals from DateTime.MinValue, so
          // DateTime.MinValue.AddDays(1) is written as 864000000000 and Read rebuilds the same
          // instant from it.
          op.WriteI64(LetterPaperLastUpdateAt.Ticks);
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
