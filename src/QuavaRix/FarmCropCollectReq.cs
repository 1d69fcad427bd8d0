/*
 * Holds a list of int farm numbers and converts it to and from a Thrift struct whose only field,
 * ID 1, is a list of I32 values. Write sends the list only when it has been flagged and is
 * non-null and non-empty. Read rebuilds it one value at a time until the Stop field.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class FarmCropCollectReq : ReqBase, TBase
  {
    private List<int> _FarmNoList;
    private FarmCropCollectReq.Isset __isset;

    public FarmCropCollectReq()
    {
    }

    public List<int> FarmNoList
    {
      get
      {
        return this._FarmNoList;
      }
      set
      {
        // Assigning null or an empty list still sets the flag, but Write omits the field, so a
        // receiver sees FarmNoList as null.
        this.__isset.FarmNoList = true;
        this._FarmNoList = value;
      }
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField tfield = ip.ReadFieldBegin();
          if (tfield.Type == TType.Stop)
            break;
          switch (tfield.ID)
          {
            case 1:
              if (tfield.Type == TType.List)
              {
                // Elements are raw ints read in order, so a header with count 2 leads to two
                // ReadI32 calls. A repeated field 1 replaces the list rather than extending it.
                this.FarmNoList = new List<int>();
                TList tlist = ip.ReadListBegin();
                for (int index = 0; index < tlist.Count; ++index)
                  this.FarmNoList.Add(ip.ReadI32());
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
            default:
              TProtocolUtil.Skip(ip, tfield.Type);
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
        TStruct struc = new TStruct("FarmCropCollectReq");
        op.WriteStructBegin(struc);
        if (this.__isset.FarmNoList && this.FarmNoList != null && this.FarmNoList.Count != 0)
        {
          TField field = new TField();
          field.Name = "FarmNoList";
          field.Type = TType.List;
          field.ID = (short) 1;
          op.WriteFieldBegin(field);
          // Declares I32 as the element type, so each number is written bare with no per-element
          // struct.
          op.WriteListBegin(new TList(TType.I32, this.FarmNoList.Count));
          foreach (int farmNo in this.FarmNoList)
            op.WriteI32(farmNo);
          op.WriteListEnd();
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

    private struct Isset
    {
      public bool FarmNoList;
    }
  }
}
