/*
 * Describes a raft: an order reference, a RaftState, open and close times, and lists of RaftColumn
 * and RaftBox entries. It converts all of these to and from a Thrift protocol. Setters raise Isset
 * flags, and Write emits only flagged fields, with reference-typed ones also required to be
 * non-null. Times travel as DateTime.Ticks in an i64. Each list is sent as a header followed by
 * elements that serialize themselves.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Raft : TBase
  {
    private int _RaftOrderRef;
    private RaftState _State;
    private DateTime _WillOpenAt;
    private DateTime _WillCloseAt;
    /// <summary>
    /// Both lists stay null until they are assigned or read. Callers must check for null before
    /// enumerating them.
    /// </summary>
    private List<RaftColumn> _Columns;
    private List<RaftBox> _Boxes;

    public int RaftOrderRef
    {
      get
      {
        return _RaftOrderRef;
      }
      set
      {
        __isset.RaftOrderRef = true;
        this._RaftOrderRef = value;
      }
    }

    public RaftState State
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

    public DateTime WillOpenAt
    {
      get
      {
        return _WillOpenAt;
      }
      set
      {
        __isset.WillOpenAt = true;
        this._WillOpenAt = value;
      }
    }

    public DateTime WillCloseAt
    {
      get
      {
        return _WillCloseAt;
      }
      set
      {
        __isset.WillCloseAt = true;
        this._WillCloseAt = value;
      }
    }

    public List<RaftColumn> Columns
    {
      get
      {
        return _Columns;
      }
      set
      {
        __isset.Columns = true;
        this._Columns = value;
      }
    }

    public List<RaftBox> Boxes
    {
      get
      {
        return _Boxes;
      }
      set
      {
        __isset.Boxes = true;
        this._Boxes = value;
      }
    }

    /// <summary>
    /// The value-typed fields, meaning the int, the enum and the two DateTimes, are gated only by
    /// these flags. An unassigned WillOpenAt is therefore not written, even though it holds
    /// DateTime.MinValue.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool RaftOrderRef;
      public bool State;
      public bool WillOpenAt;
      public bool WillCloseAt;
      public bool Columns;
      public bool Boxes;
    }

    /// <summary>
    /// Reads until the Stop field, skipping unknown IDs and fields whose wire type does not match.
    /// A field absent from the stream keeps its previous value.
    /// </summary>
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
                RaftOrderRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // The cast does not check the number. Any integer is kept as a RaftState, whether
                // or not the enum names it, and Write sends the same number back out.
                State = (RaftState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64)
              {
                // The i64 is read as a tick count. A value of 10,000,000 gives one second after
                // DateTime.MinValue. The result has DateTimeKind.Unspecified, so any Kind the
                // sender's value had is not carried.
                WillOpenAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I64)
              {
                WillCloseAt = new DateTime(ip.ReadI64());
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
                  // A new list is built for each read, replacing any earlier Columns rather than
                  // appending to it.
                  Columns = new List<RaftColumn>();
                  TList _list1 = ip.ReadListBegin();
                  // The element count comes from the list header. A header count of 0 produces an
                  // empty list, not null.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // Each element gets a new RaftColumn that reads its own fields, one recursion
                    // level deeper.
                    RaftColumn _elem1 = new RaftColumn();
                    _elem1.Read(ip);
                    Columns.Add(_elem1);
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
                  // Boxes is read the same way as Columns: a new list, a count taken from the
                  // header, and each RaftBox reading itself.
                  Boxes = new List<RaftBox>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    RaftBox _elem2 = new RaftBox();
                    _elem2.Read(ip);
                    Boxes.Add(_elem2);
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

    /// <summary>
    /// Writes flagged fields in ascending ID order, from 1 to 6. Each one uses a shared TField,
    /// which is refilled before every WriteFieldBegin.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("Raft");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.RaftOrderRef)
        {
          field.Name = "RaftOrderRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(RaftOrderRef);
          op.WriteFieldEnd();
        }
        if (__isset.State)
        {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // The enum goes on the wire as its integer value, so renumbering RaftState changes what
          // is sent.
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (__isset.WillOpenAt)
        {
          field.Name = "WillOpenAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // Only Ticks is written, so the DateTime's Kind is dropped. A value of DateTime.MinValue
          // goes out as 0.
          op.WriteI64(WillOpenAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.WillCloseAt)
        {
          field.Name = "WillCloseAt";
          field.Type = TType.I64;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI64(WillCloseAt.Ticks);
          op.WriteFieldEnd();
        }
        // An empty list is still written, with a count of 0. A null list is omitted entirely.
        if (Columns != null && __isset.Columns)
        {
          field.Name = "Columns";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            // The header declares struct elements and the list's current count. The reader relies
            // on exactly that many elements following.
            op.WriteListBegin(new TList(TType.Struct, Columns.Count));
            foreach (RaftColumn _iter3 in Columns)
            {
              // Every element must be non-null, because each one is asked to write itself.
              _iter3.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Boxes != null && __isset.Boxes)
        {
          field.Name = "Boxes";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            // Boxes follows the same header-then-elements layout as Columns.
            op.WriteListBegin(new TList(TType.Struct, Boxes.Count));
            foreach (RaftBox _iter4 in Boxes)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The Stop marker closes the struct and ends the reader's field loop.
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
