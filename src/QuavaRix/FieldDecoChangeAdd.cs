/*
 * Wraps one FieldDeco as the payload of an add change, in a single struct field at ID 1. Read
 * builds a new FieldDeco and lets it read itself, while Write hands off to that FieldDeco's Write
 * only when it was set and is non-null; otherwise only the Stop marker is written.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FieldDecoChangeAdd : TBase
  {
    private FieldDeco _NewFieldDeco;

    public FieldDeco NewFieldDeco
    {
      get
      {
        return _NewFieldDeco;
      }
      set
      {
        __isset.NewFieldDeco = true;
        this._NewFieldDeco = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewFieldDeco;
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
                // A new FieldDeco is assigned before reading, so a second field 1 in the stream
                // replaces the first instead of merging into it.
                NewFieldDeco = new FieldDeco();
                NewFieldDeco.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Any other ID, or ID 1 with a non-struct type, is skipped and leaves NewFieldDeco
              // as it was.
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
        TStruct struc = new TStruct("FieldDecoChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A wrapper whose NewFieldDeco is null reads back with NewFieldDeco still null, because an
        // empty struct carries only Stop.
        if (NewFieldDeco != null && __isset.NewFieldDeco)
        {
          field.Name = "NewFieldDeco";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewFieldDeco.Write(op);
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
