/*
 * Holds a reply to a factory product addition: a FactoryResult, a short Count, the product's
 * number, finish time and state, plus lists of BarnChangeBase and SiloChangeBase entries, all
 * serialized as a Thrift struct under field IDs 1 to 7. Setters record presence in Isset, Write
 * sends only recorded fields, and Read fills fields through those setters. Write leaves a list out
 * when it is null, unassigned or empty. Read builds a new List for each list field it meets and
 * decodes each element with that element type's own Read.
 */
using System.Collections.Generic;
namespace QuavaRix {

  public class FactoryProductAddAck : AckBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
    private FactoryResult _Result;
    public FactoryResult Result {
      get {
        return _Result;
      }
      set {
        __isset.Result = true;
        this._Result = value;
      }
    }

    /// <summary>
    /// Count is sent as I16, so it ranges from -32768 to 32767.
    /// </summary>
    private short _Count;
    public short Count {
      get {
        return _Count;
      }
      set {
        __isset.Count = true;
        this._Count = value;
      }
    }

    private long _ProductNo;
    public long ProductNo {
      get {
        return _ProductNo;
      }
      set {
        __isset.ProductNo = true;
        this._ProductNo = value;
      }
    }

    private System.DateTime _FinishAt;
    public System.DateTime FinishAt {
      get {
        return _FinishAt;
      }
      set {
        __isset.FinishAt = true;
        this._FinishAt = value;
      }
    }

    private FactoryProductState _State;
    public FactoryProductState State {
      get {
        return _State;
      }
      set {
        __isset.State = true;
        this._State = value;
      }
    }

    /// <summary>
    /// The setter stores the given reference, so changes the caller later makes to that list show
    /// up in the next Write.
    /// </summary>
    private List<BarnChangeBase> _BarnChangeList;
    public List<BarnChangeBase> BarnChangeList {
      get {
        return _BarnChangeList;
      }
      set {
        __isset.BarnChangeList = true;
        this._BarnChangeList = value;
      }
    }

    private List<SiloChangeBase> _SiloChangeList;
    public List<SiloChangeBase> SiloChangeList {
      get {
        return _SiloChangeList;
      }
      set {
        __isset.SiloChangeList = true;
        this._SiloChangeList = value;
      }
    }

    public void Read( Thrift.Protocol.TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // Result is cast from the raw int without validation, so a value outside
                // FactoryResult's named members is kept.
                Result = (FactoryResult)ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Count = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I64) {
                ProductNo = ip.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I64) {
                // FinishAt is rebuilt from ticks with Kind Unspecified; an out-of-range tick count
                // throws ArgumentOutOfRangeException before the field ends.
                FinishAt = new System.DateTime(ip.ReadI64());
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                State = (FactoryProductState)ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Assigning through the property marks the list present even when the stream
                  // holds zero elements, and any list set earlier is replaced, not appended to.
                  BarnChangeList = new List<BarnChangeBase>();
                  Thrift.Protocol.TList _list0 = ip.ReadListBegin();
                  // The loop runs once per element counted in the list header; each pass creates a
                  // new BarnChangeBase, which consumes its own nested struct from the stream
                  // before being added.
                  for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    BarnChangeBase _elem2;
                    _elem2 = new BarnChangeBase();
                    _elem2.Read(ip);
                    BarnChangeList.Add(_elem2);
                  }
                  // ReadListEnd closes the list before ReadFieldEnd closes field 6, matching the
                  // nesting Write produces.
                  ip.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Same pattern as field 6: a fresh list, with one SiloChangeBase decoded for
                  // each element counted in the header.
                  SiloChangeList = new List<SiloChangeBase>();
                  Thrift.Protocol.TList _list3 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list3.Count; ++_i4)
                  {
                    SiloChangeBase _elem5;
                    _elem5 = new SiloChangeBase();
                    _elem5.Read(ip);
                    SiloChangeList.Add(_elem5);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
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

    public void Write(Thrift.Protocol.TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FactoryProductAddAck");
        op.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (__isset.Count) {
          field.Name = "Count";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(Count);
          op.WriteFieldEnd();
        }
        if (__isset.ProductNo) {
          field.Name = "ProductNo";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI64(ProductNo);
          op.WriteFieldEnd();
        }
        if (__isset.FinishAt) {
          field.Name = "FinishAt";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI64(FinishAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.State) {
          field.Name = "State";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        // A null list, an unassigned one, or one with Count 0 is omitted. So an empty list on the
        // sender arrives as null on a freshly created receiver, not as an empty list.
        if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
          field.Name = "BarnChangeList";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            // The header count is taken before iteration, so the list must not change while it is
            // written; List's enumerator throws InvalidOperationException if it does.
            op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter6 in BarnChangeList)
            {
              // Each element writes its own struct directly after the header, in list order.
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Same three-way guard as field 6: a null, unassigned or empty SiloChangeList sends
        // nothing.
        if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
          field.Name = "SiloChangeList";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter7 in SiloChangeList)
            {
              _iter7.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop field follows the last emitted field; Read's loop ends on it.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Seven flags, one per property, all false on a new instance.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool Count;
      public bool ProductNo;
      public bool FinishAt;
      public bool State;
      public bool BarnChangeList;
      public bool SiloChangeList;
    }
  }

}
