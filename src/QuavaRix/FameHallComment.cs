/*
 * Carries a comment block for Thrift transfer: a list of comment items and an expiry time. Setters
 * flag fields as assigned, and Write emits only flagged fields that are not null. Read fills the
 * fields back by ID and hands each list element to FameHallCommentItem.Read. The expiry is sent on
 * the wire as a 64-bit tick count rather than as a structured date.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FameHallComment : TBase
  {
    private List<FameHallCommentItem> _CommentList;
    private DateTime _ExpireAt;

    public List<FameHallCommentItem> CommentList
    {
      get
      {
        return _CommentList;
      }
      set
      {
        __isset.CommentList = true;
        this._CommentList = value;
      }
    }

    public DateTime ExpireAt
    {
      get
      {
        return _ExpireAt;
      }
      set
      {
        __isset.ExpireAt = true;
        this._ExpireAt = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool CommentList;
      public bool ExpireAt;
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
                  // Replaces rather than appends to any existing list, so a repeated field 1 keeps
                  // only the last list.
                  CommentList = new List<FameHallCommentItem>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    FameHallCommentItem _elem1 = new FameHallCommentItem();
                    _elem1.Read(ip);
                    CommentList.Add(_elem1);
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
                // The raw I64 is taken as DateTime ticks, in 100-nanosecond units since 1 January
                // of year 1. new DateTime throws ArgumentOutOfRangeException for negative values
                // or values above DateTime.MaxValue.Ticks, and the result has
                // DateTimeKind.Unspecified.
                ExpireAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("FameHallComment");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A null list with its flag raised is left out rather than written as an empty list.
        if (CommentList != null && __isset.CommentList)
        {
          field.Name = "CommentList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, CommentList.Count));
            foreach (FameHallCommentItem _iter2 in CommentList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Written whenever the flag is set, even if ExpireAt is default(DateTime), which goes out
        // as tick count 0.
        if (__isset.ExpireAt)
        {
          field.Name = "ExpireAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only Ticks is written, so a round trip keeps the tick value but not the DateTimeKind.
          op.WriteI64(ExpireAt.Ticks);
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
