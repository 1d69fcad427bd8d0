/*
 * Carries a RankingResult code and a FameRankingRanker as an AckBase message serialized through
 * Thrift. The result code travels as an I32 cast to and from the enum. The ranker struct is handed
 * to FameRankingRanker's Read and Write. Only flagged fields are written, and unknown or mistyped
 * fields are skipped on read.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FameRankingRankerAck : AckBase, TBase
  {
    private RankingResult _Result;
    private FameRankingRanker _Ranker;

    public RankingResult Result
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

    public FameRankingRanker Ranker
    {
      get
      {
        return _Ranker;
      }
      set
      {
        __isset.Ranker = true;
        this._Ranker = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool Ranker;
    }

    public void Read(TProtocol ip)
    {
      // This increment stacks with the one in FameRankingRanker.Read, so the protocol's depth
      // count grows with each nesting level.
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
                // The enum cast accepts any integer, so an undefined code stays as its raw number.
                Result = (RankingResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // Replaces any ranker already held; the flag is raised before the nested read
                // begins.
                Ranker = new FameRankingRanker();
                Ranker.Read(ip);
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
        TStruct struc = new TStruct("FameRankingRankerAck");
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
        // A Ranker set to null raises its flag but is skipped here, so the field is simply absent
        // from the output.
        if (Ranker != null && __isset.Ranker)
        {
          field.Name = "Ranker";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Ranker.Write(op);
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
