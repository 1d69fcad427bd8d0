/*
 * Encodes and decodes the reply to a Posy add request: an enum result plus three lists of change
 * records (tickets, fame, Posy). Property setters raise presence flags. Read fills each list
 * element by element through new objects, and Write sends the result when flagged and each list
 * when flagged and non-null, as a count header followed by the elements. A list that is set but
 * empty still goes out with count 0.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PosyAddAck : AckBase, TBase
  {
    private PosyResult _Result;
    /// <summary>
    /// Change lists; each is written only when both flagged and non-null.
    /// </summary>
    private List<TicketChangeBase> _TicketChangeList;
    private List<FameChangeBase> _FameChangeList;
    private List<PosyChangeBase> _PosyChangeList;

    public PosyResult Result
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

    public List<TicketChangeBase> TicketChangeList
    {
      get
      {
        return _TicketChangeList;
      }
      set
      {
        __isset.TicketChangeList = true;
        this._TicketChangeList = value;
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

    public List<PosyChangeBase> PosyChangeList
    {
      get
      {
        return _PosyChangeList;
      }
      set
      {
        __isset.PosyChangeList = true;
        this._PosyChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool TicketChangeList;
      public bool FameChangeList;
      public bool PosyChangeList;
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
                // Any integer is kept by the cast, even one PosyResult has no name for.
                Result = (PosyResult)ip.ReadI32();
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
                  // The new list replaces any earlier one, so a repeated ID 2 keeps only its last
                  // contents; count 0 gives an empty, flagged list.
                  TicketChangeList = new List<TicketChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop runs exactly the header count, so each element's Read must consume
                  // exactly one struct or later fields misalign.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    TicketChangeBase _elem1 = new TicketChangeBase();
                    _elem1.Read(ip);
                    TicketChangeList.Add(_elem1);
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
              if (field.Type == TType.List)
              {
                {
                  FameChangeList = new List<FameChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    FameChangeBase _elem2 = new FameChangeBase();
                    _elem2.Read(ip);
                    FameChangeList.Add(_elem2);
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
                  PosyChangeList = new List<PosyChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    // Elements are created fresh and appended in stream order, so list order
                    // matches the sender's.
                    PosyChangeBase _elem3 = new PosyChangeBase();
                    _elem3.Read(ip);
                    PosyChangeList.Add(_elem3);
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
        TStruct struc = new TStruct("PosyAddAck");
        op.WriteStructBegin(struc);
        // One TField is reused for every field, fully reassigned each time.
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
        if (TicketChangeList != null && __isset.TicketChangeList)
        {
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // Count comes from the list before its elements are written and must match them; an
            // empty list is sent as a header with count 0.
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter4 in TicketChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FameChangeList != null && __isset.FameChangeList)
        {
          field.Name = "FameChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FameChangeList.Count));
            foreach (FameChangeBase _iter5 in FameChangeList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Same rule as the other lists: the flag and a non-null value are both required.
        if (PosyChangeList != null && __isset.PosyChangeList)
        {
          field.Name = "PosyChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, PosyChangeList.Count));
            foreach (PosyChangeBase _iter6 in PosyChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Stop marker that ends the reader's loop; WriteStructEnd then closes the struct.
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
