/*
 * Wraps one optional Bingo struct, NewBingo, as field 1. Read creates a new Bingo and lets it
 * decode its own lists and expiry from the same protocol, while Write delegates to Bingo.Write
 * inside a field of struct type.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BingoChangeAdd : TBase
  {
    private Bingo _NewBingo;

    public Bingo NewBingo
    {
      get
      {
        return _NewBingo;
      }
      set
      {
        __isset.NewBingo = true;
        this._NewBingo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewBingo;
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
              // If field 1 arrives with another type, the whole nested value is skipped and
              // NewBingo stays as it was.
              if (field.Type == TType.Struct)
              {
                NewBingo = new Bingo();
                NewBingo.Read(ip);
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
        // This balances the increment even when the nested Bingo read throws.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("BingoChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // NewBingo is written only when it is both assigned and non-null, so assigning null
        // produces a struct that holds only the stop field.
        if (NewBingo != null && __isset.NewBingo)
        {
          field.Name = "NewBingo";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewBingo.Write(op);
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
