/*
 * Reply to the end of a play: a result code plus two lists of self-encoding structs, ticket
 * changes in field 2 and contest changes in field 3. Read rebuilds a list from scratch whenever
 * its field arrives, using the element count from the list header. Write sends a list only if it
 * is non-null and was assigned through its setter. Fields are read in whatever order they arrive
 * but always written in ID order 1, 2, 3.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingPlayEndAck : AckBase, TBase
  {
    private PondFishingContestResult _Result;
    private List<TicketChangeBase> _TicketChangeList;
    private List<PondFishingContestChangeBase> _PondFishingContestChangeList;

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

    public List<TicketChangeBase> TicketChangeList
    {
      get
      {
        return _TicketChangeList;
      }
      set
      {
        __isset.TicketChangeList = true;
        this._TicketChangeList = value;
      }
    }

    public List<PondFishingContestChangeBase> PondFishingContestChangeList
    {
      get
      {
        return _PondFishingContestChangeList;
      }
      set
      {
        __isset.PondFishingContestChangeList = true;
        this._PondFishingContestChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool TicketChangeList;
      public bool PondFishingContestChangeList;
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
                  // A new list replaces any earlier one, so a repeated field 2 leaves only the
                  // last copy's elements rather than merging them.
                  TicketChangeList = new List<TicketChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop bound comes from the stream header. A count of 2 reads two
                  // TicketChangeBase structs, each through its own Read, which nests one level
                  // deeper in recursion depth.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    TicketChangeBase _elem1 = new TicketChangeBase();
                    _elem1.Read(ip);
                    TicketChangeList.Add(_elem1);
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
              if (field.Type == TType.List)
              {
                {
                  PondFishingContestChangeList = new List<PondFishingContestChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    PondFishingContestChangeBase _elem2 = new PondFishingContestChangeBase();
                    _elem2.Read(ip);
                    PondFishingContestChangeList.Add(_elem2);
                  }
                  ip.ReadListEnd();
                }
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
        TStruct struc = new TStruct("PondFishingPlayEndAck");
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
        // Both conditions matter. A list assigned null is flagged but skipped here, and a list
        // never assigned stays null and unflagged. An empty assigned list is still written, with
        // count 0.
        if (TicketChangeList != null && __isset.TicketChangeList)
        {
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header states the element count before any element is written, and the reader
            // trusts it to know how many structs follow.
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter3 in TicketChangeList)
            {
              _iter3.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The ticket list's rule applies here too: field 3 goes out only when the contest change
        // list is non-null and flagged.
        if (PondFishingContestChangeList != null && __isset.PondFishingContestChangeList)
        {
          field.Name = "PondFishingContestChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, PondFishingContestChangeList.Count));
            foreach (PondFishingContestChangeBase _iter4 in PondFishingContestChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // Decrementing in finally pairs with the increment at entry, so an exception from an
        // element's Write does not leave the depth count raised.
        op.DecrementRecursionDepth();
      }
    }
  }
}
