/*
 * Holds the outcome of a shop move, which is a result code plus a list of shop changes, and
 * serializes it with Thrift. Each setter marks its field as assigned, and Write uses those marks
 * to decide which fields to emit. Read rebuilds the list one element at a time through each
 * ShopChangeBase's own Read. It passes the same protocol, so the nested structs share its
 * recursion-depth count.
 */
using System;
using System.Collections.Generic;

using Thrift.Protocol;

namespace QuavaRix
{
  public class ShopMoveAck : AckBase, TBase
  {
    private ShopResult _Result;
    private List<ShopChangeBase> _ShopChangeList;

    /// <summary>
    /// There is one flag per field, and only the property setters set it. Write reads the flags,
    /// and nothing here clears them.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool ShopChangeList;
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

    public void Read (TProtocol ip)
    {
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
                // The cast accepts any 32-bit value, because C# enum casts do not check that the
                // number names a defined ShopResult member.
                Result = (ShopResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A fresh list replaces any earlier one, so reading into a reused object does
                  // not add to old entries. The number of elements comes from the list header.
                  ShopChangeList = new List<ShopChangeBase>();
                  TList _list270 = ip.ReadListBegin();
                  for( int _i271 = 0; _i271 < _list270.Count; ++_i271)
                  {
                    ShopChangeBase _elem272 = new ShopChangeBase();
                    _elem272.Read(ip);
                    ShopChangeList.Add(_elem272);
                  }
                  ip.ReadListEnd();
                }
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
        TStruct struc = new TStruct("ShopMoveAck");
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
        // All three tests must pass. A list that is assigned but empty is left out, so a receiver
        // reading this back sees no field 2 and keeps ShopChangeList null instead of getting an
        // empty list.
        if (ShopChangeList != null && __isset.ShopChangeList && ShopChangeList.Count != 0) {
          field.Name = "ShopChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ShopChangeList.Count));
            foreach (ShopChangeBase _iter273 in ShopChangeList)
            {
              _iter273.Write(op);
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
