/*
 * Encodes one storage entry: an item reference (I32, field 1) and a count (I16, field 2), in
 * Thrift's tagged-field format. BarnInfo calls Read and Write once per element of its list, so the
 * field IDs and types here must match on both sending and receiving sides. Setters raise flags in
 * Isset, and Write includes only flagged fields.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class BarnItem : TBase
  {
    private int _BarnItemRef;
    private short _BarnItemCount;

    public int BarnItemRef
    {
      get
      {
        return _BarnItemRef;
      }
      set
      {
        // A flagged zero is still written; only a field never assigned is omitted.
        __isset.BarnItemRef = true;
        this._BarnItemRef = value;
      }
    }

    public short BarnItemCount
    {
      get
      {
        return _BarnItemCount;
      }
      set
      {
        __isset.BarnItemCount = true;
        this._BarnItemCount = value;
      }
    }


    public void Read (TProtocol ip)
    {
      // This struct is usually nested inside a list, so the depth counted here adds to its
      // container's; the finally block restores it.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                  BarnItemRef = ip.ReadI32();
              } else { 
                  TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16) {
                  // The count is 16-bit, so it ranges from -32768 to 32767.
                  BarnItemCount = ip.ReadI16();
              } else { 
                  TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped by wire type, leaving the stream positioned at the next
            // field.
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
        TStruct struc = new TStruct("BarnItem");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.BarnItemRef) {
          field.Name = "BarnItemRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(BarnItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.BarnItemCount) {
          field.Name = "BarnItemCount";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(BarnItemCount);
          op.WriteFieldEnd();
        }
        // Stop closes this entry; the enclosing list loop then reads the next element.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private Isset __isset;
    private struct Isset {
      public bool BarnItemRef;
      public bool BarnItemCount;
    }

  }
}
