/*
 * Holds one record of seventeen int values (an ID, fifteen per-grade rates and a total) and moves
 * it to and from a Thrift protocol. Each property setter raises a matching flag in the private
 * Isset struct, and Write sends only flagged fields, so a value never assigned is left off the
 * wire while an assigned zero is still sent. Read walks the incoming fields until the Stop marker
 * and assigns through the same setters, so a record read in writes back exactly the fields that
 * arrived with the expected type. Field IDs run 1 for ID, 2 to 16 for Grade1Rate to Grade15Rate,
 * and 17 for GradeTotal.
 */
namespace QuavaRix.Blueprint
{
  /// <summary>
  /// gacha
  /// </summary>
  public class GachaGrade : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    /// <summary>
    /// Backing store for ID; it stays 0 until assigned or read, and that default is not written
    /// because its presence flag starts false.
    /// </summary>
    private int _ID;
    /// <summary>
    /// The fifteen rate fields are plain ints; nothing in this class checks their range or ties
    /// them to one another or to GradeTotal.
    /// </summary>
    private int _Grade1Rate;
    private int _Grade2Rate;
    private int _Grade3Rate;
    private int _Grade4Rate;
    private int _Grade5Rate;
    private int _Grade6Rate;
    private int _Grade7Rate;
    private int _Grade8Rate;
    private int _Grade9Rate;
    private int _Grade10Rate;
    private int _Grade11Rate;
    private int _Grade12Rate;
    private int _Grade13Rate;
    private int _Grade14Rate;
    private int _Grade15Rate;
    /// <summary>
    /// Kept as supplied; no member here derives it from the rate fields.
    /// </summary>
    private int _GradeTotal;

    /// <summary>
    /// Any assignment, including 0, marks ID present, so the next Write emits field 1.
    /// </summary>
    public int ID
    {
      // Returns the stored value even when its flag is false, so a never-set ID reads as 0.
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
    /// Setting a rate flags it for Write; GradeN travels as field N+1, so Grade1Rate is field 2 and
    /// Grade15Rate is field 16.
    /// </summary>
    public int Grade1Rate
    {
      get
      {
        return _Grade1Rate;
      }
      set
      {
        __isset.Grade1Rate = true;
        this._Grade1Rate = value;
      }
    }

    public int Grade2Rate
    {
      get
      {
        return _Grade2Rate;
      }
      set
      {
        __isset.Grade2Rate = true;
        this._Grade2Rate = value;
      }
    }

    public int Grade3Rate
    {
      get
      {
        return _Grade3Rate;
      }
      set
      {
        __isset.Grade3Rate = true;
        this._Grade3Rate = value;
      }
    }

    public int Grade4Rate
    {
      get
      {
        return _Grade4Rate;
      }
      set
      {
        __isset.Grade4Rate = true;
        this._Grade4Rate = value;
      }
    }

    public int Grade5Rate
    {
      get
      {
        return _Grade5Rate;
      }
      set
      {
        __isset.Grade5Rate = true;
        this._Grade5Rate = value;
      }
    }

    public int Grade6Rate
    {
      get
      {
        return _Grade6Rate;
      }
      set
      {
        __isset.Grade6Rate = true;
        this._Grade6Rate = value;
      }
    }

    public int Grade7Rate
    {
      get
      {
        return _Grade7Rate;
      }
      set
      {
        __isset.Grade7Rate = true;
        this._Grade7Rate = value;
      }
    }

    /// <summary>
    /// Maps to field 9 under the plus-one rule.
    /// </summary>
    public int Grade8Rate
    {
      get
      {
        return _Grade8Rate;
      }
      set
      {
        __isset.Grade8Rate = true;
        this._Grade8Rate = value;
      }
    }

    public int Grade9Rate
    {
      get
      {
        return _Grade9Rate;
      }
      set
      {
        __isset.Grade9Rate = true;
        this._Grade9Rate = value;
      }
    }

    public int Grade10Rate
    {
      get
      {
        return _Grade10Rate;
      }
      set
      {
        __isset.Grade10Rate = true;
        this._Grade10Rate = value;
      }
    }

    public int Grade11Rate
    {
      get
      {
        return _Grade11Rate;
      }
      set
      {
        __isset.Grade11Rate = true;
        this._Grade11Rate = value;
      }
    }

    public int Grade12Rate
    {
      get
      {
        return _Grade12Rate;
      }
      set
      {
        __isset.Grade12Rate = true;
        this._Grade12Rate = value;
      }
    }

    public int Grade13Rate
    {
      get
      {
        return _Grade13Rate;
      }
      set
      {
        __isset.Grade13Rate = true;
        this._Grade13Rate = value;
      }
    }

    public int Grade14Rate
    {
      get
      {
        return _Grade14Rate;
      }
      set
      {
        __isset.Grade14Rate = true;
        this._Grade14Rate = value;
      }
    }

    /// <summary>
    /// Highest rate property, sent as field 16.
    /// </summary>
    public int Grade15Rate
    {
      get
      {
        return _Grade15Rate;
      }
      set
      {
        __isset.Grade15Rate = true;
        this._Grade15Rate = value;
      }
    }

    /// <summary>
    /// Sent as field 17, the highest ID in this record.
    /// </summary>
    public int GradeTotal
    {
      get
      {
        return _GradeTotal;
      }
      set
      {
        __isset.GradeTotal = true;
        this._GradeTotal = value;
      }
    }


    /// <summary>
    /// One presence flag per property; a new instance starts with every flag false, and no member
    /// of this class clears a flag once raised.
    /// </summary>
    private Isset __isset;
    /// <summary>
    /// Private, so a caller can only raise a flag by assigning the matching property.
    /// </summary>
    private struct Isset
    {
      public bool ID;
      public bool Grade1Rate;
      public bool Grade2Rate;
      public bool Grade3Rate;
      public bool Grade4Rate;
      public bool Grade5Rate;
      public bool Grade6Rate;
      public bool Grade7Rate;
      public bool Grade8Rate;
      public bool Grade9Rate;
      public bool Grade10Rate;
      public bool Grade11Rate;
      public bool Grade12Rate;
      public bool Grade13Rate;
      public bool Grade14Rate;
      public bool Grade15Rate;
      public bool GradeTotal;
    }

    /// <summary>
    /// Fills this instance from ip; fields absent from the input keep their current values and
    /// flags, so reading into a reused instance merges with what it already held.
    /// </summary>
    public void Read(Thrift.Protocol.TProtocol ip)
    {
      // Counts this struct against the protocol's nesting limit; the finally block undoes the
      // count even if a read throws.
      ip.IncrementRecursionDepth();
      try
      {
        // Opens the struct before any field header can be read.
        ip.ReadStructBegin();
        // Loops once per incoming field; only a Stop header ends it.
        while (true)
        {
          // The header supplies the numeric ID that picks the property and the wire type that must
          // match before the value is read.
          Thrift.Protocol.TField field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop)
          {
            break;
          }
          // Matching uses the numeric ID only; the field name is not consulted.
          switch (field.ID)
          {
            case 1:
              // A field 1 of any type other than I32 is skipped, leaving ID and its flag
              // unchanged.
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                ID = ip.ReadI32();
              }
              else
              {
                // Skip consumes the value so the stream stays aligned on the next header.
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Field 2 carries Grade1Rate; each following case shifts by one in the same way.
            case 2:
              // A rate sent as I64 or any other non-I32 type is skipped rather than narrowed, so a
              // 64-bit rate never lands here.
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                Grade1Rate = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                Grade2Rate = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                Grade3Rate = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                Grade4Rate = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                Grade5Rate = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                Grade6Rate = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                Grade7Rate = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                Grade8Rate = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Field 10 fills Grade9Rate, one above its grade number.
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                Grade9Rate = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Field 11 fills Grade10Rate; the two-digit grades keep the same plus-one offset.
            case 11:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                Grade10Rate = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                Grade11Rate = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                Grade12Rate = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 14:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                Grade13Rate = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 15:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                Grade14Rate = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 16:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                Grade15Rate = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Field 17 carries GradeTotal after the last rate.
            case 17:
              if (field.Type == Thrift.Protocol.TType.I32)
              {
                GradeTotal = ip.ReadI32();
              }
              else
              {
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped whole, so input with extra fields still parses.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Ends every field, whether it was read or skipped, before the next header.
          ip.ReadFieldEnd();
        }
        // Reached only after the Stop header.
        ip.ReadStructEnd();
      }
      finally
      {
        // Runs on success and on exception, keeping the depth count balanced.
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Sends the flagged fields in ascending ID order, 1 to 17, then a Stop marker; with no flags
    /// set only the empty struct and its Stop are written.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol op)
    {
      // Mirrors the depth tracking in Read so nested writes count against the same limit.
      op.IncrementRecursionDepth();
      try
      {
        // The struct name is passed to the protocol; Read matches fields by ID, not by this name.
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("GachaGrade");
        op.WriteStructBegin(struc);
        // Flag checks, not values, decide what is sent: an ID explicitly set to 0 is written, an
        // unset one is not.
        if (__isset.ID)
        {
          // Each block builds its own header with name, I32 type and ID.
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "ID";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          // WriteFieldBegin precedes the value and WriteFieldEnd follows it; Read expects that
          // framing.
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (__isset.Grade1Rate)
        {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Grade1Rate";
          field.Type = Thrift.Protocol.TType.I32;
          // Must stay 2 to match the case that Read uses for Grade1Rate.
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(Grade1Rate);
          op.WriteFieldEnd();
        }
        if (__isset.Grade2Rate)
        {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Grade2Rate";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(Grade2Rate);
          op.WriteFieldEnd();
        }
        if (__isset.Grade3Rate)
        {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Grade3Rate";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(Grade3Rate);
          op.WriteFieldEnd();
        }
        if (__isset.Grade4Rate)
        {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Grade4Rate";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(Grade4Rate);
          op.WriteFieldEnd();
        }
        if (__isset.Grade5Rate)
        {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Grade5Rate";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(Grade5Rate);
          op.WriteFieldEnd();
        }
        if (__isset.Grade6Rate)
        {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Grade6Rate";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(Grade6Rate);
          op.WriteFieldEnd();
        }
        if (__isset.Grade7Rate)
        {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Grade7Rate";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteI32(Grade7Rate);
          op.WriteFieldEnd();
        }
        if (__isset.Grade8Rate)
        {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Grade8Rate";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteI32(Grade8Rate);
          op.WriteFieldEnd();
        }
        if (__isset.Grade9Rate)
        {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Grade9Rate";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          op.WriteFieldBegin(field);
          op.WriteI32(Grade9Rate);
          op.WriteFieldEnd();
        }
        if (__isset.Grade10Rate)
        {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Grade10Rate";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 11;
          op.WriteFieldBegin(field);
          op.WriteI32(Grade10Rate);
          op.WriteFieldEnd();
        }
        // Grade11Rate goes out as field 12, the ID that case 12 in Read expects.
        if (__isset.Grade11Rate)
        {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Grade11Rate";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 12;
          op.WriteFieldBegin(field);
          op.WriteI32(Grade11Rate);
          op.WriteFieldEnd();
        }
        if (__isset.Grade12Rate)
        {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Grade12Rate";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 13;
          op.WriteFieldBegin(field);
          op.WriteI32(Grade12Rate);
          op.WriteFieldEnd();
        }
        if (__isset.Grade13Rate)
        {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Grade13Rate";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 14;
          op.WriteFieldBegin(field);
          op.WriteI32(Grade13Rate);
          op.WriteFieldEnd();
        }
        if (__isset.Grade14Rate)
        {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Grade14Rate";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 15;
          op.WriteFieldBegin(field);
          op.WriteI32(Grade14Rate);
          op.WriteFieldEnd();
        }
        if (__isset.Grade15Rate)
        {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Grade15Rate";
          field.Type = Thrift.Protocol.TType.I32;
          // Field 16 is the last rate; GradeTotal follows as 17.
          field.ID = 16;
          op.WriteFieldBegin(field);
          op.WriteI32(Grade15Rate);
          op.WriteFieldEnd();
        }
        if (__isset.GradeTotal)
        {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "GradeTotal";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 17;
          op.WriteFieldBegin(field);
          op.WriteI32(GradeTotal);
          op.WriteFieldEnd();
        }
        // The Stop marker closes the field list; the loop in Read breaks on it.
        op.WriteFieldStop();
        // Closes the struct opened by WriteStructBegin.
        op.WriteStructEnd();
      }
      finally
      {
        // Balances the increment made at the start of Write.
        op.DecrementRecursionDepth();
      }
    }

  }
}
