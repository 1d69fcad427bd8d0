/*
 * Holds one day's reward entry and serialises it as a Thrift struct through a TProtocol. Each of
 * the nine fields has a private flag raised by its setter. Read raises the flags for the fields it
 * finds, and Write emits only flagged fields, in ascending ID order from DayNo at 1 to Ticket at
 * 9. Numeric fields need only the flag; the five RewardItem fields also need a non-null reference,
 * and each RewardItem reads and writes itself as a nested struct.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  /// <summary>
  /// One day of an attendance calendar and the rewards it gives.
  /// </summary>
  public class AttendanceDay : TBase
  {
    /// <summary>
    /// DayNo is 16-bit on the wire, so values are limited to -32768 through 32767; Coin, Crystal
    /// and Heart are 32-bit.
    /// </summary>
    private short _DayNo;
    private int _Coin;
    private int _Crystal;
    private int _Heart;
    private RewardItem _Equipment;
    private RewardItem _Stuff;
    private RewardItem _Furniture;
    private RewardItem _Artifact;
    private RewardItem _Ticket;

    public short DayNo
    {
      get
      {
        return _DayNo;
      }
      set
      {
        // Every setter raises its flag, even for a value equal to the default, so a deliberate 0
        // is still written.
        __isset.DayNo = true;
        this._DayNo = value;
      }
    }

    public int Coin
    {
      get
      {
        return _Coin;
      }
      set
      {
        __isset.Coin = true;
        this._Coin = value;
      }
    }

    public int Crystal
    {
      get
      {
        return _Crystal;
      }
      set
      {
        __isset.Crystal = true;
        this._Crystal = value;
      }
    }

    public int Heart
    {
      get
      {
        return _Heart;
      }
      set
      {
        __isset.Heart = true;
        this._Heart = value;
      }
    }

    public RewardItem Equipment
    {
      get
      {
        return _Equipment;
      }
      set
      {
        __isset.Equipment = true;
        this._Equipment = value;
      }
    }

    public RewardItem Stuff
    {
      get
      {
        return _Stuff;
      }
      set
      {
        __isset.Stuff = true;
        this._Stuff = value;
      }
    }

    public RewardItem Furniture
    {
      get
      {
        return _Furniture;
      }
      set
      {
        __isset.Furniture = true;
        this._Furniture = value;
      }
    }

    public RewardItem Artifact
    {
      get
      {
        return _Artifact;
      }
      set
      {
        __isset.Artifact = true;
        this._Artifact = value;
      }
    }

    public RewardItem Ticket
    {
      get
      {
        return _Ticket;
      }
      set
      {
        __isset.Ticket = true;
        this._Ticket = value;
      }
    }

    private Isset __isset;
    /// <summary>
    /// Holds one flag per field; a newly constructed object has all flags down, and Write then
    /// produces an empty struct with only the stop marker.
    /// </summary>
    private struct Isset
    {
      public bool DayNo;
      public bool Coin;
      public bool Crystal;
      public bool Heart;
      public bool Equipment;
      public bool Stuff;
      public bool Furniture;
      public bool Artifact;
      public bool Ticket;
    }

    /// <summary>
    /// Loops over fields until the Stop marker, dispatching on field ID. Fields absent from the
    /// stream keep whatever values the object already held, since nothing is cleared first.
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
              // The wire type must match exactly: a DayNo sent as I32 is skipped rather than
              // narrowed, and DayNo stays unset.
              if (field.Type == TType.I16)
              {
                DayNo = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                Coin = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                Crystal = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                Heart = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Struct)
              {
                // A fresh RewardItem is read into each time, so a duplicate field 5 replaces the
                // first one.
                Equipment = new RewardItem();
                Equipment.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.Struct)
              {
                Stuff = new RewardItem();
                Stuff.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.Struct)
              {
                Furniture = new RewardItem();
                Furniture.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.Struct)
              {
                Artifact = new RewardItem();
                Artifact.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.Struct)
              {
                Ticket = new RewardItem();
                Ticket.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped whole by their wire type, so a sender with extra fields does
            // not break this reader.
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
        // Balances the increment above even if parsing throws midway.
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes the struct header, each flagged field, then the stop marker and the struct end; this
    /// sequence of calls is what Read expects back.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AttendanceDay");
        op.WriteStructBegin(struc);
        // One TField is reused; each block overwrites Name, Type and ID before WriteFieldBegin.
        TField field = new TField();
        if (__isset.DayNo)
        {
          field.Name = "DayNo";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // Written as I16 to match the type Read accepts for ID 1.
          op.WriteI16(DayNo);
          op.WriteFieldEnd();
        }
        // Coin, Crystal and Heart follow the same flag-only rule. For example, a Coin set to 0 is
        // written as I32 0, while an unassigned Coin is left out and a reader keeps its own value.
        if (__isset.Coin)
        {
          field.Name = "Coin";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(Coin);
          op.WriteFieldEnd();
        }
        if (__isset.Crystal)
        {
          field.Name = "Crystal";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(Crystal);
          op.WriteFieldEnd();
        }
        if (__isset.Heart)
        {
          field.Name = "Heart";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(Heart);
          op.WriteFieldEnd();
        }
        // Reference fields need both checks: an Equipment that has been set but is null is
        // silently omitted.
        if (Equipment != null && __isset.Equipment)
        {
          field.Name = "Equipment";
          field.Type = TType.Struct;
          field.ID = 5;
          op.WriteFieldBegin(field);
          Equipment.Write(op);
          op.WriteFieldEnd();
        }
        if (Stuff != null && __isset.Stuff)
        {
          field.Name = "Stuff";
          field.Type = TType.Struct;
          field.ID = 6;
          op.WriteFieldBegin(field);
          Stuff.Write(op);
          op.WriteFieldEnd();
        }
        if (Furniture != null && __isset.Furniture)
        {
          field.Name = "Furniture";
          field.Type = TType.Struct;
          field.ID = 7;
          op.WriteFieldBegin(field);
          Furniture.Write(op);
          op.WriteFieldEnd();
        }
        if (Artifact != null && __isset.Artifact)
        {
          field.Name = "Artifact";
          field.Type = TType.Struct;
          field.ID = 8;
          op.WriteFieldBegin(field);
          Artifact.Write(op);
          op.WriteFieldEnd();
        }
        // Ticket, ID 9, is the last field; adding a field means a new ID here and a matching case
        // in Read.
        if (Ticket != null && __isset.Ticket)
        {
          field.Name = "Ticket";
          field.Type = TType.Struct;
          field.ID = 9;
          op.WriteFieldBegin(field);
          Ticket.Write(op);
          op.WriteFieldEnd();
        }
        // The stop marker ends the field loop in Read; leaving it out would make a reader run into
        // the data that follows.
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
