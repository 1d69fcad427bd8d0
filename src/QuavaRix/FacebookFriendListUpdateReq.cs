/*
 * Moves a request carrying a 64-bit Checksum (ID 1) and a list of 64-bit ids, IdList (ID 2). Read
 * rebuilds the list from the element count in the list header. Write sends a list header typed I64
 * with the current count, then each id in order: IdList {5, 7} goes out as header (I64, 2)
 * followed by 5 and 7. Nothing here computes Checksum or compares it with IdList; both are carried
 * as given.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FacebookFriendListUpdateReq : ReqBase, TBase
  {
    private long _Checksum;
    private List<long> _IdList;

    public long Checksum
    {
      get
      {
        return _Checksum;
      }
      set
      {
        __isset.Checksum = true;
        this._Checksum = value;
      }
    }

    public List<long> IdList
    {
      get
      {
        return _IdList;
      }
      set
      {
        __isset.IdList = true;
        this._IdList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Checksum;
      public bool IdList;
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
              if (field.Type == TType.I64)
              {
                // Must arrive typed I64; any other type under ID 1 is skipped, leaving Checksum
                // unflagged.
                Checksum = ip.ReadI64();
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
                  // Each arrival of field 2 creates a new list, replacing an earlier one; a count
                  // of 0 gives an empty, non-null list.
                  IdList = new List<long>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // Elements are read as i64 without checking the element type recorded in the
                    // header; duplicates are kept as received.
                    long _elem1 = ip.ReadI64();
                    IdList.Add(_elem1);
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
        TStruct struc = new TStruct("FacebookFriendListUpdateReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Checksum)
        {
          field.Name = "Checksum";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(Checksum);
          op.WriteFieldEnd();
        }
        // A null list is omitted even when flagged; an empty list is sent as a header with count
        // 0.
        if (IdList != null && __isset.IdList)
        {
          field.Name = "IdList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header count must equal the number of values that follow, which holds only if
            // the list is not changed during this loop.
            op.WriteListBegin(new TList(TType.I64, IdList.Count));
            foreach (long _iter2 in IdList)
            {
              op.WriteI64(_iter2);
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
        op.DecrementRecursionDepth();
      }
    }
  }
}
