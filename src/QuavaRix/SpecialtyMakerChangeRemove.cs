/*
 * Serialises one optional I32, SpecialtyMakerNo, as field 1 of a Thrift struct. The setter raises
 * the presence flag that Write checks, and Read assigns through the setter, so a decoded instance
 * can be written back unchanged.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SpecialtyMakerChangeRemove : TBase
  {
    private int _SpecialtyMakerNo;

    public int SpecialtyMakerNo
    {
      get
      {
        return _SpecialtyMakerNo;
      }
      set
      {
        __isset.SpecialtyMakerNo = true;
        this._SpecialtyMakerNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool SpecialtyMakerNo;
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
                // Read never clears the flag, so if field 1 is absent the number keeps its
                // previous value and flag.
                SpecialtyMakerNo = ip.ReadI32();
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
        TStruct struc = new TStruct("SpecialtyMakerChangeRemove");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An unassigned number is omitted entirely rather than sent as 0.
        if (__isset.SpecialtyMakerNo)
        {
          field.Name = "SpecialtyMakerNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SpecialtyMakerNo);
          op.WriteFieldEnd();
        }
        // The stop marker always closes the struct, with or without field 1.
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
