/*
 * Holds a reply made of a HouseResult code and three optional change lists (house, barn,
 * furniture), and moves it to and from a Thrift protocol. The setters mark each property in Isset.
 * Write uses those marks, plus a non-empty check for lists, to choose what to send, always in ID
 * order 1 to 4. Read dispatches on field ID, rebuilds each list from its header count, and skips
 * unknown or mistyped fields so the stream stays aligned.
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
  /// アップグレードします。
  /// </summary>
  [Serializable]
  public class HouseUpgradeAck : AckBase, TBase
  {
    /// <summary>
    /// Written whenever assigned, including the enum's default value.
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
    /// Like the other two lists, a null or empty list is not sent. The receiver then leaves its
    /// copy null and unflagged.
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

    private List<BarnChangeBase> _BarnChangeList;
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
    /// Four flags, one per property. Only setters raise them and nothing here clears them.
    /// </summary>
    private Isset __isset;
    [Serializable]
    private struct Isset {
      public bool Result;
      public bool HouseChangeList;
      public bool BarnChangeList;
      public bool FurnitureChangeList;
    }

    public HouseUpgradeAck() {
    }

    /// <summary>
    /// Reads fields in whatever order they arrive until Stop. A field that never arrives leaves its
    /// property and flag as they were before the call.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // The matching decrement sits in finally, so the depth count is restored even when a nested
      // element read throws.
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
          // IDs 1 to 4 must match those used in Write. A changed ID would make the reader skip the
          // field as unknown.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                // Cast without checking, so any int becomes a HouseResult value.
                Result = (HouseResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  HouseChangeList = new List<HouseChangeBase>();
                  TList _list14 = ip.ReadListBegin();
                  for( int _i15 = 0; _i15 < _list14.Count; ++_i15)
                  {
                    HouseChangeBase _elem16;
                    _elem16 = new HouseChangeBase();
                    _elem16.Read(ip);
                    HouseChangeList.Add(_elem16);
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
                  // A new list replaces the old one. For example, if field 3 arrives twice with 2
                  // and then 5 elements, BarnChangeList ends with the 5.
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list17 = ip.ReadListBegin();
                  // Each element is read as a nested struct, once per element in the header's
                  // count.
                  for( int _i18 = 0; _i18 < _list17.Count; ++_i18)
                  {
                    BarnChangeBase _elem19;
                    _elem19 = new BarnChangeBase();
                    _elem19.Read(ip);
                    BarnChangeList.Add(_elem19);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.List) {
                {
                  // Built the same way as the two lists above. A repeated field 4 keeps only its
                  // last occurrence.
                  FurnitureChangeList = new List<FurnitureChangeBase>();
                  TList _list20 = ip.ReadListBegin();
                  for( int _i21 = 0; _i21 < _list20.Count; ++_i21)
                  {
                    FurnitureChangeBase _elem22;
                    _elem22 = new FurnitureChangeBase();
                    _elem22.Read(ip);
                    FurnitureChangeList.Add(_elem22);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are consumed whole so the next ReadFieldBegin starts at a field
            // boundary.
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

    /// <summary>
    /// Emits fields in ID order through one reused TField, followed by the Stop marker. Empty lists
    /// are omitted rather than written with a zero count.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("HouseUpgradeAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Sent whenever flagged, regardless of value.
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (__isset.HouseChangeList && HouseChangeList != null && HouseChangeList.Count > 0) {
          if (HouseChangeList != null && __isset.HouseChangeList) {
            field.Name = "HouseChangeList";
            field.Type = TType.List;
            field.ID = 2;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, HouseChangeList.Count));
              foreach (HouseChangeBase _iter23 in HouseChangeList)
              {
                _iter23.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // Omitted when null or empty. A list flagged but emptied before Write therefore reaches
        // the receiver as absent.
        if (__isset.BarnChangeList && BarnChangeList != null && BarnChangeList.Count > 0) {
          if (BarnChangeList != null && __isset.BarnChangeList) {
            field.Name = "BarnChangeList";
            field.Type = TType.List;
            field.ID = 3;
            op.WriteFieldBegin(field);
            {
              // The list header's count is taken before the loop. The list must not be changed
              // during the write, or the count and elements would no longer agree.
              op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
              foreach (BarnChangeBase _iter24 in BarnChangeList)
              {
                _iter24.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // Same rule as the other lists: only a flagged, non-null, non-empty list is sent, here
        // under ID 4.
        if (__isset.FurnitureChangeList && FurnitureChangeList != null && FurnitureChangeList.Count > 0) {
          if (FurnitureChangeList != null && __isset.FurnitureChangeList) {
            field.Name = "FurnitureChangeList";
            field.Type = TType.List;
            field.ID = 4;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, FurnitureChangeList.Count));
              foreach (FurnitureChangeBase _iter25 in FurnitureChangeList)
              {
                _iter25.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // Stop lets Read end its loop. It is written even when no field was flagged.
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
