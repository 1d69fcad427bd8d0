/*
 * Asks for products of one factory to be collected, carrying the factory number as field 1 and a
 * list of 64-bit product numbers as field 2 over a Thrift protocol. Setters flag each assigned
 * field, and Write emits only flagged fields. Read assigns through the setters, so decoded fields
 * are flagged too.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FactoryProductCollectReq : ReqBase, TBase
  {
    private int _FactoryNo;
    private List<long> _ProductNoList;

    public int FactoryNo
    {
      get
      {
        return _FactoryNo;
      }
      set
      {
        __isset.FactoryNo = true;
        this._FactoryNo = value;
      }
    }

    public List<long> ProductNoList
    {
      get
      {
        return _ProductNoList;
      }
      set
      {
        __isset.ProductNoList = true;
        this._ProductNoList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FactoryNo;
      public bool ProductNoList;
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
                FactoryNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List)
              {
                {
                  // A new list replaces any earlier one. Duplicates in the input are kept, since
                  // elements are appended as read.
                  ProductNoList = new List<long>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // Elements are plain I64 values read directly, with no nested struct, so a
                    // header of count 2 is followed by exactly two ReadI64 calls.
                    long _elem1 = ip.ReadI64();
                    ProductNoList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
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
        TStruct struc = new TStruct("FactoryProductCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.FactoryNo)
        {
          field.Name = "FactoryNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FactoryNo);
          op.WriteFieldEnd();
        }
        // Assigned-but-null lists are omitted. An empty list is written with count zero and reads
        // back as an assigned empty list.
        if (ProductNoList != null && __isset.ProductNoList)
        {
          field.Name = "ProductNoList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares I64 elements, matching the type the reader's loop expects. For a
            // list of 5, 7 and 9 it announces count 3, and the loop then writes the three values
            // in order.
            op.WriteListBegin(new TList(TType.I64, ProductNoList.Count));
            foreach (long _iter2 in ProductNoList)
            {
              op.WriteI64(_iter2);
            }
            op.WriteListEnd();
          }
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
