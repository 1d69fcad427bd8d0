/*
 * Answers a follower-page request with three fields: a result code (field 1, i32), one page of
 * followers as a FriendPaper (field 2), and the number of the last follower page (field 3, i32).
 * Each assignment flags its field in __isset. Write sends only flagged fields and leaves out a
 * null page. Read accepts the fields in any order, hands the nested page to FriendPaper.Read, and
 * skips fields with unknown IDs or unexpected wire types.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FriendFollowerPaperAck : AckBase, TBase
  {
    private FriendResult _Result;
    private FriendPaper _FollowerPaper;
    /// <summary>
    /// This is an int, while the page numbers in the requests and inside FriendPaper are short.
    /// </summary>
    private int _FollowerLastPageNo;

    public FriendResult Result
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

    public FriendPaper FollowerPaper
    {
      get
      {
        return _FollowerPaper;
      }
      set
      {
        __isset.FollowerPaper = true;
        this._FollowerPaper = value;
      }
    }

    public int FollowerLastPageNo
    {
      get
      {
        return _FollowerLastPageNo;
      }
      set
      {
        __isset.FollowerLastPageNo = true;
        this._FollowerLastPageNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool FollowerPaper;
      public bool FollowerLastPageNo;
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
                // The i32 is cast straight to the enum. C# keeps a number that has no named member
                // as is, so an unlisted code still passes unchanged through Write.
                Result = (FriendResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // A new page object is built for each occurrence of field 2, so a repeated field
                // keeps only the last page read.
                FollowerPaper = new FriendPaper();
                FollowerPaper.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                FollowerLastPageNo = ip.ReadI32();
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
        TStruct struc = new TStruct("FriendFollowerPaperAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The enum goes out as its underlying int, which mirrors the cast in Read.
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (FollowerPaper != null && __isset.FollowerPaper)
        {
          field.Name = "FollowerPaper";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          FollowerPaper.Write(op);
          op.WriteFieldEnd();
        }
        // For example, a reply that assigns Result and FollowerLastPageNo = 0 but no page writes
        // fields 1 and 3, then Stop.
        if (__isset.FollowerLastPageNo)
        {
          field.Name = "FollowerLastPageNo";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(FollowerLastPageNo);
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
