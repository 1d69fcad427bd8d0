/*
 * Holds one step of an accumulation event and moves it to and from Thrift: a 16-bit step number, a
 * goal value, three integer amounts and six lists of RewardItem. Each setter marks a private flag.
 * Write emits a scalar field when its flag is set, and a list only when its flag is set and the
 * list is not null. Read walks the incoming fields until the stop marker. It builds each list from
 * scratch, decoding every element with RewardItem.Read, and stores the result through the setter.
 * List order is kept the same in both directions, so a round trip returns the elements in their
 * original order.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class MoneyAccumulationEventStep : TBase
  {
    /// <summary>
    /// StepNo is a short, so it travels as I16. If a peer sends field 1 as I32, the field is
    /// skipped rather than narrowed.
    /// </summary>
    private short _StepNo;
    private int _GoalValue;
    /// <summary>
    /// The list fields start as null and stay null until they are assigned or read. Write treats
    /// null the same as absent.
    /// </summary>
    private List<RewardItem> _Artifact;
    private int _Coin;
    private int _Crystal;
    private List<RewardItem> _Equipment;
    private List<RewardItem> _Furniture;
    private int _Heart;
    private List<RewardItem> _Specialty;
    private List<RewardItem> _Stuff;
    private List<RewardItem> _Ticket;

    public short StepNo
    {
      get
      {
        return _StepNo;
      }
      set
      {
        __isset.StepNo = true;
        this._StepNo = value;
      }
    }

    public int GoalValue
    {
      get
      {
        return _GoalValue;
      }
      set
      {
        __isset.GoalValue = true;
        this._GoalValue = value;
      }
    }

    public List<RewardItem> Artifact
    {
      get
      {
        return _Artifact;
      }
      set
      {
        // Assigning null still raises the flag, but the null check in Write then leaves the field
        // out. As a result, null and never-assigned produce the same output.
        __isset.Artifact = true;
        this._Artifact = value;
      }
    }

    public int Coin
    {
      get
      {
        return _Coin;
      }
      set
      {
        __isset.Coin = true;
        this._Coin = value;
      }
    }

    public int Crystal
    {
      get
      {
        return _Crystal;
      }
      set
      {
        __isset.Crystal = true;
        this._Crystal = value;
      }
    }

    public List<RewardItem> Equipment
    {
      get
      {
        return _Equipment;
      }
      set
      {
        __isset.Equipment = true;
        this._Equipment = value;
      }
    }

    public List<RewardItem> Furniture
    {
      get
      {
        return _Furniture;
      }
      set
      {
        __isset.Furniture = true;
        this._Furniture = value;
      }
    }

    public int Heart
    {
      get
      {
        return _Heart;
      }
      set
      {
        __isset.Heart = true;
        this._Heart = value;
      }
    }

    public List<RewardItem> Specialty
    {
      get
      {
        return _Specialty;
      }
      set
      {
        __isset.Specialty = true;
        this._Specialty = value;
      }
    }

    public List<RewardItem> Stuff
    {
      get
      {
        return _Stuff;
      }
      set
      {
        __isset.Stuff = true;
        this._Stuff = value;
      }
    }

    public List<RewardItem> Ticket
    {
      get
      {
        return _Ticket;
      }
      set
      {
        __isset.Ticket = true;
        this._Ticket = value;
      }
    }

    /// <summary>
    /// The flags are only ever set to true and never cleared. A list that was assigned once stays
    /// eligible for output as long as it is not null.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool StepNo;
      public bool GoalValue;
      public bool Artifact;
      public bool Coin;
      public bool Crystal;
      public bool Equipment;
      public bool Furniture;
      public bool Heart;
      public bool Specialty;
      public bool Stuff;
      public bool Ticket;
    }

    public void Read(TProtocol ip)
    {
      // This pairs with the decrement in the finally block, which keeps the protocol's depth count
      // correct when an element's Read throws.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Fields are taken in whatever order they arrive until Stop. A repeated ID replaces the
        // earlier value.
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Only I16 is accepted for ID 1. Any other type is skipped, leaving StepNo and its
              // flag as they were.
              if (field.Type == TType.I16)
              {
                StepNo = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                GoalValue = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List)
              {
                {
                  // Each read allocates a new list and replaces any list held before, rather than
                  // appending. If ID 3 arrives twice, only the second list survives.
                  Artifact = new List<RewardItem>();
                  // ReadListBegin supplies the element count, and the loop reads exactly that many
                  // elements. A count of 0 gives an empty, non-null list, which Write will later
                  // emit as an empty list rather than omit.
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // A separate RewardItem is created for each element, so the entries never
                    // share one instance.
                    RewardItem _elem1 = new RewardItem();
                    _elem1.Read(ip);
                    Artifact.Add(_elem1);
                  }
                  // The list framing is closed here, before the ReadFieldEnd that closes the
                  // enclosing field.
                  ip.ReadListEnd();
                }
              }
              else
              {
                // If ID 3 arrives with a non-list type, the whole value is skipped, and Artifact
                // keeps whatever it held before.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                Coin = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                Crystal = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.List)
              {
                {
                  // Works the same way as Artifact: a fresh list for field 6, filled in wire
                  // order, replacing any earlier Equipment list.
                  Equipment = new List<RewardItem>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    RewardItem _elem2 = new RewardItem();
                    _elem2.Read(ip);
                    Equipment.Add(_elem2);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.List)
              {
                {
                  Furniture = new List<RewardItem>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    RewardItem _elem3 = new RewardItem();
                    _elem3.Read(ip);
                    Furniture.Add(_elem3);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.I32)
              {
                // Heart follows the same I32 rule as Coin and Crystal. A zero received on the wire
                // still marks the field as set.
                Heart = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.List)
              {
                {
                  Specialty = new List<RewardItem>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    RewardItem _elem4 = new RewardItem();
                    _elem4.Read(ip);
                    Specialty.Add(_elem4);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.List)
              {
                {
                  Stuff = new List<RewardItem>();
                  TList _list5 = ip.ReadListBegin();
                  for (int _i5 = 0; _i5 < _list5.Count; ++_i5)
                  {
                    RewardItem _elem5 = new RewardItem();
                    _elem5.Read(ip);
                    Stuff.Add(_elem5);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.List)
              {
                {
                  // Ticket is the last list, field 11. Like the other lists, a repeated field 11
                  // discards the earlier list.
                  Ticket = new List<RewardItem>();
                  TList _list6 = ip.ReadListBegin();
                  for (int _i6 = 0; _i6 < _list6.Count; ++_i6)
                  {
                    RewardItem _elem6 = new RewardItem();
                    _elem6.Read(ip);
                    Ticket.Add(_elem6);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // An unknown ID is skipped by its declared type, including whole nested lists or
              // structs, so decoding continues at the next field.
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("MoneyAccumulationEventStep");
        op.WriteStructBegin(struc);
        // One descriptor is reused. Each block sets Name, Type and ID before writing its header.
        TField field = new TField();
        // Example: with StepNo = 2, Coin = 100 and nothing else assigned, the output is field 1 as
        // I16, then field 4 as I32, then Stop. Fields always go out in ascending ID order,
        // whatever order they were assigned in.
        if (__isset.StepNo)
        {
          field.Name = "StepNo";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(StepNo);
          op.WriteFieldEnd();
        }
        if (__isset.GoalValue)
        {
          field.Name = "GoalValue";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(GoalValue);
          op.WriteFieldEnd();
        }
        // Checking for null before anything else avoids touching Artifact.Count when the list was
        // assigned as null.
        if (Artifact != null && __isset.Artifact)
        {
          field.Name = "Artifact";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            // The header states the element type as Struct and takes the count from the list as it
            // is at this moment. For example, with 3 entries the header is Struct with count 3,
            // followed by three element writes.
            op.WriteListBegin(new TList(TType.Struct, Artifact.Count));
            // Elements are written in list order, which is the order a reader's loop will append
            // them back in.
            foreach (RewardItem _iter7 in Artifact)
            {
              _iter7.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.Coin)
        {
          field.Name = "Coin";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(Coin);
          op.WriteFieldEnd();
        }
        if (__isset.Crystal)
        {
          field.Name = "Crystal";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(Crystal);
          op.WriteFieldEnd();
        }
        // Equipment, field 6, uses the same rule of flag plus non-null, with the element count
        // taken at write time.
        if (Equipment != null && __isset.Equipment)
        {
          field.Name = "Equipment";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Equipment.Count));
            foreach (RewardItem _iter8 in Equipment)
            {
              _iter8.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Furniture != null && __isset.Furniture)
        {
          field.Name = "Furniture";
          field.Type = TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Furniture.Count));
            foreach (RewardItem _iter9 in Furniture)
            {
              _iter9.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Heart is written between Furniture and Specialty because the fields are emitted strictly
        // by ID, and Heart is 8.
        if (__isset.Heart)
        {
          field.Name = "Heart";
          field.Type = TType.I32;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteI32(Heart);
          op.WriteFieldEnd();
        }
        if (Specialty != null && __isset.Specialty)
        {
          field.Name = "Specialty";
          field.Type = TType.List;
          field.ID = 9;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Specialty.Count));
            foreach (RewardItem _iter10 in Specialty)
            {
              _iter10.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Stuff != null && __isset.Stuff)
        {
          field.Name = "Stuff";
          field.Type = TType.List;
          field.ID = 10;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Stuff.Count));
            foreach (RewardItem _iter11 in Stuff)
            {
              _iter11.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Ticket, field 11, is the last optional field before the stop marker.
        if (Ticket != null && __isset.Ticket)
        {
          field.Name = "Ticket";
          field.Type = TType.List;
          field.ID = 11;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Ticket.Count));
            foreach (RewardItem _iter12 in Ticket)
            {
              _iter12.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // A reader's loop ends only at this marker, so it must follow the last field even when no
        // field was emitted.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // The decrement runs even if an element's Write throws, so the protocol's depth count is
        // not left raised.
        op.DecrementRecursionDepth();
      }
    }
  }
}
