/*
 * Describes one ranch and moves it through a Thrift protocol: its number, a reference value, a
 * grid position, a facing, a state, a build time and the livestock on it. Setters raise per-field
 * flags that Write consults, so only assigned fields are sent, in ID order 1 to 7. Read dispatches
 * on field ID and hands the nested position and each livestock entry to their own Read and Write,
 * which share the protocol's nesting counter.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Ranch : TBase
  {
    private int _RanchNo;
    private int _RanchRef;
    private GrPos _Pos;
    private QuavaRix.Blueprint.Direction _Direction;
    private RanchState _State;
    /// <summary>
    /// Travels only as Ticks, in 100-nanosecond units counted from DateTime.MinValue. The Kind is
    /// not carried, so it always reads back as Unspecified.
    /// </summary>
    private DateTime _BuildAt;
    private List<Livestock> _LivestockList;

    public int RanchNo
    {
      get
      {
        return _RanchNo;
      }
      set
      {
        __isset.RanchNo = true;
        this._RanchNo = value;
      }
    }

    public int RanchRef
    {
      get
      {
        return _RanchRef;
      }
      set
      {
        __isset.RanchRef = true;
        this._RanchRef = value;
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

    public RanchState State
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

    public List<Livestock> LivestockList
    {
      get
      {
        return _LivestockList;
      }
      set
      {
        __isset.LivestockList = true;
        this._LivestockList = value;
      }
    }

    /// <summary>
    /// One flag per property, all false by default. A field counts as present only after its setter
    /// runs, whether the caller or Read runs it.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool RanchNo;
      public bool RanchRef;
      public bool Pos;
      public bool Direction;
      public bool State;
      public bool BuildAt;
      public bool LivestockList;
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
                RanchNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                RanchRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                // A fresh GrPos is created before reading, so a repeated ID 3 replaces the earlier
                // position instead of merging into it.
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
                // Direction and State are cast from raw ints without validation, so undefined
                // values pass through a round trip unchanged.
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
                State = (RanchState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I64)
              {
                // The DateTime constructor throws ArgumentOutOfRangeException for ticks below zero
                // or above DateTime.MaxValue.Ticks, and that aborts the whole read. For example,
                // 10,000,000 ticks reads back as one second past DateTime.MinValue.
                BuildAt = new DateTime(ip.ReadI64());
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
                  // Builds a new list sized by the header count. A count of 0 leaves an empty but
                  // flagged list, and a repeated ID 7 discards the previous list.
                  LivestockList = new List<Livestock>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    Livestock _elem1 = new Livestock();
                    _elem1.Read(ip);
                    LivestockList.Add(_elem1);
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
        TStruct struc = new TStruct("Ranch");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.RanchNo)
        {
          field.Name = "RanchNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(RanchNo);
          op.WriteFieldEnd();
        }
        if (__isset.RanchRef)
        {
          field.Name = "RanchRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(RanchRef);
          op.WriteFieldEnd();
        }
        // Pos and LivestockList are the only reference-typed fields, so only they need a null
        // check. The value-typed fields are written whenever they are flagged.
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
          // Only the flag is tested, so an explicitly assigned default DateTime is still written,
          // as 0 ticks.
          op.WriteI64(BuildAt.Ticks);
          op.WriteFieldEnd();
        }
        if (LivestockList != null && __isset.LivestockList)
        {
          field.Name = "LivestockList";
          field.Type = TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            // The element count is read from LivestockList.Count here, and then each Livestock
            // writes its own struct.
            op.WriteListBegin(new TList(TType.Struct, LivestockList.Count));
            foreach (Livestock _iter2 in LivestockList)
            {
              _iter2.Write(op);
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
  }
}
