/*
 * Encodes a Thrift struct with five optional fields: the CoolEndAt time, a list of MaterialItem
 * structs, a slot number, a bool and a BoardOrderItemState. Property setters record which fields
 * were assigned in the private Isset flags. Write emits only those fields, in ID order. Read sets
 * properties through the setters, so the same fields are flagged after decoding. The time is
 * carried as DateTime ticks and the state as its 32-bit enum value.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BoardOrderItem : TBase
  {
    private DateTime _CoolEndAt;
    private List<MaterialItem> _MaterialList;
    private int _SlotNo;
    private bool _SpecialOrder;
    private BoardOrderItemState _State;

    public DateTime CoolEndAt
    {
      get
      {
        return _CoolEndAt;
      }
      set
      {
        __isset.CoolEndAt = true;
        this._CoolEndAt = value;
      }
    }

    public List<MaterialItem> MaterialList
    {
      get
      {
        return _MaterialList;
      }
      set
      {
        __isset.MaterialList = true;
        this._MaterialList = value;
      }
    }

    public int SlotNo
    {
      get
      {
        return _SlotNo;
      }
      set
      {
        __isset.SlotNo = true;
        this._SlotNo = value;
      }
    }

    public bool SpecialOrder
    {
      get
      {
        return _SpecialOrder;
      }
      set
      {
        __isset.SpecialOrder = true;
        this._SpecialOrder = value;
      }
    }

    public BoardOrderItemState State
    {
      get
      {
        return _State;
      }
      set
      {
        __isset.State = true;
        this._State = value;
      }
    }

    /// <summary>
    /// Flags are raised only by the setters and never lowered; for the value-type fields they alone
    /// decide whether Write emits a field, so a default of 0 or false is still sent once assigned.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool CoolEndAt;
      public bool MaterialList;
      public bool SlotNo;
      public bool SpecialOrder;
      public bool State;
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
          // Unknown IDs are skipped by wire type, so data from a struct with extra fields still
          // decodes.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I64)
              {
                // Ticks are in 100-nanosecond units: 36000000000 is one hour past
                // DateTime.MinValue, and values outside 0 to DateTime.MaxValue.Ticks throw.
                CoolEndAt = new DateTime(ip.ReadI64());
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
                  // A new list replaces the old one, so a repeated field 2 keeps only its last
                  // occurrence.
                  MaterialList = new List<MaterialItem>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // Each element reads its own nested struct from the same protocol, sharing
                    // this struct's recursion depth count.
                    MaterialItem _elem1 = new MaterialItem();
                    _elem1.Read(ip);
                    MaterialList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                SlotNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Bool)
              {
                SpecialOrder = ip.ReadBool();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                // The cast accepts any 32-bit value, including ones matching no named member of
                // the enum.
                State = (BoardOrderItemState)ip.ReadI32();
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
        TStruct struc = new TStruct("BoardOrderItem");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.CoolEndAt)
        {
          field.Name = "CoolEndAt";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(CoolEndAt.Ticks);
          op.WriteFieldEnd();
        }
        // The null check is needed because the flag stays set after assigning null, and Count
        // would throw.
        if (MaterialList != null && __isset.MaterialList)
        {
          field.Name = "MaterialList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header states the element type and count before the elements; an empty list
            // writes 0 and nothing else.
            op.WriteListBegin(new TList(TType.Struct, MaterialList.Count));
            foreach (MaterialItem _iter2 in MaterialList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.SlotNo)
        {
          field.Name = "SlotNo";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(SlotNo);
          op.WriteFieldEnd();
        }
        if (__isset.SpecialOrder)
        {
          field.Name = "SpecialOrder";
          field.Type = TType.Bool;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteBool(SpecialOrder);
          op.WriteFieldEnd();
        }
        if (__isset.State)
        {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          // The enum's underlying number is written, the inverse of the cast in Read.
          op.WriteI32((int)State);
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
