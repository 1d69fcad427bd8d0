/*
 * Moves a RandomBoxResult and two lists of change records through a Thrift protocol. Result
 * travels as an I32 and is cast in both directions. The lists travel as lists of structs whose
 * elements serialize themselves through their own Read and Write. Setters raise flags in Isset and
 * Write consults those flags; the list fields also need a non-null value before they are written.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RandomBoxOpenAck : AckBase, TBase
  {
    /// <summary>
    /// Held as RandomBoxResult but encoded as its int value in field 1.
    /// </summary>
    private RandomBoxResult _Result;
    private List<RandomBoxChangeBase> _RandomBoxChangeList;
    private List<TicketChangeBase> _TicketChangeList;

    public RandomBoxResult Result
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

    public List<RandomBoxChangeBase> RandomBoxChangeList
    {
      get
      {
        return _RandomBoxChangeList;
      }
      set
      {
        __isset.RandomBoxChangeList = true;
        this._RandomBoxChangeList = value;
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

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool RandomBoxChangeList;
      public bool TicketChangeList;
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
                // The integer read from the stream is cast to RandomBoxResult, mirroring the (int)
                // cast in Write.
                Result = (RandomBoxResult)ip.ReadI32();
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
                  // Each time field 2 is read, a fresh list replaces any existing one, so if the
                  // field is repeated only its last occurrence survives. A header count of 0 still
                  // produces an empty list and sets the flag, so a later Write sends an empty list
                  // instead of omitting the field.
                  RandomBoxChangeList = new List<RandomBoxChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // Each element is constructed empty and then fills itself from the stream. It
                    // consumes exactly its own bytes before the next element starts.
                    RandomBoxChangeBase _elem1 = new RandomBoxChangeBase();
                    _elem1.Read(ip);
                    RandomBoxChangeList.Add(_elem1);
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
                  // Field 3 follows the same replace-then-fill pattern as field 2, with
                  // TicketChangeBase elements.
                  TicketChangeList = new List<TicketChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    TicketChangeBase _elem2 = new TicketChangeBase();
                    _elem2.Read(ip);
                    TicketChangeList.Add(_elem2);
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
        TStruct struc = new TStruct("RandomBoxOpenAck");
        op.WriteStructBegin(struc);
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
        // Both conditions are needed. Assigning null sets the flag, but with this check the field
        // is then left out, rather than Count being read on a null list.
        if (RandomBoxChangeList != null && __isset.RandomBoxChangeList)
        {
          field.Name = "RandomBoxChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header records element type Struct and the element count. For example, three
            // changes give TList(Struct, 3), and the reader's loop then runs exactly three times.
            op.WriteListBegin(new TList(TType.Struct, RandomBoxChangeList.Count));
            foreach (RandomBoxChangeBase _iter3 in RandomBoxChangeList)
            {
              _iter3.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (TicketChangeList != null && __isset.TicketChangeList)
        {
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter4 in TicketChangeList)
            {
              _iter4.Write(op);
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
        // Restores the recursion depth raised at entry, including when an element's Write throws
        // partway through a list.
        op.DecrementRecursionDepth();
      }
    }
  }
}
