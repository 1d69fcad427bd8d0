/*
 * Carries a FriendResult code and an optional nested FriendPaper as a Thrift struct, converting
 * between these properties and a TProtocol stream. Property setters record presence in the private
 * Isset flags. Read assigns through those setters, so decoded fields count as present, and Write
 * emits only the present fields, then a stop marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FriendPaperAck : AckBase, TBase
  {
    private FriendResult _Result;
    private FriendPaper _FriendPaper;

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

    public FriendPaper FriendPaper
    {
      get
      {
        return _FriendPaper;
      }
      set
      {
        __isset.FriendPaper = true;
        this._FriendPaper = value;
      }
    }

    /// <summary>
    /// There is one flag per field. A flag turns true on any set, including setting a reference to
    /// null, and nothing here ever clears it.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool FriendPaper;
    }

    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally, so the protocol's nesting counter is restored even
      // when decoding throws; the nested FriendPaper.Read counts one level deeper.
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
                // A fresh instance is built for each occurrence of field 2, so a stream carrying
                // that field twice keeps only the last one.
                FriendPaper = new FriendPaper();
                FriendPaper.Read(ip);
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
        TStruct struc = new TStruct("FriendPaperAck");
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
        // Both a non-null value and its flag are needed; assigning null marks the field present,
        // yet nothing is written, so the reader sees it as absent.
        if (FriendPaper != null && __isset.FriendPaper)
        {
          field.Name = "FriendPaper";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          FriendPaper.Write(op);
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
