/*
 * Carries the reply to a time-skip request over a Thrift protocol: a FactoryResult code, a
 * TimeSpan and a list of TicketChangeBase entries. Setters mark fields in __isset, and Write sends
 * only the marked fields. Read loops until the Stop marker, storing each field through its setter,
 * so decoded fields are written out again by a later Write. The field IDs differ from
 * FactoryProductFinishNowAck: here DeltaTime is 2 and the list is 3.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FactoryProductTimeSkipAck : AckBase, TBase
  {
    private FactoryResult _Result;
    /// <summary>
    /// Sent as a count of 100-nanosecond ticks, so a span of 2 seconds goes out as 20,000,000.
    /// </summary>
    private TimeSpan _DeltaTime;
    private List<TicketChangeBase> _TicketChangeList;

    public FactoryResult Result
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

    public TimeSpan DeltaTime
    {
      get
      {
        return _DeltaTime;
      }
      set
      {
        __isset.DeltaTime = true;
        this._DeltaTime = value;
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
    /// Flags only become true, either through a setter or through Read. Assigning a default value
    /// still marks a field for output.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool DeltaTime;
      public bool TicketChangeList;
    }

    public void Read(TProtocol ip)
    {
      // The finally block undoes this increment whether or not the read succeeds.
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
                // The integer is cast without any range check, so an unnamed value becomes an enum
                // value as it is.
                Result = (FactoryResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                DeltaTime = new TimeSpan(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              // Only a list-typed field 3 is decoded. Any other type is skipped, and the earlier
              // TicketChangeList is left as it was.
              if (field.Type == TType.List)
              {
                {
                  // A new list is created on every decode, so if field 3 is repeated the last copy
                  // wins instead of elements being appended.
                  TicketChangeList = new List<TicketChangeBase>();
                  TList _list1 = ip.ReadListBegin();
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
        TStruct struc = new TStruct("FactoryProductTimeSkipAck");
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
        if (__isset.DeltaTime)
        {
          field.Name = "DeltaTime";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(DeltaTime.Ticks);
          op.WriteFieldEnd();
        }
        // Needs both a non-null list and the set flag. A null list is omitted entirely, while an
        // empty one is written with a count of zero.
        if (TicketChangeList != null && __isset.TicketChangeList)
        {
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            // The element count is written before the elements, each of which is serialized as a
            // nested struct by its own Write.
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter2 in TicketChangeList)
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
