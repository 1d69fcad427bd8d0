/*
 * Carries a request holding a position and a text string, and converts it to and from the Thrift
 * wire format. Each property setter raises a matching flag in the private Isset struct. Write
 * emits only the fields whose flag is raised and whose value is not null, so an unset field is
 * simply absent on the wire. Read walks the incoming fields until the stop marker and fills Pos
 * from field 1 and Text from field 2 through those same setters, so a decoded message reports the
 * same fields as set.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LetterAddReq : ReqBase, TBase
  {
    private GrPos _Pos;
    private string _Text;

    public GrPos Pos
    {
      get
      {
        return _Pos;
      }
      set
      {
        // The flag is raised even when value is null; Write still leaves the field out because it
        // also checks for null.
        __isset.Pos = true;
        this._Pos = value;
      }
    }

    public string Text
    {
      get
      {
        return _Text;
      }
      set
      {
        __isset.Text = true;
        this._Text = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Pos;
      public bool Text;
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
                // A fresh GrPos is made for each field 1 seen, so a repeated field 1 replaces the
                // earlier one instead of merging into it.
                Pos = new GrPos();
                Pos.Read(ip);
              }
              else
              {
                // A field 1 of another wire type is consumed and dropped, so Pos and its flag stay
                // as they were and reading continues.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String)
              {
                Text = ip.ReadString();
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
        TStruct struc = new TStruct("LetterAddReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (Pos != null && __isset.Pos)
        {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        if (Text != null && __isset.Text)
        {
          field.Name = "Text";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(Text);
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
