/*
 * Describes a contest as a list of player structs plus a closing time and a next opening time,
 * serialized as Thrift fields 1, 2 and 3. Each setter records presence. Read decodes fields in
 * whatever order they arrive and assigns through the setters, and Write emits only the present
 * fields, in ID order. Times are carried as DateTime tick counts, and each player is encoded by
 * its own Read and Write, nested inside this struct.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingContest : TBase
  {
    private List<PondFishingPlayer> _PlayerList;
    private DateTime _WillCloseAt;
    private DateTime _WillNextOpenAt;

    public List<PondFishingPlayer> PlayerList
    {
      get
      {
        return _PlayerList;
      }
      set
      {
        __isset.PlayerList = true;
        this._PlayerList = value;
      }
    }

    public DateTime WillCloseAt
    {
      get
      {
        return _WillCloseAt;
      }
      set
      {
        __isset.WillCloseAt = true;
        this._WillCloseAt = value;
      }
    }

    public DateTime WillNextOpenAt
    {
      get
      {
        return _WillNextOpenAt;
      }
      set
      {
        __isset.WillNextOpenAt = true;
        this._WillNextOpenAt = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool PlayerList;
      public bool WillCloseAt;
      public bool WillNextOpenAt;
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
              if (field.Type == TType.List)
              {
                {
                  // The list is replaced, not appended to, each time field 1 is read. Its length
                  // comes from the list header, so a header count of 2 reads exactly two nested
                  // player structs.
                  PlayerList = new List<PondFishingPlayer>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    PondFishingPlayer _elem1 = new PondFishingPlayer();
                    _elem1.Read(ip);
                    PlayerList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // The I64 is taken as ticks. A value outside DateTime's range throws from the
                // constructor, and the finally block still lowers the recursion depth.
                WillCloseAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64)
              {
                WillNextOpenAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown field IDs are skipped by type, so a stream that carries extra fields still
              // decodes the three known ones.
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
        TStruct struc = new TStruct("PondFishingContest");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A null list is left out even when flagged, so both conditions together decide whether
        // field 1 appears.
        if (PlayerList != null && __isset.PlayerList)
        {
          field.Name = "PlayerList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, PlayerList.Count));
            foreach (PondFishingPlayer _iter2 in PlayerList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.WillCloseAt)
        {
          field.Name = "WillCloseAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only DateTime.Ticks is written, so the Kind is lost and the reader gets an Unspecified
          // DateTime with the same ticks.
          op.WriteI64(WillCloseAt.Ticks);
          op.WriteFieldEnd();
        }
        // Field 3 is checked independently of field 2, so either time can be sent alone.
        if (__isset.WillNextOpenAt)
        {
          field.Name = "WillNextOpenAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI64(WillNextOpenAt.Ticks);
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
