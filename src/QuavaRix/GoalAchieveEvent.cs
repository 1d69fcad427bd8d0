/*
 * Holds one goal-achieve event record and moves it across a Thrift protocol, covering ten fields
 * that include a time window, a repeat flag and a list of steps. Each property setter raises a
 * matching flag in __isset, and Read assigns through the setters, so only fields found on the wire
 * become flagged. Write walks fields 1 to 10 in ID order and sends only flagged ones, leaving out
 * null strings or lists. Times travel as DateTime tick counts in 64-bit integers.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GoalAchieveEvent : TBase
  {
    private int _GoalAchieveEventRef;
    private short _Category;
    private DateTime _EndAt;
    private int _GoalAchieveEventAction;
    private string _ImageUrl;
    private short _Sort;
    private List<GoalAchieveEventStep> _StepList;
    private string _Title;
    private DateTime _StartAt;
    private bool _Repeat;

    public int GoalAchieveEventRef
    {
      get
      {
        return _GoalAchieveEventRef;
      }
      set
      {
        __isset.GoalAchieveEventRef = true;
        this._GoalAchieveEventRef = value;
      }
    }

    public short Category
    {
      get
      {
        return _Category;
      }
      set
      {
        __isset.Category = true;
        this._Category = value;
      }
    }

    public DateTime EndAt
    {
      get
      {
        return _EndAt;
      }
      set
      {
        __isset.EndAt = true;
        this._EndAt = value;
      }
    }

    public int GoalAchieveEventAction
    {
      get
      {
        return _GoalAchieveEventAction;
      }
      set
      {
        __isset.GoalAchieveEventAction = true;
        this._GoalAchieveEventAction = value;
      }
    }

    public string ImageUrl
    {
      get
      {
        return _ImageUrl;
      }
      set
      {
        __isset.ImageUrl = true;
        this._ImageUrl = value;
      }
    }

    public short Sort
    {
      get
      {
        return _Sort;
      }
      set
      {
        __isset.Sort = true;
        this._Sort = value;
      }
    }

    public List<GoalAchieveEventStep> StepList
    {
      get
      {
        return _StepList;
      }
      set
      {
        __isset.StepList = true;
        this._StepList = value;
      }
    }

    public string Title
    {
      get
      {
        return _Title;
      }
      set
      {
        __isset.Title = true;
        this._Title = value;
      }
    }

    public DateTime StartAt
    {
      get
      {
        return _StartAt;
      }
      set
      {
        __isset.StartAt = true;
        this._StartAt = value;
      }
    }

    public bool Repeat
    {
      get
      {
        return _Repeat;
      }
      set
      {
        __isset.Repeat = true;
        this._Repeat = value;
      }
    }

    /// <summary>
    /// There is one flag per field. Setters raise them and nothing lowers them, so reading into a
    /// reused object keeps earlier values and flags for fields the new data leaves out.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool GoalAchieveEventRef;
      public bool Category;
      public bool EndAt;
      public bool GoalAchieveEventAction;
      public bool ImageUrl;
      public bool Sort;
      public bool StepList;
      public bool Title;
      public bool StartAt;
      public bool Repeat;
    }

    public void Read(TProtocol ip)
    {
      // Counts this struct toward the protocol's nesting depth. The matching decrement sits in
      // finally, so an exception partway through the read still restores the count.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          // Each pass reads one field header, and the loop ends only at the stop marker, so the
          // order of fields on the wire does not matter.
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A field whose wire type differs from the expected one is skipped, not converted,
              // which leaves the property and its flag as they were.
              if (field.Type == TType.I32)
              {
                GoalAchieveEventRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16)
              {
                Category = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64)
              {
                // The 64-bit value is taken as DateTime ticks, so 0 gives DateTime.MinValue. A
                // negative value or one above DateTime.MaxValue.Ticks makes the constructor throw
                // ArgumentOutOfRangeException, and the result always has DateTimeKind.Unspecified.
                EndAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                GoalAchieveEventAction = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.String)
              {
                ImageUrl = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I16)
              {
                Sort = ip.ReadI16();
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
                  // Each time field 7 arrives, a new list is built and any earlier one is
                  // discarded. A count of 0 still gives an empty list that is flagged as set and
                  // will be written back.
                  StepList = new List<GoalAchieveEventStep>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    GoalAchieveEventStep _elem1 = new GoalAchieveEventStep();
                    // The step reads its own struct from the same stream before the next element
                    // begins.
                    _elem1.Read(ip);
                    StepList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.String)
              {
                Title = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.I64)
              {
                // Decoded the same way as EndAt, so whatever Kind the sender's value had does not
                // come across.
                StartAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.Bool)
              {
                Repeat = ip.ReadBool();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are consumed by type, so data from a sender with extra fields still
            // parses.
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
        TStruct struc = new TStruct("GoalAchieveEvent");
        op.WriteStructBegin(struc);
        // A single TField is reused. Each block below sets Name, Type and ID before
        // WriteFieldBegin, so nothing carries over from one field to the next.
        TField field = new TField();
        // Value-typed fields depend only on their flag, so an int that was never assigned is left
        // out rather than written as 0.
        if (__isset.GoalAchieveEventRef)
        {
          field.Name = "GoalAchieveEventRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(GoalAchieveEventRef);
          op.WriteFieldEnd();
        }
        if (__isset.Category)
        {
          field.Name = "Category";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(Category);
          op.WriteFieldEnd();
        }
        if (__isset.EndAt)
        {
          field.Name = "EndAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // Only the tick count goes out, so Kind is lost. For example, a Utc value with 100 ticks
          // comes back from Read as 100 ticks with Kind Unspecified.
          op.WriteI64(EndAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.GoalAchieveEventAction)
        {
          field.Name = "GoalAchieveEventAction";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(GoalAchieveEventAction);
          op.WriteFieldEnd();
        }
        // Reference fields also need a non-null value. Setting one to null raises the flag but
        // still keeps the field off the wire, and Title and StepList work the same way.
        if (ImageUrl != null && __isset.ImageUrl)
        {
          field.Name = "ImageUrl";
          field.Type = TType.String;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteString(ImageUrl);
          op.WriteFieldEnd();
        }
        if (__isset.Sort)
        {
          field.Name = "Sort";
          field.Type = TType.I16;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI16(Sort);
          op.WriteFieldEnd();
        }
        if (StepList != null && __isset.StepList)
        {
          field.Name = "StepList";
          field.Type = TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            // The header states the element type and count before any element is written. Changing
            // StepList during the foreach below makes the enumeration throw.
            op.WriteListBegin(new TList(TType.Struct, StepList.Count));
            foreach (GoalAchieveEventStep _iter2 in StepList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Title != null && __isset.Title)
        {
          field.Name = "Title";
          field.Type = TType.String;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteString(Title);
          op.WriteFieldEnd();
        }
        if (__isset.StartAt)
        {
          field.Name = "StartAt";
          field.Type = TType.I64;
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteI64(StartAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.Repeat)
        {
          field.Name = "Repeat";
          field.Type = TType.Bool;
          field.ID = 10;
          op.WriteFieldBegin(field);
          op.WriteBool(Repeat);
          op.WriteFieldEnd();
        }
        // The stop marker is written even when no field is flagged, which gives an empty struct
        // that Read accepts.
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
