/*
 * Reads and writes, over a Thrift protocol, an acknowledgement that pairs a result code (ID 1)
 * with five lists of change records (IDs 2 to 6). For each list field, Read takes the element
 * count from the list header, constructs that many elements and lets each one read itself from the
 * same protocol, so the nested Read calls consume the stream in order. Write emits a count header
 * taken from List.Count and then calls each element's own Write, so reader and writer agree on
 * count and order. Read and Write handle only the fields declared in this class and touch nothing
 * inherited from AckBase.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TimeOrderCloseAck : AckBase, TBase
  {
    private TimeOrderResult _Result;
    /// <summary>
    /// List properties may be null. A null list is never written even when its flag is set, and
    /// Read builds a new list only when the field arrives.
    /// </summary>
    private List<ClothBagChangeBase> _ClothBagChangeList;
    private List<FurnitureChangeBase> _FurnitureChangeList;
    private List<FameChangeBase> _FameChangeList;
    private List<MailChangeBase> _MailChangeList;
    private List<TimeOrderChangeBase> _TimeOrderChangeList;

    public TimeOrderResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // Assigning Result marks it for writing even when the value equals the enum's default, and
        // no code here ever clears the flag.
        __isset.Result = true;
        this._Result = value;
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
        // The setter stores the caller's list reference itself, so later changes the caller makes
        // to that list appear in the next Write.
        this._ClothBagChangeList = value;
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

    public List<FameChangeBase> FameChangeList
    {
      get
      {
        return _FameChangeList;
      }
      set
      {
        __isset.FameChangeList = true;
        this._FameChangeList = value;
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

    public List<TimeOrderChangeBase> TimeOrderChangeList
    {
      get
      {
        return _TimeOrderChangeList;
      }
      set
      {
        __isset.TimeOrderChangeList = true;
        this._TimeOrderChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool ClothBagChangeList;
      public bool FurnitureChangeList;
      public bool FameChangeList;
      public bool MailChangeList;
      public bool TimeOrderChangeList;
    }

    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally, this returns the depth counter to its starting value
      // whether Read finishes or throws partway through a nested element.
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
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // The raw int32 becomes a TimeOrderResult without any check that it is a named
                // member.
                Result = (TimeOrderResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List)
              {
                {
                  // A new list replaces any earlier one, so a repeated field 2 keeps only the last
                  // occurrence's elements instead of appending to the earlier ones.
                  ClothBagChangeList = new List<ClothBagChangeBase>();
                  // The header's Count drives the loop. A count of 0 yields an empty, non-null
                  // list, which Write will later emit as an empty list.
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    ClothBagChangeBase _elem1 = new ClothBagChangeBase();
                    // Each element reads itself and consumes exactly its own bytes, so the next
                    // iteration starts at the following element. Elements are added in stream
                    // order.
                    _elem1.Read(ip);
                    ClothBagChangeList.Add(_elem1);
                  }
                  // ReadListEnd must follow the loop so that the protocol's framing stays in step
                  // before ReadFieldEnd.
                  ip.ReadListEnd();
                }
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
                  FurnitureChangeList = new List<FurnitureChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    FurnitureChangeBase _elem2 = new FurnitureChangeBase();
                    _elem2.Read(ip);
                    FurnitureChangeList.Add(_elem2);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.List)
              {
                {
                  FameChangeList = new List<FameChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    FameChangeBase _elem3 = new FameChangeBase();
                    _elem3.Read(ip);
                    FameChangeList.Add(_elem3);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.List)
              {
                {
                  MailChangeList = new List<MailChangeBase>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    MailChangeBase _elem4 = new MailChangeBase();
                    _elem4.Read(ip);
                    MailChangeList.Add(_elem4);
                  }
                  ip.ReadListEnd();
                }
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
                  // Each element here is a TimeOrderChangeBase container, which in turn reads its
                  // own nested add, box-state and state structs.
                  TimeOrderChangeList = new List<TimeOrderChangeBase>();
                  TList _list5 = ip.ReadListBegin();
                  for (int _i5 = 0; _i5 < _list5.Count; ++_i5)
                  {
                    TimeOrderChangeBase _elem5 = new TimeOrderChangeBase();
                    _elem5.Read(ip);
                    TimeOrderChangeList.Add(_elem5);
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
        TStruct struc = new TStruct("TimeOrderCloseAck");
        op.WriteStructBegin(struc);
        // Fields go out in ascending ID order, one block per field, and the shared TField is
        // overwritten in each block.
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Both checks are needed. The flag shows the property was assigned, and the null test
        // stops a list that was assigned null from being dereferenced.
        if (ClothBagChangeList != null && __isset.ClothBagChangeList)
        {
          field.Name = "ClothBagChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares the element type as Struct and takes the count from List.Count.
            // For example, three cloth bag changes produce a header of (Struct, 3) followed by
            // three struct bodies.
            op.WriteListBegin(new TList(TType.Struct, ClothBagChangeList.Count));
            foreach (ClothBagChangeBase _iter6 in ClothBagChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FurnitureChangeList != null && __isset.FurnitureChangeList)
        {
          field.Name = "FurnitureChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FurnitureChangeList.Count));
            foreach (FurnitureChangeBase _iter7 in FurnitureChangeList)
            {
              _iter7.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FameChangeList != null && __isset.FameChangeList)
        {
          field.Name = "FameChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FameChangeList.Count));
            foreach (FameChangeBase _iter8 in FameChangeList)
            {
              _iter8.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MailChangeList != null && __isset.MailChangeList)
        {
          field.Name = "MailChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MailChangeList.Count));
            foreach (MailChangeBase _iter9 in MailChangeList)
            {
              _iter9.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (TimeOrderChangeList != null && __isset.TimeOrderChangeList)
        {
          field.Name = "TimeOrderChangeList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TimeOrderChangeList.Count));
            foreach (TimeOrderChangeBase _iter10 in TimeOrderChangeList)
            {
              _iter10.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker is what ends the reader's loop. Fields that were never set simply do not
        // appear before it.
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
