/*
 * Holds the reply to a special-item-event purchase and converts it to and from a Thrift protocol
 * stream. It carries a result code plus nine optional lists of change records, each list owned by
 * its own wire field ID from 2 to 10. Every property setter also raises a matching flag in the
 * private Isset struct, and Write consults those flags to decide what goes on the wire. Read walks
 * the incoming fields until the stop marker and fills properties through the same setters, so a
 * decoded object reports as set exactly the fields it received. The special-item-event list holds
 * SpecialItemEventChangeBase wrappers.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class SpecialItemEventBuyAck : AckBase, TBase
  {

    /// <summary>
    /// A new instance has a default Result, null lists and every flag false, so writing it straight
    /// away emits only an empty struct followed by the stop marker.
    /// </summary>
    public SpecialItemEventBuyAck() {
    }

    /// <summary>
    /// Carried on the wire as a plain I32 in field 1 rather than as a named value.
    /// </summary>
    private SpecialItemEventResult _Result;
    public SpecialItemEventResult Result {
      get {
        return _Result;
      }
      set {
        // Raising the flag here is what makes Write emit the field, even when the value assigned
        // is the enum's default.
        __isset.Result = true;
        this._Result = value;
      }
    }

    /// <summary>
    /// Each list property below follows the same pattern: null until assigned or read, with its
    /// flag raised by the setter.
    /// </summary>
    private List<SpecialItemEventChangeBase> _SpecialItemEventChangeList;
    public List<SpecialItemEventChangeBase> SpecialItemEventChangeList {
      get {
        return _SpecialItemEventChangeList;
      }
      set {
        // Assigning null still raises the flag, but Write also checks for null, so such a list is
        // simply left out of the output.
        __isset.SpecialItemEventChangeList = true;
        this._SpecialItemEventChangeList = value;
      }
    }

    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    public List<AvatarMoneyChangeBase> MoneyChangeList {
      get {
        return _MoneyChangeList;
      }
      set {
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }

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

    private List<FurnitureChangeBase> _FurnitureChangeList;
    public List<FurnitureChangeBase> FurnitureChangeList {
      get {
        return _FurnitureChangeList;
      }
      set {
        __isset.FurnitureChangeList = true;
        this._FurnitureChangeList = value;
      }
    }

    private List<ArtifactChangeBase> _ArtifactChangeList;
    public List<ArtifactChangeBase> ArtifactChangeList {
      get {
        return _ArtifactChangeList;
      }
      set {
        __isset.ArtifactChangeList = true;
        this._ArtifactChangeList = value;
      }
    }

    private List<TicketChangeBase> _TicketChangeList;
    public List<TicketChangeBase> TicketChangeList {
      get {
        return _TicketChangeList;
      }
      set {
        __isset.TicketChangeList = true;
        this._TicketChangeList = value;
      }
    }

    private List<ClothBagChangeBase> _ClothBagChangeList;
    public List<ClothBagChangeBase> ClothBagChangeList {
      get {
        return _ClothBagChangeList;
      }
      set {
        __isset.ClothBagChangeList = true;
        this._ClothBagChangeList = value;
      }
    }

    private List<MailChangeBase> _MailChangeList;
    public List<MailChangeBase> MailChangeList {
      get {
        return _MailChangeList;
      }
      set {
        __isset.MailChangeList = true;
        this._MailChangeList = value;
      }
    }


    /// <summary>
    /// Because Isset is a struct, a new instance starts with all ten flags false. No method shown
    /// here ever clears a flag, so one stays raised after it is first assigned.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool SpecialItemEventChangeList;
      public bool MoneyChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
      public bool FurnitureChangeList;
      public bool ArtifactChangeList;
      public bool TicketChangeList;
      public bool ClothBagChangeList;
      public bool MailChangeList;
    }

    public void Read (TProtocol ip)
    {
      // Raises the protocol's nesting count for this struct. Nested element reads raise it again,
      // and the finally block lowers it even if decoding throws.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Runs once per incoming field, in whatever order the sender wrote them, until the stop
        // marker is reached.
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          // Fields are dispatched by numeric ID only. The field name is not used when reading.
          switch (field.ID)
          {
            case 1:
              // A known ID whose wire type does not match is skipped rather than rejected, leaving
              // the property and its flag unchanged.
              if (field.Type == TType.I32) {
                // The cast from int to enum does no range check, so a value outside the enum's
                // defined members is stored as it stands.
                Result = (SpecialItemEventResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A fresh list replaces any previous one. If the same ID appears twice in one
                  // stream, only the later list survives.
                  SpecialItemEventChangeList = new List<SpecialItemEventChangeBase>();
                  // The element count comes from the list header. A count of zero still yields an
                  // empty, non-null list with its flag raised.
                  TList _list0 = ip.ReadListBegin();
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    SpecialItemEventChangeBase _elem2;
                    // Each element is a new instance that decodes itself from the same stream,
                    // consuming exactly its own bytes before the next element starts.
                    _elem2 = new SpecialItemEventChangeBase();
                    _elem2.Read(ip);
                    SpecialItemEventChangeList.Add(_elem2);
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
                  TList _list3 = ip.ReadListBegin();
                  for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                  {
                    AvatarMoneyChangeBase _elem5;
                    _elem5 = new AvatarMoneyChangeBase();
                    _elem5.Read(ip);
                    MoneyChangeList.Add(_elem5);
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
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list6 = ip.ReadListBegin();
                  for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                  {
                    BarnChangeBase _elem8;
                    _elem8 = new BarnChangeBase();
                    _elem8.Read(ip);
                    BarnChangeList.Add(_elem8);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.List) {
                {
                  SiloChangeList = new List<SiloChangeBase>();
                  TList _list9 = ip.ReadListBegin();
                  for( int _i10 = 0; _i10 < _list9.Count; ++_i10)
                  {
                    SiloChangeBase _elem11;
                    _elem11 = new SiloChangeBase();
                    _elem11.Read(ip);
                    SiloChangeList.Add(_elem11);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.List) {
                {
                  FurnitureChangeList = new List<FurnitureChangeBase>();
                  TList _list12 = ip.ReadListBegin();
                  for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                  {
                    FurnitureChangeBase _elem14;
                    _elem14 = new FurnitureChangeBase();
                    _elem14.Read(ip);
                    FurnitureChangeList.Add(_elem14);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.List) {
                {
                  ArtifactChangeList = new List<ArtifactChangeBase>();
                  TList _list15 = ip.ReadListBegin();
                  for( int _i16 = 0; _i16 < _list15.Count; ++_i16)
                  {
                    ArtifactChangeBase _elem17;
                    _elem17 = new ArtifactChangeBase();
                    _elem17.Read(ip);
                    ArtifactChangeList.Add(_elem17);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.List) {
                {
                  TicketChangeList = new List<TicketChangeBase>();
                  TList _list18 = ip.ReadListBegin();
                  for( int _i19 = 0; _i19 < _list18.Count; ++_i19)
                  {
                    TicketChangeBase _elem20;
                    _elem20 = new TicketChangeBase();
                    _elem20.Read(ip);
                    TicketChangeList.Add(_elem20);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.List) {
                {
                  ClothBagChangeList = new List<ClothBagChangeBase>();
                  TList _list21 = ip.ReadListBegin();
                  for( int _i22 = 0; _i22 < _list21.Count; ++_i22)
                  {
                    ClothBagChangeBase _elem23;
                    _elem23 = new ClothBagChangeBase();
                    _elem23.Read(ip);
                    ClothBagChangeList.Add(_elem23);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.List) {
                {
                  MailChangeList = new List<MailChangeBase>();
                  TList _list24 = ip.ReadListBegin();
                  for( int _i25 = 0; _i25 < _list24.Count; ++_i25)
                  {
                    MailChangeBase _elem26;
                    _elem26 = new MailChangeBase();
                    _elem26.Read(ip);
                    MailChangeList.Add(_elem26);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // IDs outside 1 to 10 are consumed and discarded, so a sender that adds fields does
            // not break this reader.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Called after every handled or skipped field, keeping the protocol's field framing
          // balanced before the next ReadFieldBegin.
          ip.ReadFieldEnd();
        }
        // Reading into an instance that was already filled does not reset fields missing from the
        // new stream, so their old values and flags remain.
        ip.ReadStructEnd();
      }
      finally
      {
        // Runs on both success and exception, so the nesting count stays balanced for whatever
        // reads next on this protocol.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        // The struct name is passed to the protocol. Whether it reaches the wire depends on the
        // protocol implementation.
        TStruct struc = new TStruct("SpecialItemEventBuyAck");
        op.WriteStructBegin(struc);
        // One TField object is reused for every field. Name, type and ID are overwritten before
        // each WriteFieldBegin.
        TField field = new TField();
        // Result has no null or emptiness check, so a set Result is always written, including the
        // value 0.
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // All three conditions must hold before the list is written. For example, a list that was
        // assigned but holds zero elements is omitted, and a reader then leaves that property null
        // instead of an empty list.
        if (SpecialItemEventChangeList != null && __isset.SpecialItemEventChangeList && SpecialItemEventChangeList.Count != 0) {
          field.Name = "SpecialItemEventChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares elements of struct type and the current Count. Each element then
            // writes itself in list order, so the list must not change while it is being written.
            op.WriteListBegin(new TList(TType.Struct, SpecialItemEventChangeList.Count));
            foreach (SpecialItemEventChangeBase _iter27 in SpecialItemEventChangeList)
            {
              _iter27.Write(op);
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
            foreach (AvatarMoneyChangeBase _iter28 in MoneyChangeList)
            {
              _iter28.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter29 in BarnChangeList)
            {
              _iter29.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter30 in SiloChangeList)
            {
              _iter30.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FurnitureChangeList != null && __isset.FurnitureChangeList && FurnitureChangeList.Count != 0) {
          field.Name = "FurnitureChangeList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FurnitureChangeList.Count));
            foreach (FurnitureChangeBase _iter31 in FurnitureChangeList)
            {
              _iter31.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (ArtifactChangeList != null && __isset.ArtifactChangeList && ArtifactChangeList.Count != 0) {
          field.Name = "ArtifactChangeList";
          field.Type = TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ArtifactChangeList.Count));
            foreach (ArtifactChangeBase _iter32 in ArtifactChangeList)
            {
              _iter32.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (TicketChangeList != null && __isset.TicketChangeList && TicketChangeList.Count != 0) {
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter33 in TicketChangeList)
            {
              _iter33.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (ClothBagChangeList != null && __isset.ClothBagChangeList && ClothBagChangeList.Count != 0) {
          field.Name = "ClothBagChangeList";
          field.Type = TType.List;
          field.ID = 9;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ClothBagChangeList.Count));
            foreach (ClothBagChangeBase _iter34 in ClothBagChangeList)
            {
              _iter34.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MailChangeList != null && __isset.MailChangeList && MailChangeList.Count != 0) {
          field.Name = "MailChangeList";
          field.Type = TType.List;
          field.ID = 10;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MailChangeList.Count));
            foreach (MailChangeBase _iter35 in MailChangeList)
            {
              _iter35.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker is what ends the reader's field loop, so it must come after the last
        // field and before WriteStructEnd.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // Lowers the nesting count raised at the start, even if an element's Write throws.
        op.DecrementRecursionDepth();
      }
    }

  }
}
