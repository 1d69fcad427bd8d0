/*
 * Holds the reply to an upgrade request: a Result code in field 1 and four optional lists of
 * change records in fields 2 to 5, each element a nested struct that reads and writes itself. Read
 * walks the incoming fields until the Stop marker and dispatches on field ID. It assigns through
 * the property setters, so the matching __isset flag is raised, and it skips fields with an
 * unknown ID or an unexpected wire type. Write emits fields in ID order, but only those whose flag
 * is set and, for lists, only when the list is non-null and holds at least one element.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
public class AquariumUpgradeAck : AckBase, TBase
{
  private AquariumResult _Result;
  private List<AquariumChangeBase> _AquariumChangeList;
  private List<AvatarMoneyChangeBase> _MoneyChangeList;
  private List<BarnChangeBase> _BarnChangeList;
  private List<MoneyAccumulationEventChangeBase> _MoneyAccumulationEventChangeList;

  public AquariumResult Result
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

  public List<AquariumChangeBase> AquariumChangeList
  {
    get
    {
      return _AquariumChangeList;
    }
    set
    {
      __isset.AquariumChangeList = true;
      this._AquariumChangeList = value;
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

  public List<MoneyAccumulationEventChangeBase> MoneyAccumulationEventChangeList
  {
    get
    {
      return _MoneyAccumulationEventChangeList;
    }
    set
    {
      __isset.MoneyAccumulationEventChangeList = true;
      this._MoneyAccumulationEventChangeList = value;
    }
  }


  /// <summary>
  /// Presence flags mirrored from the setters. No member clears them, so once a field is assigned
  /// it stays marked for the life of the object.
  /// </summary>
  private Isset __isset;
  private struct Isset {
    public bool Result;
    public bool AquariumChangeList;
    public bool MoneyChangeList;
    public bool BarnChangeList;
    public bool MoneyAccumulationEventChangeList;
  }

  public void Read (TProtocol ip)
  {
    // The increment here and the decrement in the finally block keep the protocol's nesting
    // counter balanced even when a nested element read throws. Each nested Read does the same, so
    // the counter tracks struct depth.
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
        // Fields may arrive in any order. Each case checks the wire type first; on a mismatch it
        // skips the value without touching the property, which leaves its flag unset.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              // The cast accepts any 32-bit number, including ones that match no AquariumResult
              // member.
              Result = (AquariumResult)ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.List) {
              {
                // A fresh list replaces any previous one, so reading into a reused object drops
                // earlier elements instead of appending to them.
                AquariumChangeList = new List<AquariumChangeBase>();
                TList _list75 = ip.ReadListBegin();
                // The element count comes from the list header: with a count of 3, three
                // AquariumChangeBase structs are decoded in sequence before ReadListEnd.
                for( int _i76 = 0; _i76 < _list75.Count; ++_i76)
                {
                  AquariumChangeBase _elem77 = new AquariumChangeBase();
                  _elem77 = new AquariumChangeBase();
                  _elem77.Read(ip);
                  AquariumChangeList.Add(_elem77);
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
                TList _list78 = ip.ReadListBegin();
                for( int _i79 = 0; _i79 < _list78.Count; ++_i79)
                {
                  AvatarMoneyChangeBase _elem80 = new AvatarMoneyChangeBase();
                  _elem80 = new AvatarMoneyChangeBase();
                  _elem80.Read(ip);
                  MoneyChangeList.Add(_elem80);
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
                TList _list81 = ip.ReadListBegin();
                for( int _i82 = 0; _i82 < _list81.Count; ++_i82)
                {
                  BarnChangeBase _elem83 = new BarnChangeBase();
                  _elem83 = new BarnChangeBase();
                  _elem83.Read(ip);
                  BarnChangeList.Add(_elem83);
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
                MoneyAccumulationEventChangeList = new List<MoneyAccumulationEventChangeBase>();
                TList _list84 = ip.ReadListBegin();
                for( int _i85 = 0; _i85 < _list84.Count; ++_i85)
                {
                  MoneyAccumulationEventChangeBase _elem86 = new MoneyAccumulationEventChangeBase();
                  _elem86 = new MoneyAccumulationEventChangeBase();
                  _elem86.Read(ip);
                  MoneyAccumulationEventChangeList.Add(_elem86);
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
      // Read does not reset properties first, so any field absent from the stream keeps the value
      // the object held before the call.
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
      TStruct struc = new TStruct("AquariumUpgradeAck");
      op.WriteStructBegin(struc);
      TField field = new TField();
      // Result goes out whenever its flag is set, including when it holds the enum's zero value.
      if (__isset.Result) {
        field.Name = "Result";
        field.Type = TType.I32;
        field.ID = 1;
        op.WriteFieldBegin(field);
        op.WriteI32((int)Result);
        op.WriteFieldEnd();
      }
      // An empty list is treated like an unset one. Assigning a list with zero items sets the
      // flag, yet nothing is written, so a receiver decoding this sees the property still null
      // rather than an empty list.
      if (__isset.AquariumChangeList && AquariumChangeList != null && AquariumChangeList.Count > 0) {
        field.Name = "AquariumChangeList";
        field.Type = TType.List;
        field.ID = 2;
        op.WriteFieldBegin(field);
        {
          // The list header declares the element type as Struct and gives the count up front, so
          // the count must match the number of elements the loop then writes.
          op.WriteListBegin(new TList(TType.Struct, AquariumChangeList.Count));
          foreach (AquariumChangeBase _iter87 in AquariumChangeList)
          {
            _iter87.Write(op);
          }
          op.WriteListEnd();
        }
        op.WriteFieldEnd();
      }
      if (__isset.MoneyChangeList && MoneyChangeList != null && MoneyChangeList.Count > 0) {
        field.Name = "MoneyChangeList";
        field.Type = TType.List;
        field.ID = 3;
        op.WriteFieldBegin(field);
        {
          op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
          foreach (AvatarMoneyChangeBase _iter88 in MoneyChangeList)
          {
            _iter88.Write(op);
          }
          op.WriteListEnd();
        }
        op.WriteFieldEnd();
      }
      if (__isset.BarnChangeList && BarnChangeList != null && BarnChangeList.Count > 0) {
        field.Name = "BarnChangeList";
        field.Type = TType.List;
        field.ID = 4;
        op.WriteFieldBegin(field);
        {
          op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
          foreach (BarnChangeBase _iter89 in BarnChangeList)
          {
            _iter89.Write(op);
          }
          op.WriteListEnd();
        }
        op.WriteFieldEnd();
      }
      if (__isset.MoneyAccumulationEventChangeList && MoneyAccumulationEventChangeList != null && MoneyAccumulationEventChangeList.Count > 0) {
        field.Name = "MoneyAccumulationEventChangeList";
        field.Type = TType.List;
        field.ID = 5;
        op.WriteFieldBegin(field);
        {
          op.WriteListBegin(new TList(TType.Struct, MoneyAccumulationEventChangeList.Count));
          foreach (MoneyAccumulationEventChangeBase _iter90 in MoneyAccumulationEventChangeList)
          {
            _iter90.Write(op);
          }
          op.WriteListEnd();
        }
        op.WriteFieldEnd();
      }
      // The Stop marker ends the field sequence; the reader's loop relies on it to know when to
      // stop.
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
