/*
 * Serializes a request carrying a single 32-bit ItemRef to and from a Thrift protocol stream. The
 * ItemRef setter raises a presence flag in __isset. Write emits field 1 only when that flag is up.
 * Read assigns through the same setter, so on a fresh instance the decoded object marks the field
 * as present only when the stream carried it.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class TicketShopItemBuyReq : ReqBase, Thrift.Protocol.TBase
  {
    private int _ItemRef;

    // isset
    struct Isset {
      public bool ItemRef;
    }
    /// <summary>
    /// The flag starts false and nothing in this class clears it, so once ItemRef is assigned it
    /// stays marked for writing.
    /// </summary>
    private Isset __isset;

    public int ItemRef {
      get {
        return _ItemRef;
      }
      set {
        __isset.ItemRef = true;
        this._ItemRef = value;
      }
    }


    public void Read (TProtocol ip)
    {
      // The depth counter is decremented in the finally block, so it is restored even when reading
      // throws partway through the struct.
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
                ItemRef = ip.ReadI32();
              } else { 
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
        TStruct struc = new TStruct("TicketShopItemBuyReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An instance whose ItemRef was never assigned writes only the struct markers and the stop
        // field.
        if (__isset.ItemRef) {
          field.Name = "ItemRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ItemRef);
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
