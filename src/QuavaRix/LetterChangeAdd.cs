/*
 * Wraps a single Letter as field 1 and reads or writes it in Thrift form. The setter marks the
 * field present, and Write sends it only when it is marked and not null, so an empty instance
 * encodes as just the stop marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LetterChangeAdd : TBase
  {
    private Letter _NewLetter;

    public Letter NewLetter
    {
      get
      {
        return _NewLetter;
      }
      set
      {
        __isset.NewLetter = true;
        this._NewLetter = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewLetter;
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
              if (field.Type == TType.Struct)
              {
                // Each field 1 occurrence builds a new Letter and lets it read its own nested
                // struct from the same protocol, so a later occurrence overwrites an earlier one.
                NewLetter = new Letter();
                NewLetter.Read(ip);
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
        // Runs even when the nested read throws, so the protocol's depth counter returns to its
        // value from before this call.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("LetterChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (NewLetter != null && __isset.NewLetter)
        {
          field.Name = "NewLetter";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewLetter.Write(op);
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
