/*
 * Holds a list of slot entries and an integer reference. The list is written as a Thrift List of
 * structs under ID 1 and the reference as I32 under ID 2. Read builds a fresh list by constructing
 * one AvatarSpecialItemEventSlot per declared element and letting each read itself. Write mirrors
 * this by writing the list header with the count, then each slot's own struct.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarSpecialItemEvent : TBase
  {
    private List<AvatarSpecialItemEventSlot> _SlotList;
    private int _SpecialItemEventRef;

    public List<AvatarSpecialItemEventSlot> SlotList
    {
      get
      {
        return _SlotList;
      }
      set
      {
        __isset.SlotList = true;
        this._SlotList = value;
      }
    }

    public int SpecialItemEventRef
    {
      get
      {
        return _SpecialItemEventRef;
      }
      set
      {
        __isset.SpecialItemEventRef = true;
        this._SpecialItemEventRef = value;
      }
    }

    /// <summary>
    /// Setting SlotList to null still leaves its flag true, but Write checks for null and omits the
    /// field.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool SlotList;
      public bool SpecialItemEventRef;
    }

    public void Read(TProtocol ip)
    {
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
              if (field.Type == TType.List)
              {
                {
                  // A new list replaces any earlier one, so a repeated field 1 keeps only the last
                  // list.
                  SlotList = new List<AvatarSpecialItemEventSlot>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop runs exactly the count from the list header. A count of 0 yields an
                  // empty, non-null list that is still flagged present.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    AvatarSpecialItemEventSlot _elem1 = new AvatarSpecialItemEventSlot();
                    _elem1.Read(ip);
                    SlotList.Add(_elem1);
                  }
                  // Closing the list before ReadFieldEnd keeps the protocol's begin and end calls
                  // paired.
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                SpecialItemEventRef = ip.ReadI32();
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
        TStruct struc = new TStruct("AvatarSpecialItemEvent");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (SlotList != null && __isset.SlotList)
        {
          field.Name = "SlotList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The header's element count comes from SlotList.Count, so an empty list is written as
            // a zero-length list rather than omitted.
            op.WriteListBegin(new TList(TType.Struct, SlotList.Count));
            foreach (AvatarSpecialItemEventSlot _iter2 in SlotList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.SpecialItemEventRef)
        {
          field.Name = "SpecialItemEventRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(SpecialItemEventRef);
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
  }
}
