/*
 * Requests one letter by number and moves that number through Thrift as a 32-bit integer in field
 * 1. The setter raises the only Isset flag, and Write sends the field whenever that flag is up. An
 * instance whose LetterNo was never assigned encodes with no fields, while an explicit 0 is sent.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LetterReadReq : ReqBase, TBase
  {
    private int _LetterNo;

    public int LetterNo
    {
      get
      {
        return _LetterNo;
      }
      set
      {
        __isset.LetterNo = true;
        this._LetterNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool LetterNo;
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
                // A field 1 carrying any other wire type is skipped below and LetterNo keeps its
                // previous value, which on a fresh instance is 0 with the flag down.
                LetterNo = ip.ReadI32();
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
        TStruct struc = new TStruct("LetterReadReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.LetterNo)
        {
          field.Name = "LetterNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(LetterNo);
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
