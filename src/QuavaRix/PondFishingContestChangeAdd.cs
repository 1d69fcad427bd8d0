/*
 * Wraps one whole PondFishingContest as nested struct field 1 and hands the contest's own fields
 * to its Read and Write. The setter marks presence, and Write emits the field only when it is both
 * marked and non-null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingContestChangeAdd : TBase
  {
    private PondFishingContest _NewPondFishingContest;

    public PondFishingContest NewPondFishingContest
    {
      get
      {
        return _NewPondFishingContest;
      }
      set
      {
        __isset.NewPondFishingContest = true;
        this._NewPondFishingContest = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewPondFishingContest;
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
              // Field 1 is accepted only as a Struct. Any other type is skipped, so the stream
              // stays aligned.
              if (field.Type == TType.Struct)
              {
                // The contest is created and assigned before it is filled from the stream, so the
                // property is already marked present. If the nested read throws, the partly filled
                // contest stays assigned.
                NewPondFishingContest = new PondFishingContest();
                NewPondFishingContest.Read(ip);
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
        TStruct struc = new TStruct("PondFishingContestChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (NewPondFishingContest != null && __isset.NewPondFishingContest)
        {
          field.Name = "NewPondFishingContest";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The nested Write emits its own struct begin, fields, stop and end between this field's
          // begin and end markers.
          NewPondFishingContest.Write(op);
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
