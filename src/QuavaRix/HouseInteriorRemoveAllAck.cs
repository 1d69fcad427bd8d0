/*
 * Holds a reply made of a HouseResult code and optional lists of house and furniture changes, and
 * moves it to and from a Thrift protocol. Each property setter raises a flag in the private Isset
 * struct. Write reads those flags to choose which fields go on the wire. Read assigns through the
 * same setters, so any field it receives is flagged and is written again if the object is re-sent.
 * Read and Write must keep the same field IDs (1 to 3) and wire types for a round trip to succeed.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 家具の家具ロケーションを削除します。
  /// </summary>
  [Serializable]
  public class HouseInteriorRemoveAllAck : AckBase, TBase
  {
    /// <summary>
    /// Backing field for Result. It holds the enum's default until a value is assigned. Write sends
    /// it only once the setter has flagged it, even if the value assigned is that default.
    /// </summary>
    private HouseResult _Result;
    public HouseResult Result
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

    /// <summary>
    /// Assigning any value, null included, marks the list as set. Write still leaves it out unless
    /// it is non-null and holds at least one element.
    /// </summary>
    private List<HouseChangeBase> _HouseChangeList;
    public List<HouseChangeBase> HouseChangeList
    {
      get
      {
        return _HouseChangeList;
      }
      set
      {
        __isset.HouseChangeList = true;
        this._HouseChangeList = value;
      }
    }

    private List<FurnitureChangeBase> _FurnitureChangeList;
    public List<FurnitureChangeBase> FurnitureChangeList
    {
      get
      {
        return _FurnitureChangeList;
      }
      set
      {
        __isset.FurnitureChangeList = true;
        this._FurnitureChangeList = value;
      }
    }


    /// <summary>
    /// One flag per serializable property. Only the property setters turn a flag on, and nothing
    /// here turns one off, so a field stays flagged once assigned.
    /// </summary>
    private Isset __isset;
    [Serializable]
    private struct Isset {
      public bool Result;
      public bool HouseChangeList;
      public bool FurnitureChangeList;
    }

    public HouseInteriorRemoveAllAck() {
    }

    /// <summary>
    /// Reads fields until the Stop marker arrives. Fields may come in any order. Unknown IDs and
    /// unexpected wire types are skipped rather than rejected, so a peer with extra fields can
    /// still be read.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // Paired with the decrement in the finally block so the depth stays balanced even when a
      // nested read throws. The element Read calls below nest inside this count.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // Stop ends the struct. Any property whose field never arrived keeps its previous value
          // and flag.
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // The int is cast straight to HouseResult. For example, 7 becomes (HouseResult)7
              // whether or not the enum declares that value.
              if (field.Type == TType.I32) {
                Result = (HouseResult)ip.ReadI32();
              } else { 
                // On a type mismatch the value is consumed and dropped, so the stream stays
                // aligned and Result is left untouched.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A fresh list replaces any earlier one. If field 2 arrives twice, only the
                  // second list survives.
                  HouseChangeList = new List<HouseChangeBase>();
                  TList _list0 = ip.ReadListBegin();
                  // The count comes from the list header. Each element reads its own struct from
                  // the same protocol in sequence, so three elements mean three back-to-back
                  // nested reads.
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    HouseChangeBase _elem2;
                    _elem2 = new HouseChangeBase();
                    _elem2.Read(ip);
                    HouseChangeList.Add(_elem2);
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
                  FurnitureChangeList = new List<FurnitureChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                  {
                    FurnitureChangeBase _elem5;
                    _elem5 = new FurnitureChangeBase();
                    _elem5.Read(ip);
                    FurnitureChangeList.Add(_elem5);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Unknown field IDs are skipped whole, including nested structs and lists.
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

    /// <summary>
    /// Writes the flagged fields in ID order, then the Stop marker. A single TField instance is
    /// reused and refilled for each field.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("HouseInteriorRemoveAllAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Guarded only by the flag, so an assigned Result is always sent, even one equal to the
        // enum default.
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // An empty list is not sent. A receiver then keeps HouseChangeList null and unflagged, so
        // assigning new List<HouseChangeBase>() comes back as null rather than as an empty list.
        if (__isset.HouseChangeList && HouseChangeList != null && HouseChangeList.Count > 0) {
          if (HouseChangeList != null && __isset.HouseChangeList) {
            field.Name = "HouseChangeList";
            field.Type = TType.List;
            field.ID = 2;
            op.WriteFieldBegin(field);
            {
              // The header declares the element type and count ahead of the elements. Count must
              // not change while the loop runs, or the header and body would disagree.
              op.WriteListBegin(new TList(TType.Struct, HouseChangeList.Count));
              foreach (HouseChangeBase _iter6 in HouseChangeList)
              {
                _iter6.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        if (__isset.FurnitureChangeList && FurnitureChangeList != null && FurnitureChangeList.Count > 0) {
          if (FurnitureChangeList != null && __isset.FurnitureChangeList) {
            field.Name = "FurnitureChangeList";
            field.Type = TType.List;
            field.ID = 3;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, FurnitureChangeList.Count));
              foreach (FurnitureChangeBase _iter7 in FurnitureChangeList)
              {
                _iter7.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // Stop tells Read where the struct ends. Without it the reader would take the next bytes
        // as another field.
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
