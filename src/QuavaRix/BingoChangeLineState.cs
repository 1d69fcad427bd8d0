/*
 * Carries a line number and a BingoBoxState for that line, serialized as an i16 field with ID 1
 * and an i32 enum field with ID 2. Setters raise Isset flags, Write emits only flagged fields, and
 * Read assigns through the setters so received values round-trip. Fields with unknown IDs or
 * unexpected types are skipped.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BingoChangeLineState : TBase
  {
    private short _LineNo;
    private BingoBoxState _LineState;

    public short LineNo
    {
      get
      {
        return _LineNo;
      }
      set
      {
        __isset.LineNo = true;
        this._LineNo = value;
      }
    }

    public BingoBoxState LineState
    {
      get
      {
        return _LineState;
      }
      set
      {
        __isset.LineState = true;
        this._LineState = value;
      }
    }

    /// <summary>
    /// Flags start false; only the setters raise them, and Write consults them to decide which
    /// fields exist on the wire.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool LineNo;
      public bool LineState;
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
              if (field.Type == TType.I16)
              {
                // LineNo must arrive typed I16; an I32-typed field 1 is skipped, leaving LineNo at
                // its previous value and flag.
                LineNo = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // Cast from the raw int without checking that it names a defined BingoBoxState
                // member.
                LineState = (BingoBoxState)ip.ReadI32();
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
        TStruct struc = new TStruct("BingoChangeLineState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A LineNo of 0 is written only when it was assigned; the default 0 from construction is
        // omitted.
        if (__isset.LineNo)
        {
          field.Name = "LineNo";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // Written with wire type I16, matching the type check in Read's case 1.
          op.WriteI16(LineNo);
          op.WriteFieldEnd();
        }
        if (__isset.LineState)
        {
          field.Name = "LineState";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)LineState);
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
