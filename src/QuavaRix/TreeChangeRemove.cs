/*
 * Serializes a single tree number over a Thrift protocol. It reads field 1 as a 32-bit integer and
 * writes it back only when it was assigned.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TreeChangeRemove : TBase
  {
    private int _TreeNo;

    public int TreeNo
    {
      get
      {
        return _TreeNo;
      }
      set
      {
        // The flag, not the value, decides whether Write emits TreeNo. A tree number explicitly
        // set to 0 is written, while one never set is left out, even though it also reads as 0.
        __isset.TreeNo = true;
        this._TreeNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool TreeNo;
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
                // Reading through the property raises the presence flag, so a decoded object
                // writes the field back out.
                TreeNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown field IDs are skipped, so senders can add fields that this reader ignores.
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
        TStruct struc = new TStruct("TreeChangeRemove");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.TreeNo)
        {
          field.Name = "TreeNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(TreeNo);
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
