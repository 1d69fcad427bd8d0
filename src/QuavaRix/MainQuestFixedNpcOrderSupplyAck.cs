/*
 * Carries the reply to supplying a fixed NPC order within a main quest as a Thrift struct: a
 * result code plus three change lists, for quest, barn and silo records. Read walks the fields
 * until the stop marker and routes IDs 1 to 4 through the setters, which set the Isset flags. It
 * skips unknown IDs and mismatched wire types. Write consults those flags and emits the result
 * when assigned and each list when assigned, non-null and non-empty. List elements serialize
 * themselves as nested structs on the same protocol.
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
  public class MainQuestFixedNpcOrderSupplyAck : AckBase, TBase
  {
    private MainQuestResult _Result;
    private List<MainQuestChangeBase> _MainQuestChangeList;
    /// <summary>
    /// In this struct barn changes use ID 3 and silo changes ID 4, which differs from their IDs in
    /// MainQuestCloseAck.
    /// </summary>
    private List<BarnChangeBase> _BarnChangeList;
    private List<SiloChangeBase> _SiloChangeList;

    public MainQuestResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // No setter clears a flag, so once set a field stays marked for the life of the instance.
        __isset.Result = true;
        this._Result = value;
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

    public void Read(TProtocol ip)
    {
      // Balanced by the decrement in finally, so a read that throws partway still leaves the
      // protocol's count as it was.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          // IDs here must match the ones Write uses below, since name strings play no part in the
          // dispatch.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                // The cast does not check that the integer is a named MainQuestResult value.
                Result = (MainQuestResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A repeated field 2 throws away the earlier list, because a new list is
                  // assigned each time.
                  MainQuestChangeList = new List<MainQuestChangeBase>();
                  TList _list114 = ip.ReadListBegin();
                  for( int _i115 = 0; _i115 < _list114.Count; ++_i115)
                  {
                    MainQuestChangeBase _elem116;
                    _elem116 = new MainQuestChangeBase();
                    _elem116.Read(ip);
                    MainQuestChangeList.Add(_elem116);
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
                  // The barn list is read as struct elements, each consuming its own nested
                  // struct. The loop count comes from the list header.
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list117 = ip.ReadListBegin();
                  for( int _i118 = 0; _i118 < _list117.Count; ++_i118)
                  {
                    BarnChangeBase _elem119;
                    _elem119 = new BarnChangeBase();
                    _elem119.Read(ip);
                    BarnChangeList.Add(_elem119);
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
                  // Same pattern for silo changes. A list that is present but empty still sets the
                  // flag, because the setter runs before the loop.
                  SiloChangeList = new List<SiloChangeBase>();
                  TList _list120 = ip.ReadListBegin();
                  for( int _i121 = 0; _i121 < _list120.Count; ++_i121)
                  {
                    SiloChangeBase _elem122;
                    _elem122 = new SiloChangeBase();
                    _elem122.Read(ip);
                    SiloChangeList.Add(_elem122);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs, including the higher IDs used by larger acks, are skipped in full.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Called after every field, whether read or skipped, to keep the framing aligned.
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
        // The struct name is passed to the protocol, but Read never checks it.
        TStruct struc = new TStruct("MainQuestFixedNpcOrderSupplyAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An unassigned Result is omitted, and the reader's value then stays at the enum's zero
        // default.
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Lists need all three conditions. An assigned empty list is dropped, so after a round
        // trip it comes back as null with its flag false.
        if (MainQuestChangeList != null && __isset.MainQuestChangeList && MainQuestChangeList.Count != 0) {
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
            foreach (MainQuestChangeBase _iter123 in MainQuestChangeList)
            {
              _iter123.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Written after field 2 and before field 4, keeping the output in ascending ID order.
        if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter124 in BarnChangeList)
            {
              _iter124.Write(op);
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
            // The header count must equal the number of elements the loop writes, which holds as
            // long as the list is not changed during Write.
            op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter125 in SiloChangeList)
            {
              _iter125.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker ends the struct, and Read's loop exits on it.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }
    /// <summary>
    /// Presence flags, all false until the matching setter runs.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool MainQuestChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
    }
  }
}
