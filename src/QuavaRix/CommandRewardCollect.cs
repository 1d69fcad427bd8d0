/*
 * Defines the request and reply for collecting a boat's reward, each moved across a Thrift
 * protocol. The request carries only a boat reference. The reply carries a result code plus lists
 * of boat, barn and silo change records, and each element reads and writes itself. In both classes
 * a property setter flags its field as present, Write emits flagged fields in field ID order
 * followed by a stop marker, and Read loops over incoming fields until that marker, assigning
 * through the same setters.
 */
using Thrift;
using Thrift.Collections;
using System;
using Thrift.Protocol;
using Thrift.Transport;
using System.Collections.Generic;

namespace QuavaRix
{
  /// <summary>
  /// Serialized under the struct name BoatRewardCollectAck, with Result at field ID 1 and the boat,
  /// barn and silo change lists at IDs 2, 3 and 4.
  /// </summary>
  public class BoatRewardCollectAck : AckBase, TBase
  {
    private BoatResult _Result;
    private List<BoatChangeBase> _BoatChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    private Isset __isset;

    /// <summary>
    /// 結果
    /// </summary>
    /// <seealso cref="QuavaRix.BoatResult"/>
    public BoatResult Result {
      get {
        return _Result;
      }
      set {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<BoatChangeBase> BoatChangeList {
      get {
        return _BoatChangeList;
      }
      set {
        __isset.BoatChangeList = true;
        this._BoatChangeList = value;
      }
    }

    public List<BarnChangeBase> BarnChangeList {
      get {
        return _BarnChangeList;
      }
      set {
        __isset.BarnChangeList = true;
        this._BarnChangeList = value;
      }
    }

    public List<SiloChangeBase> SiloChangeList {
      get {
        return _SiloChangeList;
      }
      set {
        __isset.SiloChangeList = true;
        this._SiloChangeList = value;
      }
    }

    public BoatRewardCollectAck() {
    }

    public void Read (TProtocol ip)
    {
      // Balanced by the finally block, so an exception thrown partway through reading a nested
      // element still restores the protocol's nesting counter.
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
                // The raw 32-bit number becomes a BoatResult with no range check, so values
                // outside the enum's named members pass through.
                Result = (BoatResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // Each list case builds a new list before reading elements, replacing whatever
                  // the property held. A header count of 0 yields an empty list. A list field sent
                  // with a non-list type is skipped and leaves the old value.
                  BoatChangeList = new List<BoatChangeBase>();
                  TList _list58 = ip.ReadListBegin();
                  for( int _i59 = 0; _i59 < _list58.Count; ++_i59)
                  {
                    BoatChangeBase _elem60 = new BoatChangeBase();
                    _elem60 = new BoatChangeBase();
                    _elem60.Read(ip);
                    BoatChangeList.Add(_elem60);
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
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list61 = ip.ReadListBegin();
                  for( int _i62 = 0; _i62 < _list61.Count; ++_i62)
                  {
                    BarnChangeBase _elem63 = new BarnChangeBase();
                    _elem63 = new BarnChangeBase();
                    _elem63.Read(ip);
                    BarnChangeList.Add(_elem63);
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
                  SiloChangeList = new List<SiloChangeBase>();
                  TList _list64 = ip.ReadListBegin();
                  for( int _i65 = 0; _i65 < _list64.Count; ++_i65)
                  {
                    SiloChangeBase _elem66 = new SiloChangeBase();
                    _elem66 = new SiloChangeBase();
                    _elem66.Read(ip);
                    SiloChangeList.Add(_elem66);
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("BoatRewardCollectAck");
        op.WriteStructBegin(struc);
        // One TField instance is reused. Every block rewrites Name, Type and ID before
        // WriteFieldBegin, so no values carry over from the previous field.
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Each list must pass three checks: flagged, non-null and non-empty. For example, an ack
        // with Result set, two boat changes and empty barn and silo lists writes only fields 1 and
        // 2.
        if (__isset.BoatChangeList && BoatChangeList != null && BoatChangeList.Count != 0) {
          field.Name = "BoatChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BoatChangeList.Count));
            foreach (BoatChangeBase _iter67 in BoatChangeList)
            {
              _iter67.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.BarnChangeList && BarnChangeList != null && BarnChangeList.Count != 0) {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter68 in BarnChangeList)
            {
              _iter68.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.SiloChangeList && SiloChangeList != null && SiloChangeList.Count != 0) {
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter69 in SiloChangeList)
            {
              _iter69.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker is what ends the reader's field loop. It is written even when no field
        // was flagged, which yields an empty struct.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool Result;
      public bool BoatChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
    }
  }

  /// <summary>
  /// The request has one field, the boat reference at ID 1.
  /// </summary>
  public class BoatRewardCollectReq : ReqBase, TBase
  {
    private int _BoatRef;
    private Isset __isset;

    /// <summary>
    /// 管理ボートマスタ
    /// </summary>
    public int BoatRef {
      get {
        return _BoatRef;
      }
      set {
        __isset.BoatRef = true;
        this._BoatRef = value;
      }
    }

    public BoatRewardCollectReq() {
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
                // A reference arriving with any type other than I32 is skipped, leaving BoatRef at
                // its previous value.
                BoatRef = ip.ReadI32();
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("BoatRewardCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // If BoatRef was never assigned, only the stop marker is written. A reader then sees
        // BoatRef as 0 with its flag still false.
        if (__isset.BoatRef) {
          field.Name = "BoatRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(BoatRef);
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

    private struct Isset {
      public bool BoatRef;
    }
  }
}
