/*
 * Defines three Thrift message structures: a mission record that holds a list of box records, the
 * box record itself, and an acknowledgement that carries a result code and four lists of change
 * records. Each class keeps private backing fields and a private Isset struct whose flags the
 * property setters raise, and Write checks those flags to decide which fields go on the wire. Read
 * walks the incoming fields by numeric ID until the stop marker and assigns them through the same
 * setters, so every field it decodes is also marked set. List fields are decoded by creating each
 * element and letting it read itself from the same protocol, so the mission's Read calls the box's
 * Read once per element.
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
  /// Mission record whose wire field IDs 1 to 5 are fixed by the switch in Read and by the blocks
  /// in Write; both ends must agree on them, so renumbering a field breaks compatibility with
  /// existing peers.
  /// </summary>
  public class DwellerMission : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private int _MissionNo;
    private int _DwellerRef;
    private int _MissionRef;
    private MissionState _State;
    /// <summary>
    /// Stays null until it is assigned or until a message carrying field 5 is read.
    /// </summary>
    private List<DwellerMissionBox> _MissionBoxList;
    /// <summary>
    /// Every flag starts false because the struct holds its default value, so a new instance
    /// reports nothing as set.
    /// </summary>
    private Isset __isset;

    /// <summary>
    /// Leaves every field at its default and every flag false; writing such an instance emits only
    /// an empty struct and its stop marker.
    /// </summary>
    public DwellerMission() {
    }

    public int MissionNo {
      get {
        return _MissionNo;
      }
      set {
        // The flag is raised even when the value assigned is 0, so an explicit zero is written,
        // while a field never assigned is left out.
        __isset.MissionNo = true;
        this._MissionNo = value;
      }
    }

    public int DwellerRef {
      get {
        return _DwellerRef;
      }
      set {
        __isset.DwellerRef = true;
        this._DwellerRef = value;
      }
    }

    public int MissionRef {
      get {
        return _MissionRef;
      }
      set {
        __isset.MissionRef = true;
        this._MissionRef = value;
      }
    }

    public MissionState State {
      get {
        return _State;
      }
      set {
        __isset.State = true;
        this._State = value;
      }
    }

    public List<DwellerMissionBox> MissionBoxList {
      get {
        return _MissionBoxList;
      }
      set {
        // Assigning null still raises the flag, which is why Write checks for null on its own
        // before touching the list.
        __isset.MissionBoxList = true;
        this._MissionBoxList = value;
      }
    }


    /// <summary>
    /// Reads fields in whatever order they arrive, dispatching on ID and checking the wire type
    /// before decoding. A known ID with an unexpected type, or an unknown ID, is skipped rather
    /// than rejected, so messages from peers that send extra fields still load. Fields missing from
    /// the stream keep their earlier values and flags.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol ip)
    {
      // Paired with the decrement in the finally block, so the protocol's nesting counter is
      // restored even when decoding throws partway through.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // The stop marker ends this struct; without the check the loop would go on consuming the
          // bytes of whatever follows.
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                MissionNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                DwellerRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                MissionRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                // The integer is cast straight to the enum with no range check, so a value that
                // has no named member, such as 99, is kept as it is.
                State = (MissionState)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.List) {
                {
                  // A new list replaces any earlier one, so reading a second message into the same
                  // instance does not add to the old boxes.
                  MissionBoxList = new List<DwellerMissionBox>();
                  TList _list0 = ip.ReadListBegin();
                  // The element count comes from the list header; a count of 0 gives an empty list
                  // with its flag set.
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    DwellerMissionBox _elem2;
                    _elem2 = new DwellerMissionBox();
                    // Each box consumes its own fields and stop marker, which leaves the stream at
                    // the start of the next element.
                    _elem2.Read(ip);
                    MissionBoxList.Add(_elem2);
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
          // Called for every field, skipped ones included, so begin and end calls on the protocol
          // stay balanced.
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
    /// Writes only the fields whose flags are set, in ID order, then writes the stop marker that
    /// Read needs to end its loop.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("DwellerMission");
        op.WriteStructBegin(struc);
        // One TField serves every field; each block overwrites name, type and ID before writing
        // the header, so a new block must set all three.
        TField field = new TField();
        if (__isset.MissionNo) {
          field.Name = "MissionNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(MissionNo);
          op.WriteFieldEnd();
        }
        if (__isset.DwellerRef) {
          field.Name = "DwellerRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(DwellerRef);
          op.WriteFieldEnd();
        }
        if (__isset.MissionRef) {
          field.Name = "MissionRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(MissionRef);
          op.WriteFieldEnd();
        }
        if (__isset.State) {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          // The enum is sent as its underlying integer, matching the cast in Read.
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        // The list is left out when it is null, unset or empty. For example, an assigned list
        // holding 0 boxes is not written, so the reader never sees field 5 and its MissionBoxList
        // stays null rather than becoming an empty list.
        if (MissionBoxList != null && __isset.MissionBoxList && MissionBoxList.Count != 0) {
          field.Name = "MissionBoxList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            // The header declares Struct elements and the count, and Read uses that count to know
            // how many boxes to decode.
            op.WriteListBegin(new TList(TType.Struct, MissionBoxList.Count));
            foreach (DwellerMissionBox _iter3 in MissionBoxList)
            {
              _iter3.Write(op);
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

    /// <summary>
    /// One flag per property, raised by its setter; no code in this class clears a flag.
    /// </summary>
    private struct Isset {
      public bool MissionNo;
      public bool DwellerRef;
      public bool MissionRef;
      public bool State;
      public bool MissionBoxList;
    }
  }

  /// <summary>
  /// Box entry carried in a mission's list; fields 2 and 4 travel as 16-bit integers and the others
  /// as 32-bit.
  /// </summary>
  public class DwellerMissionBox : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private int _MissionNo;
    private short _BoxNo;
    private int _ItemRef;
    private short _RemainCount;
    private MissionBoxState _BoxState;
    private Isset __isset;

    public DwellerMissionBox() {
    }

    public int MissionNo {
      get {
        return _MissionNo;
      }
      set {
        __isset.MissionNo = true;
        this._MissionNo = value;
      }
    }

    public short BoxNo {
      get {
        return _BoxNo;
      }
      set {
        __isset.BoxNo = true;
        this._BoxNo = value;
      }
    }

    public int ItemRef {
      get {
        return _ItemRef;
      }
      set {
        __isset.ItemRef = true;
        this._ItemRef = value;
      }
    }

    public short RemainCount {
      get {
        return _RemainCount;
      }
      set {
        __isset.RemainCount = true;
        this._RemainCount = value;
      }
    }

    public MissionBoxState BoxState {
      get {
        return _BoxState;
      }
      set {
        __isset.BoxState = true;
        this._BoxState = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol ip)
    {
      // Same depth bookkeeping as the mission's Read; here it runs nested inside that call for
      // every box in the list.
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
                MissionNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // Accepted only when tagged I16; a peer that sends this field as I32 has it skipped,
              // and BoxNo keeps its earlier value.
              if (field.Type == TType.I16) {
                BoxNo = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                ItemRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I16) {
                RemainCount = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32) {
                // Unchecked enum cast, as in the mission's State, so unnamed integer values pass
                // through.
                BoxState = (MissionBoxState)ip.ReadI32();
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

    /// <summary>
    /// Same pattern as the mission's Write, but with no list fields every set field is written,
    /// zero values included.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("DwellerMissionBox");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.MissionNo) {
          field.Name = "MissionNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(MissionNo);
          op.WriteFieldEnd();
        }
        if (__isset.BoxNo) {
          field.Name = "BoxNo";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(BoxNo);
          op.WriteFieldEnd();
        }
        if (__isset.ItemRef) {
          field.Name = "ItemRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(ItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.RemainCount) {
          field.Name = "RemainCount";
          field.Type = TType.I16;
          field.ID = 4;
          op.WriteFieldBegin(field);
          // Written with WriteI16 to match the I16 tag set just above; the tag and the write call
          // have to change together.
          op.WriteI16(RemainCount);
          op.WriteFieldEnd();
        }
        if (__isset.BoxState) {
          field.Name = "BoxState";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32((int)BoxState);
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
      public bool MissionNo;
      public bool BoxNo;
      public bool ItemRef;
      public bool RemainCount;
      public bool BoxState;
    }
  }

  /// <summary>
  /// Acknowledgement carrying a result code and four change lists; Read and Write in this class
  /// handle only the five fields declared here.
  /// </summary>
  public class DwellerMissionBoxSupplyAck : AckBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private DwellerMissionResult _Result;
    private List<DwellerMissionChangeBase> _DwellerMissionChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    private List<AvatarLevelChangeBase> _LevelChangeList;
    /// <summary>
    /// Default flags mean a new acknowledgement writes nothing until Result or a list is assigned.
    /// </summary>
    private Isset __isset;

    public DwellerMissionBoxSupplyAck() {
    }

    public DwellerMissionResult Result {
      get {
        return _Result;
      }
      set {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<DwellerMissionChangeBase> DwellerMissionChangeList {
      get {
        return _DwellerMissionChangeList;
      }
      set {
        __isset.DwellerMissionChangeList = true;
        this._DwellerMissionChangeList = value;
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

    public List<AvatarLevelChangeBase> LevelChangeList {
      get {
        return _LevelChangeList;
      }
      set {
        __isset.LevelChangeList = true;
        this._LevelChangeList = value;
      }
    }


    /// <summary>
    /// Decodes the result code and up to four lists in any order, each list built the same way as
    /// MissionBoxList, by reading one element at a time.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol ip)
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
                // Unchecked cast, so an unknown result integer is kept rather than refused.
                Result = (DwellerMissionResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // Created anew for each occurrence of field 2, so a repeated field within one
                  // message keeps only the last list read.
                  DwellerMissionChangeList = new List<DwellerMissionChangeBase>();
                  TList _list4 = ip.ReadListBegin();
                  for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                  {
                    DwellerMissionChangeBase _elem6;
                    _elem6 = new DwellerMissionChangeBase();
                    _elem6.Read(ip);
                    DwellerMissionChangeList.Add(_elem6);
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
                  // The count in the list header decides how many change records are read; each
                  // one consumes its own fields from the shared stream.
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list7 = ip.ReadListBegin();
                  for( int _i8 = 0; _i8 < _list7.Count; ++_i8)
                  {
                    BarnChangeBase _elem9;
                    _elem9 = new BarnChangeBase();
                    _elem9.Read(ip);
                    BarnChangeList.Add(_elem9);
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
                  TList _list10 = ip.ReadListBegin();
                  for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
                  {
                    SiloChangeBase _elem12;
                    _elem12 = new SiloChangeBase();
                    _elem12.Read(ip);
                    SiloChangeList.Add(_elem12);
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
                  LevelChangeList = new List<AvatarLevelChangeBase>();
                  TList _list13 = ip.ReadListBegin();
                  for( int _i14 = 0; _i14 < _list13.Count; ++_i14)
                  {
                    AvatarLevelChangeBase _elem15;
                    _elem15 = new AvatarLevelChangeBase();
                    _elem15.Read(ip);
                    LevelChangeList.Add(_elem15);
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

    /// <summary>
    /// Writes Result when set and then each list that passes its own null, flag and empty check,
    /// always in ID order 1 to 5.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("DwellerMissionBoxSupplyAck");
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
        // For example, a reply with Result set and all four lists empty is written as field 1
        // followed by the stop marker, and the reader's lists stay null.
        if (DwellerMissionChangeList != null && __isset.DwellerMissionChangeList && DwellerMissionChangeList.Count != 0) {
          field.Name = "DwellerMissionChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The count written here must equal the number of elements that follow, because the
            // reader loops exactly that many times.
            op.WriteListBegin(new TList(TType.Struct, DwellerMissionChangeList.Count));
            foreach (DwellerMissionChangeBase _iter16 in DwellerMissionChangeList)
            {
              _iter16.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter17 in BarnChangeList)
            {
              _iter17.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter18 in SiloChangeList)
            {
              _iter18.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (LevelChangeList != null && __isset.LevelChangeList && LevelChangeList.Count != 0) {
          field.Name = "LevelChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, LevelChangeList.Count));
            foreach (AvatarLevelChangeBase _iter19 in LevelChangeList)
            {
              _iter19.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Ends the struct so the reader's loop stops before it reaches anything after this
        // message.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Flags are raised only by the setters above, including when Read assigns a decoded field.
    /// </summary>
    private struct Isset {
      public bool Result;
      public bool DwellerMissionChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
      public bool LevelChangeList;
    }
  }

}
