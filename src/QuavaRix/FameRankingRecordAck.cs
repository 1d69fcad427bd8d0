/*
 * Carries a RankingResult code, a list of FameChangeBase entries and a nested FameRanking as an
 * AckBase message serialized through Thrift. Read builds each list element with new
 * FameChangeBase() and that element's own Read, so every element is decoded as that exact type.
 * Write calls Write on each element in turn. Only fields assigned through setters or Read are
 * written, and the list and the ranking are also skipped when null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FameRankingRecordAck : AckBase, TBase
  {
    private RankingResult _Result;
    /// <summary>
    /// Every element read from the wire is a plain FameChangeBase; Read never produces a derived
    /// type for an element.
    /// </summary>
    private List<FameChangeBase> _FameChangeList;
    private FameRanking _FameRanking;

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

    public List<FameChangeBase> FameChangeList
    {
      get
      {
        return _FameChangeList;
      }
      set
      {
        __isset.FameChangeList = true;
        this._FameChangeList = value;
      }
    }

    public FameRanking FameRanking
    {
      get
      {
        return _FameRanking;
      }
      set
      {
        __isset.FameRanking = true;
        this._FameRanking = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool FameChangeList;
      public bool FameRanking;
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
                // The cast stores any 32-bit code, defined in RankingResult or not.
                Result = (RankingResult)ip.ReadI32();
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
                  // The list is rebuilt from scratch for each occurrence of field 2, and elements
                  // are added in wire order.
                  FameChangeList = new List<FameChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // Runs exactly the header count. A count of 0 produces an empty list that is
                  // still flagged and will be written back as an empty list.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    FameChangeBase _elem1 = new FameChangeBase();
                    _elem1.Read(ip);
                    FameChangeList.Add(_elem1);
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
              if (field.Type == TType.Struct)
              {
                // A new FameRanking replaces any earlier one; its flag is raised before its nested
                // read.
                FameRanking = new FameRanking();
                FameRanking.Read(ip);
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
        TStruct struc = new TStruct("FameRankingRecordAck");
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
        if (FameChangeList != null && __isset.FameChangeList)
        {
          field.Name = "FameChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The count goes into the list header before the loop. Changing the list during the
            // loop makes the List enumerator throw InvalidOperationException.
            op.WriteListBegin(new TList(TType.Struct, FameChangeList.Count));
            foreach (FameChangeBase _iter2 in FameChangeList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // A null ranking with a raised flag is left out.
        if (FameRanking != null && __isset.FameRanking)
        {
          field.Name = "FameRanking";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          FameRanking.Write(op);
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
