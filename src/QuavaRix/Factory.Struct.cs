/*
 * Holds a Factory record: two integer ids, a GrPos position, Direction and State enums, a
 * DateTime, a 16-bit Capacity and a FactoryProduct list. It moves that record over a Thrift
 * protocol. Every setter flags its field, and Write sends the flagged fields in ID order 1 to 8,
 * also requiring Pos and ProductList to be non-null. Read loops over incoming fields until the
 * stop marker, decodes nested GrPos and FactoryProduct values by calling their own Read, and
 * rebuilds BuildAt from a 64-bit tick count. Fields missing from the input keep their current
 * values and flags.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Factory : TBase
  {
    private int _FactoryNo;
    private int _FactoryRef;
    private GrPos _Pos;
    private QuavaRix.Blueprint.Direction _Direction;
    private FactoryState _State;
    /// <summary>
    /// Kept as a DateTime in memory but carried on the wire as its Ticks count. Kind is not
    /// transmitted, so a value read back always has Kind Unspecified.
    /// </summary>
    private DateTime _BuildAt;
    private short _Capacity;
    private List<FactoryProduct> _ProductList;

    public int FactoryNo
    {
      get
      {
        return _FactoryNo;
      }
      set
      {
        __isset.FactoryNo = true;
        this._FactoryNo = value;
      }
    }

    public int FactoryRef
    {
      get
      {
        return _FactoryRef;
      }
      set
      {
        __isset.FactoryRef = true;
        this._FactoryRef = value;
      }
    }

    public GrPos Pos
    {
      get
      {
        return _Pos;
      }
      set
      {
        __isset.Pos = true;
        this._Pos = value;
      }
    }

    public QuavaRix.Blueprint.Direction Direction
    {
      get
      {
        return _Direction;
      }
      set
      {
        __isset.Direction = true;
        this._Direction = value;
      }
    }

    public FactoryState State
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

    public DateTime BuildAt
    {
      get
      {
        return _BuildAt;
      }
      set
      {
        __isset.BuildAt = true;
        this._BuildAt = value;
      }
    }

    public short Capacity
    {
      get
      {
        return _Capacity;
      }
      set
      {
        __isset.Capacity = true;
        this._Capacity = value;
      }
    }

    public List<FactoryProduct> ProductList
    {
      get
      {
        return _ProductList;
      }
      set
      {
        __isset.ProductList = true;
        this._ProductList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FactoryNo;
      public bool FactoryRef;
      public bool Pos;
      public bool Direction;
      public bool State;
      public bool BuildAt;
      public bool Capacity;
      public bool ProductList;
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
              if (field.Type == TType.I32)
              {
                FactoryNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                FactoryRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                // A new GrPos replaces the old one and is filled by its own Read, so the nested
                // values come only from the stream and not from any earlier Pos.
                Pos = new GrPos();
                Pos.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                // Direction and State arrive as raw I32 values and are cast without a range check,
                // so a number that the enum does not name is stored as is.
                Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                State = (FactoryState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I64)
              {
                // The I64 is taken as ticks; for example, 10,000,000 ticks is one second past
                // DateTime.MinValue. A count below 0 or above DateTime.MaxValue.Ticks makes the
                // DateTime constructor throw ArgumentOutOfRangeException, which leaves Read
                // through the finally block with the earlier fields already assigned.
                BuildAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I16)
              {
                // Capacity travels as I16, so values on both sides are limited to -32768..32767.
                Capacity = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.List)
              {
                {
                  // ProductList is replaced, not appended to. A count of 0 yields an empty list,
                  // and each FactoryProduct reads its own nested fields.
                  ProductList = new List<FactoryProduct>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    FactoryProduct _elem1 = new FactoryProduct();
                    _elem1.Read(ip);
                    ProductList.Add(_elem1);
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
        TStruct struc = new TStruct("Factory");
        op.WriteStructBegin(struc);
        // One TField is reused for every field, and each block below sets Name, Type and ID before
        // WriteFieldBegin, so no stale value carries over.
        TField field = new TField();
        if (__isset.FactoryNo)
        {
          field.Name = "FactoryNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FactoryNo);
          op.WriteFieldEnd();
        }
        if (__isset.FactoryRef)
        {
          field.Name = "FactoryRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(FactoryRef);
          op.WriteFieldEnd();
        }
        // Pos must be both flagged and non-null, because Pos.Write is called on it. An assigned
        // null just drops field 3.
        if (Pos != null && __isset.Pos)
        {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.Direction)
        {
          field.Name = "Direction";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Direction);
          op.WriteFieldEnd();
        }
        if (__isset.State)
        {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (__isset.BuildAt)
        {
          field.Name = "BuildAt";
          field.Type = TType.I64;
          field.ID = 6;
          op.WriteFieldBegin(field);
          // Writing Ticks matches new DateTime(ticks) in Read, so the instant round-trips exactly
          // to the tick while its Kind does not.
          op.WriteI64(BuildAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.Capacity)
        {
          field.Name = "Capacity";
          field.Type = TType.I16;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI16(Capacity);
          op.WriteFieldEnd();
        }
        if (ProductList != null && __isset.ProductList)
        {
          field.Name = "ProductList";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            // The list header records TType.Struct and the current Count before each product
            // writes itself, so the loop in Read consumes exactly those entries.
            op.WriteListBegin(new TList(TType.Struct, ProductList.Count));
            foreach (FactoryProduct _iter2 in ProductList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Ends the struct after the last flagged field; the loop in Read stops on this marker.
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
