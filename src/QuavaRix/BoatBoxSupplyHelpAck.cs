/*
 * Carries a result code and eight optional lists of change records, and moves them to and from a
 * Thrift protocol. Each property setter records presence in the private Isset flags. Read fills
 * properties from incoming fields by ID, and so sets those flags; Write checks the flags to decide
 * which fields go out. Field IDs run 1 to 8: the result is an int32 and every list is a list of
 * structs, with each element using its own Read or Write. Both methods bracket their work with a
 * recursion-depth increment and a matching decrement in finally.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class BoatBoxSupplyHelpAck : AckBase, TBase
  {
    /// <summary>
    /// Backing field for Result. The Isset flag, not this value, decides whether Write emits field
    /// 1.
    /// </summary>
    private BoatResult _Result;
    /// <summary>
    /// The list fields start null. Read replaces one with a fresh list when its field arrives, and
    /// Write emits one only when it is non-null, flagged and non-empty.
    /// </summary>
    private List<BoatChangeBase> _BoatChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private List<AvatarLevelChangeBase> _LevelChangeList;
    private List<TicketChangeBase> _TicketChangeList;
    private List<FameChangeBase> _FameChangeList;
    /// <summary>
    /// Presence flags, one per field. Because this is a value-type struct, every flag starts false
    /// on a new instance and only the property setters turn one on.
    /// </summary>
    private Isset __isset;

    public BoatResult Result
    {
      get
      {
        return this._Result;
      }
      set
      {
        // The flag is set before the value is stored, so assigning even the zero enum value makes
        // Write emit field 1.
        this.__isset.Result = true;
        this._Result = value;
      }
    }

    public List<BoatChangeBase> BoatChangeList
    {
      get
      {
        return this._BoatChangeList;
      }
      set
      {
        // The list is flagged as present even when value is null; Write still leaves out a null
        // list through its own null check.
        this.__isset.BoatChangeList = true;
        this._BoatChangeList = value;
      }
    }

    public List<BarnChangeBase> BarnChangeList
    {
      get
      {
        return this._BarnChangeList;
      }
      set
      {
        this.__isset.BarnChangeList = true;
        this._BarnChangeList = value;
      }
    }

    public List<SiloChangeBase> SiloChangeList
    {
      get
      {
        return this._SiloChangeList;
      }
      set
      {
        this.__isset.SiloChangeList = true;
        this._SiloChangeList = value;
      }
    }

    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return this._MoneyChangeList;
      }
      set
      {
        this.__isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }

    public List<AvatarLevelChangeBase> LevelChangeList
    {
      get
      {
        return this._LevelChangeList;
      }
      set
      {
        this.__isset.LevelChangeList = true;
        this._LevelChangeList = value;
      }
    }

    public List<TicketChangeBase> TicketChangeList
    {
      get
      {
        return this._TicketChangeList;
      }
      set
      {
        this.__isset.TicketChangeList = true;
        this._TicketChangeList = value;
      }
    }

    public List<FameChangeBase> FameChangeList
    {
      get
      {
        return this._FameChangeList;
      }
      set
      {
        this.__isset.FameChangeList = true;
        this._FameChangeList = value;
      }
    }

    /// <summary>
    /// Reads fields until the Stop marker, matching each by ID and expected wire type. A type
    /// mismatch or an unknown ID is skipped, so the property keeps its earlier value and flag.
    /// Fields may arrive in any order, and a repeated ID overwrites the earlier value.
    /// </summary>
    public void Read(TProtocol iprot)
    {
      // Raises the protocol's nesting counter, which Thrift checks against its recursion limit.
      // The finally block lowers it again, so an exception thrown mid-read leaves the counter
      // balanced.
      iprot.IncrementRecursionDepth();
      try
      {
        iprot.ReadStructBegin();
        while (true)
        {
          TField field = iprot.ReadFieldBegin();
          // A Stop field carries no ID or value, so the loop breaks before the switch and before
          // ReadFieldEnd.
          if (field.Type == TType.Stop)
            break;
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // The int32 is cast straight to BoatResult, so a number with no named member is
                // kept as it is.
                this.Result = (BoatResult) iprot.ReadI32();
                break;
              }
              // Skip consumes the whole value of the unexpected type, so the next ReadFieldBegin
              // starts at a field boundary.
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            case 2:
              if (field.Type == TType.List)
              {
                // A new list replaces any earlier one, so elements from a repeated field 2 are not
                // appended to the older ones.
                this.BoatChangeList = new List<BoatChangeBase>();
                TList tlist1 = iprot.ReadListBegin();
                // The element count comes from the list header on the wire. Each element is a
                // nested struct whose own Read consumes exactly its bytes, which keeps the stream
                // aligned for the next element.
                for (int index = 0; index < tlist1.Count; ++index)
                {
                  BoatChangeBase boatChangeBase = new BoatChangeBase();
                  boatChangeBase.Read(iprot);
                  this.BoatChangeList.Add(boatChangeBase);
                }
                iprot.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            case 3:
              if (field.Type == TType.List)
              {
                this.BarnChangeList = new List<BarnChangeBase>();
                TList tlist2 = iprot.ReadListBegin();
                for (int index = 0; index < tlist2.Count; ++index)
                {
                  BarnChangeBase barnChangeBase = new BarnChangeBase();
                  barnChangeBase.Read(iprot);
                  this.BarnChangeList.Add(barnChangeBase);
                }
                iprot.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            case 4:
              if (field.Type == TType.List)
              {
                this.SiloChangeList = new List<SiloChangeBase>();
                TList tlist3 = iprot.ReadListBegin();
                for (int index = 0; index < tlist3.Count; ++index)
                {
                  SiloChangeBase siloChangeBase = new SiloChangeBase();
                  siloChangeBase.Read(iprot);
                  this.SiloChangeList.Add(siloChangeBase);
                }
                iprot.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            case 5:
              if (field.Type == TType.List)
              {
                this.MoneyChangeList = new List<AvatarMoneyChangeBase>();
                TList tlist4 = iprot.ReadListBegin();
                for (int index = 0; index < tlist4.Count; ++index)
                {
                  AvatarMoneyChangeBase moneyChangeBase = new AvatarMoneyChangeBase();
                  moneyChangeBase.Read(iprot);
                  this.MoneyChangeList.Add(moneyChangeBase);
                }
                iprot.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            case 6:
              if (field.Type == TType.List)
              {
                this.LevelChangeList = new List<AvatarLevelChangeBase>();
                TList tlist5 = iprot.ReadListBegin();
                for (int index = 0; index < tlist5.Count; ++index)
                {
                  AvatarLevelChangeBase levelChangeBase = new AvatarLevelChangeBase();
                  levelChangeBase.Read(iprot);
                  this.LevelChangeList.Add(levelChangeBase);
                }
                iprot.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            case 7:
              if (field.Type == TType.List)
              {
                this.TicketChangeList = new List<TicketChangeBase>();
                TList tlist6 = iprot.ReadListBegin();
                for (int index = 0; index < tlist6.Count; ++index)
                {
                  TicketChangeBase ticketChangeBase = new TicketChangeBase();
                  ticketChangeBase.Read(iprot);
                  this.TicketChangeList.Add(ticketChangeBase);
                }
                iprot.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            case 8:
              if (field.Type == TType.List)
              {
                this.FameChangeList = new List<FameChangeBase>();
                TList tlist7 = iprot.ReadListBegin();
                for (int index = 0; index < tlist7.Count; ++index)
                {
                  FameChangeBase fameChangeBase = new FameChangeBase();
                  fameChangeBase.Read(iprot);
                  this.FameChangeList.Add(fameChangeBase);
                }
                iprot.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            default:
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Called after every field, including skipped ones, to keep the protocol's field framing
          // in step.
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Emits only flagged fields in ascending ID order, then a Stop marker. A reader of this class
    /// gets back exactly the flagged, non-empty fields and leaves the rest null and unflagged.
    /// </summary>
    public void Write(TProtocol oprot)
    {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct tstruct = new TStruct(nameof (BoatBoxSupplyHelpAck));
        oprot.WriteStructBegin(tstruct);
        // Result goes out whenever it was assigned, even as zero, since only the flag is checked.
        if (this.__isset.Result)
        {
          TField field = new TField();
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = (short) 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int) this.Result);
          oprot.WriteFieldEnd();
        }
        // An empty list is left out. For example, BoatChangeList set to a list with Count 0 passes
        // the null and flag checks but fails Count > 0. No field 2 is written, so a reader ends
        // with BoatChangeList null and unflagged rather than an empty list.
        if (this.BoatChangeList != null && this.__isset.BoatChangeList && this.BoatChangeList.Count > 0)
        {
          TField field = new TField();
          field.Name = "BoatChangeList";
          field.Type = TType.List;
          field.ID = (short) 2;
          oprot.WriteFieldBegin(field);
          // The header records element type Struct and the current count, so the list must not
          // change size while the foreach below runs.
          oprot.WriteListBegin(new TList(TType.Struct, this.BoatChangeList.Count));
          foreach (BoatChangeBase boatChange in this.BoatChangeList)
            boatChange.Write(oprot);
          oprot.WriteListEnd();
          oprot.WriteFieldEnd();
        }
        if (this.BarnChangeList != null && this.__isset.BarnChangeList && this.BarnChangeList.Count > 0)
        {
          TField field = new TField();
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = (short) 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteListBegin(new TList(TType.Struct, this.BarnChangeList.Count));
          foreach (BarnChangeBase barnChange in this.BarnChangeList)
            barnChange.Write(oprot);
          oprot.WriteListEnd();
          oprot.WriteFieldEnd();
        }
        if (this.SiloChangeList != null && this.__isset.SiloChangeList && this.SiloChangeList.Count > 0)
        {
          TField field = new TField();
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = (short) 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteListBegin(new TList(TType.Struct, this.SiloChangeList.Count));
          foreach (SiloChangeBase siloChange in this.SiloChangeList)
            siloChange.Write(oprot);
          oprot.WriteListEnd();
          oprot.WriteFieldEnd();
        }
        if (this.MoneyChangeList != null && this.__isset.MoneyChangeList && this.MoneyChangeList.Count > 0)
        {
          TField field = new TField();
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = (short) 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteListBegin(new TList(TType.Struct, this.MoneyChangeList.Count));
          foreach (AvatarMoneyChangeBase moneyChange in this.MoneyChangeList)
            moneyChange.Write(oprot);
          oprot.WriteListEnd();
          oprot.WriteFieldEnd();
        }
        if (this.LevelChangeList != null && this.__isset.LevelChangeList && this.LevelChangeList.Count > 0)
        {
          TField field = new TField();
          field.Name = "LevelChangeList";
          field.Type = TType.List;
          field.ID = (short) 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteListBegin(new TList(TType.Struct, this.LevelChangeList.Count));
          foreach (AvatarLevelChangeBase levelChange in this.LevelChangeList)
            levelChange.Write(oprot);
          oprot.WriteListEnd();
          oprot.WriteFieldEnd();
        }
        if (this.TicketChangeList != null && this.__isset.TicketChangeList && this.TicketChangeList.Count > 0)
        {
          TField field = new TField();
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = (short) 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteListBegin(new TList(TType.Struct, this.TicketChangeList.Count));
          foreach (TicketChangeBase ticketChange in this.TicketChangeList)
            ticketChange.Write(oprot);
          oprot.WriteListEnd();
          oprot.WriteFieldEnd();
        }
        if (this.FameChangeList != null && this.__isset.FameChangeList && this.FameChangeList.Count > 0)
        {
          TField field = new TField();
          field.Name = "FameChangeList";
          field.Type = TType.List;
          field.ID = (short) 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteListBegin(new TList(TType.Struct, this.FameChangeList.Count));
          foreach (FameChangeBase fameChange in this.FameChangeList)
            fameChange.Write(oprot);
          oprot.WriteListEnd();
          oprot.WriteFieldEnd();
        }
        // The Stop marker ends the field loop in Read. Without it, a reader would keep parsing
        // fields past the struct.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// A mutable struct held in a field, so the setters' writes to __isset.X update this instance's
    /// flags in place.
    /// </summary>
    private struct Isset
    {
      public bool Result;
      public bool BoatChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
      public bool MoneyChangeList;
      public bool LevelChangeList;
      public bool TicketChangeList;
      public bool FameChangeList;
    }
  }
}
