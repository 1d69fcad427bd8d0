/*
 * Carries a result code and three lists of change records as a Thrift struct with field IDs 1 to
 * 4. Each property setter records its field in the private Isset flags. Write emits only flagged
 * fields, and list fields only when they are also non-null, in ID order before a stop marker. Read
 * walks incoming fields until that marker and assigns through the same setters. A message read in
 * and written back out therefore carries the same fields, except any the reader skipped.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  /// <summary>
  /// Each list element is a struct whose own Read or Write runs on the same protocol, nested inside
  /// this struct's field.
  /// </summary>
  public class ArtifactItemBuyAck : AckBase, TBase
  {
    /// <summary>
    /// Holds any int from the wire, because Read casts to the enum without checking for a named
    /// member.
    /// </summary>
    private QuavaRix.Result _Result;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private List<TicketChangeBase> _TicketChangeList;
    private List<ArtifactChangeBase> _ArtifactChangeList;

    public QuavaRix.Result Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // The flag, not the value, decides whether Write sends ID 1, so assigning the enum's 0
        // value still makes it go out.
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return _MoneyChangeList;
      }
      set
      {
        // Assigning null flags the field, but Write's null check still leaves it out.
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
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

    public List<ArtifactChangeBase> ArtifactChangeList
    {
      get
      {
        return _ArtifactChangeList;
      }
      set
      {
        __isset.ArtifactChangeList = true;
        this._ArtifactChangeList = value;
      }
    }

    /// <summary>
    /// All flags start false, so a new instance writes an empty struct holding only the stop
    /// marker.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool MoneyChangeList;
      public bool TicketChangeList;
      public bool ArtifactChangeList;
    }

    /// <summary>
    /// Fields absent from the input keep whatever value and flag this instance already had, so
    /// reusing an instance mixes old and new data.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // The finally block lowers the depth again, so an exception thrown by a nested element's
      // Read still leaves the protocol's count balanced.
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
              // A known ID with an unexpected wire type is skipped rather than misread. For
              // example, ID 1 sent as a string is discarded and Result keeps its prior value.
              if (field.Type == TType.I32)
              {
                Result = (QuavaRix.Result)ip.ReadI32();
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
                  // A fresh list replaces any earlier one, so a repeated ID 2 leaves only the last
                  // list's elements.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The count comes from the list header, and a count of 0 still yields an empty,
                  // non-null, flagged list.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    AvatarMoneyChangeBase _elem1 = new AvatarMoneyChangeBase();
                    _elem1.Read(ip);
                    MoneyChangeList.Add(_elem1);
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
            case 4:
              if (field.Type == TType.List)
              {
                {
                  ArtifactChangeList = new List<ArtifactChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    ArtifactChangeBase _elem3 = new ArtifactChangeBase();
                    _elem3.Read(ip);
                    ArtifactChangeList.Add(_elem3);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped whole, so input carrying extra fields still parses.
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
        TStruct struc = new TStruct("ArtifactItemBuyAck");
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
        if (MoneyChangeList != null && __isset.MoneyChangeList)
        {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header records MoneyChangeList.Count before the loop, and Read uses that number
            // to know how many elements follow.
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter4 in MoneyChangeList)
            {
              _iter4.Write(op);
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
            foreach (TicketChangeBase _iter5 in TicketChangeList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (ArtifactChangeList != null && __isset.ArtifactChangeList)
        {
          field.Name = "ArtifactChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ArtifactChangeList.Count));
            foreach (ArtifactChangeBase _iter6 in ArtifactChangeList)
            {
              _iter6.Write(op);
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
