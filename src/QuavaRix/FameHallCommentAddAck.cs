/*
 * Uses the same wire layout as FameHallCommentAck under its own struct name: field 1 is a
 * FameHallResult sent as I32, and field 2 is a nested FameHallComment. It derives from AckBase and
 * writes only fields that were assigned. Unknown IDs and mistyped fields are skipped during Read.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FameHallCommentAddAck : AckBase, TBase
  {
    private FameHallResult _Result;
    private FameHallComment _Comment;

    public FameHallResult Result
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

    public FameHallComment Comment
    {
      get
      {
        return _Comment;
      }
      set
      {
        __isset.Comment = true;
        this._Comment = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool Comment;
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
                // Any 32-bit value is accepted and stored through the cast, whether or not
                // FameHallResult defines it.
                Result = (FameHallResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // Assigning through the property raises the Comment flag before the nested read
                // fills the object. If that read throws, the flag stays set on a partly read
                // comment.
                Comment = new FameHallComment();
                Comment.Read(ip);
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
        TStruct struc = new TStruct("FameHallCommentAddAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Left out when Result was never assigned; a reader of this class then sees
        // default(FameHallResult) with the flag clear.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (Comment != null && __isset.Comment)
        {
          field.Name = "Comment";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Comment.Write(op);
          op.WriteFieldEnd();
        }
        // Read keeps looping until it sees this marker.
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
