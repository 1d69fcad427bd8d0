/*
 * Holds one goal event (an ID, start and end times, a display category and sort, an action and a
 * repeat flag) and serializes it over a Thrift protocol. The two DateTime values travel as their
 * Ticks count in I64 fields and are rebuilt with new DateTime(ticks). As with the other records
 * here, setters raise presence flags, Write sends only flagged fields in ID order 1 to 7, and Read
 * assigns through the setters until the Stop marker.
 */
using System;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint
{
  public class GoalAchieveEvent : TBase, TAbstractBase
  {
    private int _ID;
    /// <summary>
    /// Only Ticks is sent, so the DateTimeKind is lost; a value read back has Kind Unspecified
    /// whatever it was when written.
    /// </summary>
    private DateTime _StartAt;
    private DateTime _EndAt;
    /// <summary>
    /// Category and Sort are shorts, sent as I16, so they hold -32768 to 32767.
    /// </summary>
    private short _Category;
    private short _Sort;
    private GoalAchieveEventAction _Action;
    /// <summary>
    /// false is a real value: once assigned it is written, while an unassigned Repeat is left off
    /// the wire.
    /// </summary>
    private bool _Repeat;

    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        __isset.ID = true;
        this._ID = value;
      }
    }

    /// <summary>
    /// when is goal available
    /// </summary>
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

    /// <summary>
    /// display config
    /// </summary>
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

    /// <summary>
    /// what will be triggered on goal arrived
    /// </summary>
    public GoalAchieveEventAction Action
    {
      get
      {
        return _Action;
      }
      set
      {
        __isset.Action = true;
        this._Action = value;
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
    /// Every flag starts false; no member clears one once raised.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ID;
      public bool StartAt;
      public bool EndAt;
      public bool Category;
      public bool Sort;
      public bool Action;
      public bool Repeat;
    }

    /// <summary>
    /// Fields missing from the input keep their earlier values and flags.
    /// </summary>
    public void Read(TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                ID = iprot.ReadI32();
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // new DateTime(long) throws ArgumentOutOfRangeException for ticks below 0 or above
                // DateTime.MaxValue.Ticks; 10,000,000 ticks, for example, becomes one second after
                // DateTime.MinValue.
                StartAt = new DateTime(iprot.ReadI64());
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64)
              {
                // EndAt is read on its own; nothing here checks it against StartAt.
                EndAt = new DateTime(iprot.ReadI64());
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I16)
              {
                Category = iprot.ReadI16();
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I16)
              {
                Sort = iprot.ReadI16();
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32)
              {
                // Any int passes the cast, including one with no named GoalAchieveEventAction
                // member.
                Action = (GoalAchieveEventAction)iprot.ReadI32();
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              // Repeat needs a Bool header; any other type is skipped and leaves it unflagged.
              if (field.Type == TType.Bool)
              {
                Repeat = iprot.ReadBool();
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs are skipped, so extra fields do not stop the read.
            default: 
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes flagged fields in ID order, then Stop; the shared header is overwritten per field.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("GoalAchieveEvent");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ID);
          oprot.WriteFieldEnd();
        }
        if (__isset.StartAt) {
          field.Name = "StartAt";
          field.Type = TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          // Ticks counts 100-nanosecond steps from DateTime.MinValue, so the round trip keeps the
          // exact tick value but not the Kind.
          oprot.WriteI64(StartAt.Ticks);
          oprot.WriteFieldEnd();
        }
        if (__isset.EndAt) {
          field.Name = "EndAt";
          field.Type = TType.I64;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          // Written whether or not it is later than StartAt.
          oprot.WriteI64(EndAt.Ticks);
          oprot.WriteFieldEnd();
        }
        if (__isset.Category) {
          field.Name = "Category";
          field.Type = TType.I16;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Category);
          oprot.WriteFieldEnd();
        }
        if (__isset.Sort) {
          field.Name = "Sort";
          field.Type = TType.I16;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Sort);
          oprot.WriteFieldEnd();
        }
        if (__isset.Action) {
          field.Name = "Action";
          field.Type = TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          // The int cast reverses the enum cast in Read.
          oprot.WriteI32((int)Action);
          oprot.WriteFieldEnd();
        }
        if (__isset.Repeat) {
          field.Name = "Repeat";
          field.Type = TType.Bool;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(Repeat);
          oprot.WriteFieldEnd();
        }
        // Ends the field list; the loop in Read breaks on this marker.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        // Balances the increment at the start of Write, even after an exception.
        oprot.DecrementRecursionDepth();
      }
    }

  }

}
