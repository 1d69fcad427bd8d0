/*
 * Encodes one item count change: an item reference (I32, field 1) and three 16-bit values,
 * NewItemCount, DeltaItemCount and NewTypeCount (fields 2 to 4). Each setter raises its flag in
 * Isset, and Write emits only flagged fields in ID order, so a sender may fill in just some of the
 * counts. Read assigns through the setters, so only the fields that actually arrived are flagged
 * on the receiving side. Unknown IDs, and known IDs with another wire type, are skipped.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class BarnItemChangeCount : TBase
  {
    private int _BarnItemRef;
    private short _NewItemCount;
    private short _DeltaItemCount;
    private short _NewTypeCount;

    public int BarnItemRef
    {
      get
      {
        return _BarnItemRef;
      }
      set
      {
        __isset.BarnItemRef = true;
        // The flag is what Write checks, so an assigned zero reference is still sent.
        this._BarnItemRef = value;
      }
    }

    public short NewItemCount
    {
      get
      {
        return _NewItemCount;
      }
      set
      {
        __isset.NewItemCount = true;
        // All three counts are 16-bit, ranging from -32768 to 32767.
        this._NewItemCount = value;
      }
    }

    public short DeltaItemCount
    {
      get
      {
        return _DeltaItemCount;
      }
      set
      {
        __isset.DeltaItemCount = true;
        // Being signed, the delta can carry a negative value down to -32768.
        this._DeltaItemCount = value;
      }
    }

    public short NewTypeCount
    {
      get
      {
        return _NewTypeCount;
      }
      set
      {
        __isset.NewTypeCount = true;
        this._NewTypeCount = value;
      }
    }


    public void Read (TProtocol ip)
    {
      // The depth counter is raised around the whole read and restored in finally, even on a
      // decoding error.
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
              // A field 1 with a non-I32 type is skipped, leaving BarnItemRef unflagged and at its
              // previous value.
              if (field.Type == TType.I32) {
                  BarnItemRef = ip.ReadI32();
              } else { 
                  TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16) {
                  NewItemCount = ip.ReadI16();
              } else { 
                  TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I16) {
                  DeltaItemCount = ip.ReadI16();
              } else { 
                  TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I16) {
                  NewTypeCount = ip.ReadI16();
              } else { 
                  TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Skipping unknown IDs lets messages carrying more fields still decode.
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
        TStruct struc = new TStruct("BarnItemChangeCount");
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
        // A count the sender never assigned is not written, so the receiver cannot tell it from
        // zero except by its flag.
        if (__isset.NewItemCount) {
          field.Name = "NewItemCount";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(NewItemCount);
          op.WriteFieldEnd();
        }
        if (__isset.DeltaItemCount) {
          field.Name = "DeltaItemCount";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(DeltaItemCount);
          op.WriteFieldEnd();
        }
        if (__isset.NewTypeCount) {
          field.Name = "NewTypeCount";
          field.Type = TType.I16;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI16(NewTypeCount);
          op.WriteFieldEnd();
        }
        // Stop ends the struct; without it Read would keep consuming bytes as fields.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// All four flags start false, so a fresh instance writes an empty struct.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool BarnItemRef;
      public bool NewItemCount;
      public bool DeltaItemCount;
      public bool NewTypeCount;
    }

  }

}
