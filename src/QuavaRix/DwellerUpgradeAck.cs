/*
 * Converts a response holding a DwellerResult code and three lists of nested change records to and
 * from a Thrift protocol stream. The lists are DwellerChangeList, DwellerMissionChangeList and
 * TicketChangeList, as fields 2 to 4. Each setter raises its flag in the private Isset struct, and
 * Write sends a field only when it is flagged and, for lists, non-null. Read assigns through the
 * setters, so every decoded field is flagged. Each list element reads and writes itself via its
 * own Read and Write on the same protocol, so this struct only frames the lists and their counts.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DwellerUpgradeAck : AckBase, TBase
  {
    private DwellerResult _Result;
    private List<DwellerChangeBase> _DwellerChangeList;
    private List<DwellerMissionChangeBase> _DwellerMissionChangeList;
    private List<TicketChangeBase> _TicketChangeList;

    public DwellerResult Result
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

    public List<DwellerChangeBase> DwellerChangeList
    {
      get
      {
        return _DwellerChangeList;
      }
      set
      {
        __isset.DwellerChangeList = true;
        this._DwellerChangeList = value;
      }
    }

    public List<DwellerMissionChangeBase> DwellerMissionChangeList
    {
      get
      {
        return _DwellerMissionChangeList;
      }
      set
      {
        __isset.DwellerMissionChangeList = true;
        this._DwellerMissionChangeList = value;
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

    /// <summary>
    /// Flags start false and are raised only by setters. Reading into an instance that already
    /// holds data keeps the old value of any field the new input lacks.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool DwellerChangeList;
      public bool DwellerMissionChangeList;
      public bool TicketChangeList;
    }

    public void Read(TProtocol ip)
    {
      // The finally block undoes this even when an element read throws, keeping the protocol's
      // depth count balanced.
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
                // Cast without a range check, so an unnamed code such as 42 is kept as
                // (DwellerResult)42 and written back as 42.
                Result = (DwellerResult)ip.ReadI32();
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
                  // The list is replaced before reading; if an element read throws, the property
                  // is left with the partial list.
                  DwellerChangeList = new List<DwellerChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    DwellerChangeBase _elem1 = new DwellerChangeBase();
                    _elem1.Read(ip);
                    DwellerChangeList.Add(_elem1);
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
                  // Same replace-then-fill pattern, bounded by the count ReadListBegin returns for
                  // this list.
                  DwellerMissionChangeList = new List<DwellerMissionChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    DwellerMissionChangeBase _elem2 = new DwellerMissionChangeBase();
                    _elem2.Read(ip);
                    DwellerMissionChangeList.Add(_elem2);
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
                  TicketChangeList = new List<TicketChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    TicketChangeBase _elem3 = new TicketChangeBase();
                    _elem3.Read(ip);
                    TicketChangeList.Add(_elem3);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Skipping an unknown ID consumes the whole value, nested structs and lists included,
            // so the next ReadFieldBegin lands on a field header.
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
        TStruct struc = new TStruct("DwellerUpgradeAck");
        op.WriteStructBegin(struc);
        // Reused for every field; each branch overwrites Name, Type and ID before calling
        // WriteFieldBegin.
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
        // The setter flags even a null assignment, so the null test is what keeps an unset list
        // out; an empty list is sent with count 0.
        if (DwellerChangeList != null && __isset.DwellerChangeList)
        {
          field.Name = "DwellerChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The count written here must equal the number of elements that follow, since Read
            // loops exactly that many times.
            op.WriteListBegin(new TList(TType.Struct, DwellerChangeList.Count));
            foreach (DwellerChangeBase _iter4 in DwellerChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (DwellerMissionChangeList != null && __isset.DwellerMissionChangeList)
        {
          field.Name = "DwellerMissionChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, DwellerMissionChangeList.Count));
            foreach (DwellerMissionChangeBase _iter5 in DwellerMissionChangeList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // TicketChangeList goes out last as ID 4; Read matches by ID, so this order is not
        // required for decoding.
        if (TicketChangeList != null && __isset.TicketChangeList)
        {
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter6 in TicketChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Stop ends the reader's loop over fields.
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
