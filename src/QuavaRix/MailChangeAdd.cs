/*
 * Wraps a single Mail as field 1 and reads or writes it through the Mail's own Read and Write,
 * nested one struct deeper in the protocol.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class MailChangeAdd : TBase
  {
    private Mail _NewMail;

    public Mail NewMail
    {
      get
      {
        return _NewMail;
      }
      set
      {
        __isset.NewMail = true;
        this._NewMail = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewMail;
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
                // A new Mail is made for every field 1, so its flags start clear and reflect only
                // what this message carries.
                NewMail = new Mail();
                NewMail.Read(ip);
              }
              else
              {
                // A field 1 of another type is skipped, and NewMail stays as it was.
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
        TStruct struc = new TStruct("MailChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A null NewMail is left out, which gives a struct with only the stop marker.
        if (NewMail != null && __isset.NewMail)
        {
          field.Name = "NewMail";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // Mail.Write emits its own struct begin, fields and stop marker inside this field.
          NewMail.Write(op);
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
