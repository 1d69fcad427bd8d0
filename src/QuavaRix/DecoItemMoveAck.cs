/*
 * Acknowledgement for a decoration-item move, pairing a RoadShopResult code (field 1, sent as i32)
 * with the list of DecoItemChangeBase entries it reports (field 2). Read decodes the code by
 * casting the raw i32 and rebuilds the list entry by entry, skipping unknown or mistyped fields.
 * Write emits the code when its flag is set and the list when it is flagged and non-null. The list
 * elements use the same DecoItemChangeBase encoding as DecoItemChangeNoti's field 1, though here
 * the list sits at ID 2.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DecoItemMoveAck : AckBase, TBase
  {
    private RoadShopResult _Result;
    private List<DecoItemChangeBase> _DecoItemChangeList;

    public RoadShopResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<DecoItemChangeBase> DecoItemChangeList
    {
      get
      {
        return _DecoItemChangeList;
      }
      set
      {
        __isset.DecoItemChangeList = true;
        this._DecoItemChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool DecoItemChangeList;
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
                // Any i32 is accepted and cast without checking it against the defined
                // RoadShopResult values.
                Result = (RoadShopResult)ip.ReadI32();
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
                  // Each arrival of field 2 starts a new list, and elements are appended in wire
                  // order.
                  DecoItemChangeList = new List<DecoItemChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    DecoItemChangeBase _elem1 = new DecoItemChangeBase();
                    _elem1.Read(ip);
                    DecoItemChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("DecoItemMoveAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The result is written only once assigned; an ack whose Result was never set omits field
        // 1 entirely, and a reader then sees the enum's default value.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (DecoItemChangeList != null && __isset.DecoItemChangeList)
        {
          field.Name = "DecoItemChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header carries the element type and current count; three entries, for example,
            // give a Struct list of count 3 followed by three struct bodies, matching the loop in
            // Read.
            op.WriteListBegin(new TList(TType.Struct, DecoItemChangeList.Count));
            foreach (DecoItemChangeBase _iter2 in DecoItemChangeList)
            {
              _iter2.Write(op);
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
