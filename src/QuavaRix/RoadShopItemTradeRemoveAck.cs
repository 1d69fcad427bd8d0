/*
 * Decodes and encodes the reply to a road-shop trade remove. It uses the same four fields and IDs
 * as the collect reply: a RoadShopResult under ID 1 and road-shop, silo and barn change lists
 * under IDs 2 to 4. Setters mark each field in the Isset struct as they assign, and Write emits
 * only marked fields. Fields that were never sent or set stay null or default and unmarked.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  /// <summary>
  /// Both peers must agree on the ID and wire type of every field. For example, a value sent under
  /// ID 2 with a non-list type is skipped rather than rejected.
  /// </summary>
  public class RoadShopItemTradeRemoveAck : AckBase, TBase
  {
    private RoadShopResult _Result;
    private List<RoadShopChangeBase> _RoadShopChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    private List<BarnChangeBase> _BarnChangeList;

    public RoadShopResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // Result is a value type, so Write has no null test for it and relies on this flag alone.
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<RoadShopChangeBase> RoadShopChangeList
    {
      get
      {
        return _RoadShopChangeList;
      }
      set
      {
        // Read assigns a brand-new list here, so a caller holding the previous reference keeps the
        // previous contents.
        __isset.RoadShopChangeList = true;
        this._RoadShopChangeList = value;
      }
    }

    public List<SiloChangeBase> SiloChangeList
    {
      get
      {
        return _SiloChangeList;
      }
      set
      {
        __isset.SiloChangeList = true;
        this._SiloChangeList = value;
      }
    }

    public List<BarnChangeBase> BarnChangeList
    {
      get
      {
        return _BarnChangeList;
      }
      set
      {
        __isset.BarnChangeList = true;
        this._BarnChangeList = value;
      }
    }

    /// <summary>
    /// Flags only ever go from false to true. To send fewer fields, use a new instance rather than
    /// one that already has fields set.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool RoadShopChangeList;
      public bool SiloChangeList;
      public bool BarnChangeList;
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
          // The header gives the ID and wire type before the value is read. The type is checked
          // first, so a mismatched value can be skipped whole and the stream stays aligned.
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
                  RoadShopChangeList = new List<RoadShopChangeBase>();
                  // Example: a header of (Struct, 3) runs the loop for 0, 1 and 2. It reads three
                  // nested RoadShopChangeBase structs in order, then calls ReadListEnd.
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // Each entry gets its own new instance, which reads its nested struct from the
                    // same protocol before the next entry starts.
                    RoadShopChangeBase _elem1 = new RoadShopChangeBase();
                    _elem1.Read(ip);
                    RoadShopChangeList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List)
              {
                {
                  SiloChangeList = new List<SiloChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    SiloChangeBase _elem2 = new SiloChangeBase();
                    _elem2.Read(ip);
                    SiloChangeList.Add(_elem2);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.List)
              {
                {
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    BarnChangeBase _elem3 = new BarnChangeBase();
                    _elem3.Read(ip);
                    BarnChangeList.Add(_elem3);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are consumed and dropped, so extra fields from the sender do not stop
            // the read.
            default:
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // This is called after every non-stop field, whether handled or skipped, so begin and
          // end calls stay paired.
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        // Restores the nesting count whether the loop ended at the stop marker or because an
        // exception was thrown.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RoadShopItemTradeRemoveAck");
        op.WriteStructBegin(struc);
        // The same TField instance carries each field's header in turn. No block relies on values
        // left by an earlier block.
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Both tests are needed. The flag is raised even when null is assigned, so the flag alone
        // would let a null list reach Count and throw.
        if (RoadShopChangeList != null && __isset.RoadShopChangeList)
        {
          field.Name = "RoadShopChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The element type is declared as Struct, which matches Read building each element
            // through its own Read call.
            op.WriteListBegin(new TList(TType.Struct, RoadShopChangeList.Count));
            foreach (RoadShopChangeBase _iter4 in RoadShopChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SiloChangeList != null && __isset.SiloChangeList)
        {
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter5 in SiloChangeList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BarnChangeList != null && __isset.BarnChangeList)
        {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter6 in BarnChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Read's loop on the receiving side ends only when it sees this marker.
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
