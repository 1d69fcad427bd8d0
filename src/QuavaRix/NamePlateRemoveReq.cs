/*
 * Carries one i32 number in a Thrift struct and converts it to and from a protocol stream. The
 * property setter records in a private flag that the value was assigned. Read assigns through that
 * setter, and Write emits field 1 only when the flag is on. So a fresh object serializes as an
 * empty struct, while one holding an assigned zero still writes the zero.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class NamePlateRemoveReq : ReqBase, TBase
  {
    private int _NamePlateNo;

    public int NamePlateNo
    {
      get
      {
        return _NamePlateNo;
      }
      set
      {
        __isset.NamePlateNo = true;
        this._NamePlateNo = value;
      }
    }

    /// <summary>
    /// Flags stay set once raised, because Read never clears them, so a reused instance keeps
    /// earlier fields flagged.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool NamePlateNo;
    }

    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally, so the depth count is restored even when reading
      // throws.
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
                NamePlateNo = ip.ReadI32();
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
        TStruct struc = new TStruct("NamePlateRemoveReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.NamePlateNo)
        {
          field.Name = "NamePlateNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(NamePlateNo);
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
