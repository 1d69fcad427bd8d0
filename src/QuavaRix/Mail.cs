/*
 * Describes one mail entry and moves it to and from a Thrift protocol under field IDs 1 to 13. The
 * entry has a number, a reference number, a text message, an expiry time, three integer amounts
 * (Coin, Crystal and Heart) and six lists of RewardItem. Every setter raises its Isset flag. Write
 * sends fields in ID order, keeping those whose flag is raised and, for the string and the lists,
 * whose value is also non-null. Read accepts the fields in any order, assigns them through the
 * setters and skips unknown IDs or wrong types. ExpireAt travels as a 64-bit tick count rather
 * than as a structured date.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  /// <summary>
  /// Serves both on its own and as the payload nested in MailChangeAdd, whose Read calls this Read
  /// on the same protocol.
  /// </summary>
  public class Mail : TBase
  {
    private int _MailNo;
    private int _MailRef;
    private string _Message;
    /// <summary>
    /// Stored as a DateTime but exchanged as its Ticks value, so only the tick count survives a
    /// round trip; the Kind property is not sent.
    /// </summary>
    private DateTime _ExpireAt;
    private int _Coin;
    private int _Crystal;
    private int _Heart;
    /// <summary>
    /// The six RewardItem lists are independent, and nothing requires any of them to be present or
    /// non-empty.
    /// </summary>
    private List<RewardItem> _Stuff;
    private List<RewardItem> _Equipment;
    private List<RewardItem> _Furniture;
    private List<RewardItem> _Artifact;
    private List<RewardItem> _Specialty;
    private List<RewardItem> _Ticket;

    public int MailNo
    {
      get
      {
        return _MailNo;
      }
      set
      {
        __isset.MailNo = true;
        this._MailNo = value;
      }
    }

    public int MailRef
    {
      get
      {
        return _MailRef;
      }
      set
      {
        __isset.MailRef = true;
        this._MailRef = value;
      }
    }

    public string Message
    {
      get
      {
        return _Message;
      }
      set
      {
        __isset.Message = true;
        this._Message = value;
      }
    }

    public DateTime ExpireAt
    {
      get
      {
        return _ExpireAt;
      }
      set
      {
        __isset.ExpireAt = true;
        this._ExpireAt = value;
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

    public List<RewardItem> Stuff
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

    public List<RewardItem> Equipment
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

    public List<RewardItem> Furniture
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

    public List<RewardItem> Artifact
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

    public List<RewardItem> Specialty
    {
      get
      {
        return _Specialty;
      }
      set
      {
        __isset.Specialty = true;
        this._Specialty = value;
      }
    }

    public List<RewardItem> Ticket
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

    /// <summary>
    /// There is one flag per field. A flag stays raised once set, since nothing in this class
    /// clears it, even if the value is later set back to 0 or null.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool MailNo;
      public bool MailRef;
      public bool Message;
      public bool ExpireAt;
      public bool Coin;
      public bool Crystal;
      public bool Heart;
      public bool Stuff;
      public bool Equipment;
      public bool Furniture;
      public bool Artifact;
      public bool Specialty;
      public bool Ticket;
    }

    /// <summary>
    /// Loops over fields until the stop marker. Each case checks the wire type before reading, so a
    /// mismatched field is skipped rather than misread.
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
                // Any int is accepted for MailNo; no uniqueness or range check is made here.
                MailNo = ip.ReadI32();
              }
              else
              {
                // A field 1 sent with another type is skipped, so on a new instance MailNo stays 0
                // and unflagged.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                MailRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.String)
              {
                // An arriving string is assigned even when it is empty, so the flag is set and
                // Write will send it back.
                Message = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I64)
              {
                // The I64 is taken as DateTime ticks and yields a DateTime of unspecified Kind;
                // for example, 0 gives DateTime.MinValue. A value below 0 or above
                // DateTime.MaxValue.Ticks makes the constructor throw, and the finally block still
                // lowers the depth.
                ExpireAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                // Coin, Crystal and Heart are plain 32-bit counts, and a negative number is kept
                // as received.
                Coin = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32)
              {
                Crystal = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32)
              {
                Heart = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.List)
              {
                {
                  // Each list case builds a new List before reading. A field repeated in the input
                  // therefore keeps only its last copy, and a zero-length list still ends up
                  // non-null with its flag set.
                  Stuff = new List<RewardItem>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    RewardItem _elem1 = new RewardItem();
                    // RewardItem reads its own nested struct, and the elements keep their wire
                    // order.
                    _elem1.Read(ip);
                    Stuff.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.List)
              {
                {
                  Equipment = new List<RewardItem>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    RewardItem _elem2 = new RewardItem();
                    _elem2.Read(ip);
                    Equipment.Add(_elem2);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.List)
              {
                {
                  Furniture = new List<RewardItem>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    RewardItem _elem3 = new RewardItem();
                    _elem3.Read(ip);
                    Furniture.Add(_elem3);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.List)
              {
                {
                  Artifact = new List<RewardItem>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    RewardItem _elem4 = new RewardItem();
                    _elem4.Read(ip);
                    Artifact.Add(_elem4);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == TType.List)
              {
                {
                  Specialty = new List<RewardItem>();
                  TList _list5 = ip.ReadListBegin();
                  for (int _i5 = 0; _i5 < _list5.Count; ++_i5)
                  {
                    RewardItem _elem5 = new RewardItem();
                    _elem5.Read(ip);
                    Specialty.Add(_elem5);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == TType.List)
              {
                {
                  Ticket = new List<RewardItem>();
                  TList _list6 = ip.ReadListBegin();
                  for (int _i6 = 0; _i6 < _list6.Count; ++_i6)
                  {
                    RewardItem _elem6 = new RewardItem();
                    _elem6.Read(ip);
                    Ticket.Add(_elem6);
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
              // Skipping unknown IDs lets this type read data that carries more fields than are
              // listed here.
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        // Lowered in finally, so an exception from a nested RewardItem or from the DateTime
        // constructor doesn't leave the depth raised.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("Mail");
        op.WriteStructBegin(struc);
        // The same TField is reused for every field, and each block sets all three of its members
        // before WriteFieldBegin.
        TField field = new TField();
        // Value fields depend on the flag alone: MailNo = 0 is still written if it was assigned,
        // and nothing is written if it was not.
        if (__isset.MailNo)
        {
          field.Name = "MailNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(MailNo);
          op.WriteFieldEnd();
        }
        if (__isset.MailRef)
        {
          field.Name = "MailRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(MailRef);
          op.WriteFieldEnd();
        }
        // Message needs both checks. Message = null raises the flag yet sends nothing, so the
        // reading side sees no field 3.
        if (Message != null && __isset.Message)
        {
          field.Name = "Message";
          field.Type = TType.String;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteString(Message);
          op.WriteFieldEnd();
        }
        // ExpireAt, like the other value fields, is written whenever it was assigned, including
        // default(DateTime), whose Ticks is 0.
        if (__isset.ExpireAt)
        {
          field.Name = "ExpireAt";
          field.Type = TType.I64;
          field.ID = 4;
          op.WriteFieldBegin(field);
          // Ticks counts 100-nanosecond intervals since DateTime.MinValue. Read feeds this number
          // back into the DateTime constructor, so the pair is symmetric except for Kind.
          op.WriteI64(ExpireAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.Coin)
        {
          field.Name = "Coin";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(Coin);
          op.WriteFieldEnd();
        }
        if (__isset.Crystal)
        {
          field.Name = "Crystal";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(Crystal);
          op.WriteFieldEnd();
        }
        if (__isset.Heart)
        {
          field.Name = "Heart";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(Heart);
          op.WriteFieldEnd();
        }
        if (Stuff != null && __isset.Stuff)
        {
          field.Name = "Stuff";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            // The element type is declared as Struct, and the count comes from Stuff.Count before
            // the loop, so the list must not change while it is written.
            op.WriteListBegin(new TList(TType.Struct, Stuff.Count));
            foreach (RewardItem _iter7 in Stuff)
            {
              // Each RewardItem writes itself into the open list.
              _iter7.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Fields 9 to 13 repeat the Stuff pattern with their own IDs. Changing an ID here without
        // changing the matching case in Read breaks the round trip.
        if (Equipment != null && __isset.Equipment)
        {
          field.Name = "Equipment";
          field.Type = TType.List;
          field.ID = 9;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Equipment.Count));
            foreach (RewardItem _iter8 in Equipment)
            {
              _iter8.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Furniture != null && __isset.Furniture)
        {
          field.Name = "Furniture";
          field.Type = TType.List;
          field.ID = 10;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Furniture.Count));
            foreach (RewardItem _iter9 in Furniture)
            {
              _iter9.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Artifact != null && __isset.Artifact)
        {
          field.Name = "Artifact";
          field.Type = TType.List;
          field.ID = 11;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Artifact.Count));
            foreach (RewardItem _iter10 in Artifact)
            {
              _iter10.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Specialty != null && __isset.Specialty)
        {
          field.Name = "Specialty";
          field.Type = TType.List;
          field.ID = 12;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Specialty.Count));
            foreach (RewardItem _iter11 in Specialty)
            {
              _iter11.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Ticket != null && __isset.Ticket)
        {
          field.Name = "Ticket";
          field.Type = TType.List;
          field.ID = 13;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Ticket.Count));
            foreach (RewardItem _iter12 in Ticket)
            {
              _iter12.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker ends the struct, and Read relies on it to leave its field loop.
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
