/*
 * Reports the result of a shop upgrade together with three change lists, for shops, avatar money
 * and barn, and converts them to and from Thrift. Field IDs 1 to 4 map to Result and the three
 * lists in that order, in both Read and Write. Each list element is a struct with its own Read and
 * Write, called with the same protocol so that nesting is tracked by one recursion-depth counter.
 * Write emits a field only when its setter has run, and drops lists that are null or empty.
 */
using System;
using System.Collections.Generic;

using Thrift.Protocol;

namespace QuavaRix
{
  public class ShopUpgradeAck : AckBase, TBase
  {
    private ShopResult _Result;
    private List<ShopChangeBase> _ShopChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private List<BarnChangeBase> _BarnChangeList;

    /// <summary>
    /// Flags start false and only the setters raise them. Read raises them too, because it assigns
    /// through the properties.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool ShopChangeList;
      public bool MoneyChangeList;
      public bool BarnChangeList;
    }

    public ShopResult Result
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

    public List<ShopChangeBase> ShopChangeList
    {
      get
      {
        return _ShopChangeList;
      }
      set
      {
        __isset.ShopChangeList = true;
        this._ShopChangeList = value;
      }
    }

    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return _MoneyChangeList;
      }
      set
      {
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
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

    public void Read (TProtocol ip)
    {
      // This is paired with the decrement in finally, so the depth count is restored even when a
      // nested Read throws partway through a list.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // Stop ends the struct. Every other field is either consumed or skipped, so the stream
          // stays aligned for the caller.
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                Result = (ShopResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // Each list case builds a new list sized by the header's Count and reads exactly
                  // that many elements. For example, a header count of 3 yields three
                  // ShopChangeBase objects, read in stream order.
                  ShopChangeList = new List<ShopChangeBase>();
                  TList _list286 = ip.ReadListBegin();
                  for( int _i287 = 0; _i287 < _list286.Count; ++_i287)
                  {
                    ShopChangeBase _elem288 = new ShopChangeBase();
                    _elem288.Read(ip);
                    ShopChangeList.Add(_elem288);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List) {
                {
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list289 = ip.ReadListBegin();
                  for( int _i290 = 0; _i290 < _list289.Count; ++_i290)
                  {
                    AvatarMoneyChangeBase _elem291 = new AvatarMoneyChangeBase();
                    _elem291.Read(ip);
                    MoneyChangeList.Add(_elem291);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                // A field 3 whose type is not List is skipped whole, and MoneyChangeList stays as
                // it was before Read.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.List) {
                {
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list292 = ip.ReadListBegin();
                  for( int _i293 = 0; _i293 < _list292.Count; ++_i293)
                  {
                    BarnChangeBase _elem294 = new BarnChangeBase();
                    _elem294.Read(ip);
                    BarnChangeList.Add(_elem294);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Unknown IDs, such as a field 5, are skipped, so extra fields do not stop decoding.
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
        TStruct struc = new TStruct("ShopUpgradeAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Empty lists are left out. If ShopChangeList holds zero items, field 2 is not written,
        // and a reader ends with ShopChangeList null and its flag false.
        if (ShopChangeList != null && __isset.ShopChangeList && ShopChangeList.Count != 0) {
          field.Name = "ShopChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares the element type Struct and the current count. The list must not
            // change between this line and the end of the loop, or the count and the written
            // elements would disagree.
            op.WriteListBegin(new TList(TType.Struct, ShopChangeList.Count));
            foreach (ShopChangeBase _iter295 in ShopChangeList)
            {
              _iter295.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter296 in MoneyChangeList)
            {
              _iter296.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The same rule applies as for the other lists. The three lists are independent, so any
        // subset of them may appear.
        if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter297 in BarnChangeList)
            {
              _iter297.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Stop marks the end of the struct and is written even when no field was, which gives an
        // empty struct.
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
