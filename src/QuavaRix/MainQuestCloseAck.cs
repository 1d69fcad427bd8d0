/*
 * Carries the reply to a main-quest close as a Thrift struct: a result code plus ten lists of
 * change records, each list holding one kind of change. Read walks the incoming fields until the
 * stop marker and sends IDs 1 to 11 through the property setters, so the private Isset flags
 * record what arrived; it skips any unknown ID or unexpected wire type. Write checks those same
 * flags and emits the result only when it was assigned. It emits each list only when that list was
 * assigned, is non-null and is non-empty. List elements read and write themselves as nested
 * structs on the same protocol, so its recursion count covers them too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class MainQuestCloseAck : AckBase, TBase
  {
    /// <summary>
    /// Stored as an enum but sent as a 32-bit integer in field 1.
    /// </summary>
    private MainQuestResult _Result;
    /// <summary>
    /// Each list stays null until it is assigned or read. The position of each list here matches
    /// its field ID, from 2 for money changes up to 11 for mail changes.
    /// </summary>
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private List<AvatarLevelChangeBase> _LevelChangeList;
    private List<MainQuestChangeBase> _MainQuestChangeList;
    private List<FurnitureChangeBase> _FurnitureChangeList;
    private List<ArtifactChangeBase> _ArtifactChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    private List<TicketChangeBase> _TicketChangeList;
    private List<ClothBagChangeBase> _ClothBagChangeList;
    private List<MailChangeBase> _MailChangeList;

    public MainQuestResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // Only the setters turn flags on, and nothing turns them off. Assigning null therefore
        // still counts as set, so Write makes its own null check.
        __isset.Result = true;
        this._Result = value;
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

    public List<AvatarLevelChangeBase> LevelChangeList
    {
      get
      {
        return _LevelChangeList;
      }
      set
      {
        __isset.LevelChangeList = true;
        this._LevelChangeList = value;
      }
    }

    public List<MainQuestChangeBase> MainQuestChangeList
    {
      get
      {
        return _MainQuestChangeList;
      }
      set
      {
        __isset.MainQuestChangeList = true;
        this._MainQuestChangeList = value;
      }
    }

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

    public List<ArtifactChangeBase> ArtifactChangeList
    {
      get
      {
        return _ArtifactChangeList;
      }
      set
      {
        __isset.ArtifactChangeList = true;
        this._ArtifactChangeList = value;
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

    public List<TicketChangeBase> TicketChangeList
    {
      get
      {
        return _TicketChangeList;
      }
      set
      {
        __isset.TicketChangeList = true;
        this._TicketChangeList = value;
      }
    }

    public List<ClothBagChangeBase> ClothBagChangeList
    {
      get
      {
        return _ClothBagChangeList;
      }
      set
      {
        __isset.ClothBagChangeList = true;
        this._ClothBagChangeList = value;
      }
    }

    public List<MailChangeBase> MailChangeList
    {
      get
      {
        return _MailChangeList;
      }
      set
      {
        __isset.MailChangeList = true;
        this._MailChangeList = value;
      }
    }

    /// <summary>
    /// Fills this instance from the protocol. Fields may arrive in any order. If a field ID appears
    /// twice, the later value wins, because each list case builds a new list instead of appending.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // Raises the protocol's nesting count before reading. The finally block lowers it again even
      // when a read throws, so the count stays balanced for whoever called this.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Handles one field per pass and ends only at the stop marker that Write emits after its
        // last field.
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          // Fields are matched by numeric ID, not by name, so these IDs must stay in step with the
          // ones Write assigns.
          switch (field.ID)
          {
            case 1:
              // If the wire type does not match, the field is skipped rather than rejected. A
              // field with the right ID but the wrong type leaves its property and flag untouched.
              if (field.Type == TType.I32) {
                // The cast accepts any 32-bit value, even one with no named MainQuestResult
                // member.
                Result = (MainQuestResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // Assigning through the property sets the flag before any element is read, so
                  // even an empty list on the wire counts as present.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  // The list header gives the element count. For a count of 3 the loop runs three
                  // times, and each pass makes a new element that reads its own nested struct from
                  // the stream.
                  TList _list7 = ip.ReadListBegin();
                  for( int _i8 = 0; _i8 < _list7.Count; ++_i8)
                  {
                    AvatarMoneyChangeBase _elem9;
                    _elem9 = new AvatarMoneyChangeBase();
                    _elem9.Read(ip);
                    MoneyChangeList.Add(_elem9);
                  }
                  // Closes the list so the protocol is positioned at the next field header.
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List) {
                {
                  // Same list pattern as field 2, applied to level changes. The remaining list
                  // cases up to ID 11 follow it too.
                  LevelChangeList = new List<AvatarLevelChangeBase>();
                  TList _list10 = ip.ReadListBegin();
                  for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
                  {
                    AvatarLevelChangeBase _elem12;
                    _elem12 = new AvatarLevelChangeBase();
                    _elem12.Read(ip);
                    LevelChangeList.Add(_elem12);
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
                  MainQuestChangeList = new List<MainQuestChangeBase>();
                  TList _list13 = ip.ReadListBegin();
                  for( int _i14 = 0; _i14 < _list13.Count; ++_i14)
                  {
                    MainQuestChangeBase _elem15;
                    _elem15 = new MainQuestChangeBase();
                    _elem15.Read(ip);
                    MainQuestChangeList.Add(_elem15);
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
                  FurnitureChangeList = new List<FurnitureChangeBase>();
                  TList _list16 = ip.ReadListBegin();
                  for( int _i17 = 0; _i17 < _list16.Count; ++_i17)
                  {
                    FurnitureChangeBase _elem18;
                    _elem18 = new FurnitureChangeBase();
                    _elem18.Read(ip);
                    FurnitureChangeList.Add(_elem18);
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
                  ArtifactChangeList = new List<ArtifactChangeBase>();
                  TList _list19 = ip.ReadListBegin();
                  for( int _i20 = 0; _i20 < _list19.Count; ++_i20)
                  {
                    ArtifactChangeBase _elem21;
                    _elem21 = new ArtifactChangeBase();
                    _elem21.Read(ip);
                    ArtifactChangeList.Add(_elem21);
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
                  // Field 7 is used here for barn changes. MainQuestFixedNpcOrderSupplyAck sends
                  // the same element type under ID 3, so IDs are local to each struct.
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list22 = ip.ReadListBegin();
                  for( int _i23 = 0; _i23 < _list22.Count; ++_i23)
                  {
                    BarnChangeBase _elem24;
                    _elem24 = new BarnChangeBase();
                    _elem24.Read(ip);
                    BarnChangeList.Add(_elem24);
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
                  SiloChangeList = new List<SiloChangeBase>();
                  TList _list25 = ip.ReadListBegin();
                  for( int _i26 = 0; _i26 < _list25.Count; ++_i26)
                  {
                    SiloChangeBase _elem27;
                    _elem27 = new SiloChangeBase();
                    _elem27.Read(ip);
                    SiloChangeList.Add(_elem27);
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
                  TicketChangeList = new List<TicketChangeBase>();
                  TList _list28 = ip.ReadListBegin();
                  for( int _i29 = 0; _i29 < _list28.Count; ++_i29)
                  {
                    TicketChangeBase _elem30;
                    _elem30 = new TicketChangeBase();
                    _elem30.Read(ip);
                    TicketChangeList.Add(_elem30);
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
                  ClothBagChangeList = new List<ClothBagChangeBase>();
                  TList _list31 = ip.ReadListBegin();
                  for( int _i32 = 0; _i32 < _list31.Count; ++_i32)
                  {
                    ClothBagChangeBase _elem33;
                    _elem33 = new ClothBagChangeBase();
                    _elem33.Read(ip);
                    ClothBagChangeList.Add(_elem33);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.List) {
                {
                  MailChangeList = new List<MailChangeBase>();
                  TList _list34 = ip.ReadListBegin();
                  for( int _i35 = 0; _i35 < _list34.Count; ++_i35)
                  {
                    MailChangeBase _elem36;
                    _elem36 = new MailChangeBase();
                    _elem36.Read(ip);
                    MailChangeList.Add(_elem36);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // An unknown ID is skipped in full, so input that carries extra fields still parses.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Runs for every field, whether it was read or skipped, to keep the protocol's field
          // framing in step.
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
    /// Emits the assigned fields in ascending ID order, followed by the stop marker that Read's
    /// loop waits for.
    /// </summary>
    public void Write(TProtocol op)
    {
      // Increment and decrement are paired, as in Read, so the nested element writes are counted
      // on the same protocol.
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("MainQuestCloseAck");
        op.WriteStructBegin(struc);
        // A single field descriptor is reused, with its name, type and ID overwritten before each
        // WriteFieldBegin.
        TField field = new TField();
        // If Result was never assigned, it is left out, and a reader keeps the enum's default zero
        // value.
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // All three conditions must hold. A list that was assigned but is empty is not written, so
        // reading this output back gives a null list and a false flag, not an empty list.
        if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares struct elements and the current count, and the loop then writes
            // exactly that many elements.
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter37 in MoneyChangeList)
            {
              _iter37.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // This and each later list block use the same three-part condition and
        // header-then-elements layout, with IDs 3 to 11.
        if (LevelChangeList != null && __isset.LevelChangeList && LevelChangeList.Count != 0) {
          field.Name = "LevelChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, LevelChangeList.Count));
            foreach (AvatarLevelChangeBase _iter38 in LevelChangeList)
            {
              _iter38.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MainQuestChangeList != null && __isset.MainQuestChangeList && MainQuestChangeList.Count != 0) {
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
            foreach (MainQuestChangeBase _iter39 in MainQuestChangeList)
            {
              _iter39.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FurnitureChangeList != null && __isset.FurnitureChangeList && FurnitureChangeList.Count != 0) {
          field.Name = "FurnitureChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FurnitureChangeList.Count));
            foreach (FurnitureChangeBase _iter40 in FurnitureChangeList)
            {
              _iter40.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (ArtifactChangeList != null && __isset.ArtifactChangeList && ArtifactChangeList.Count != 0) {
          field.Name = "ArtifactChangeList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ArtifactChangeList.Count));
            foreach (ArtifactChangeBase _iter41 in ArtifactChangeList)
            {
              _iter41.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter42 in BarnChangeList)
            {
              _iter42.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter43 in SiloChangeList)
            {
              _iter43.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (TicketChangeList != null && __isset.TicketChangeList && TicketChangeList.Count != 0) {
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = 9;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter44 in TicketChangeList)
            {
              _iter44.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (ClothBagChangeList != null && __isset.ClothBagChangeList && ClothBagChangeList.Count != 0) {
          field.Name = "ClothBagChangeList";
          field.Type = TType.List;
          field.ID = 10;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ClothBagChangeList.Count));
            foreach (ClothBagChangeBase _iter45 in ClothBagChangeList)
            {
              _iter45.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Mail changes are the highest ID, so they are always the last field written when present.
        if (MailChangeList != null && __isset.MailChangeList && MailChangeList.Count != 0) {
          field.Name = "MailChangeList";
          field.Type = TType.List;
          field.ID = 11;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MailChangeList.Count));
            foreach (MailChangeBase _iter46 in MailChangeList)
            {
              _iter46.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Ends the field sequence. Read's loop depends on this marker to know the struct is over.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }
    /// <summary>
    /// Presence flags, one per field. Because Isset is a struct, every flag starts false along with
    /// the instance.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool MoneyChangeList;
      public bool LevelChangeList;
      public bool MainQuestChangeList;
      public bool FurnitureChangeList;
      public bool ArtifactChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
      public bool TicketChangeList;
      public bool ClothBagChangeList;
      public bool MailChangeList;
    }
  }
}
