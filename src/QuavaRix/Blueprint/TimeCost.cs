/*
 * Holds up to nine numeric values, a crystal amount and several time values, and converts them to
 * and from a Thrift stream. Each setter flags its field in Isset. Read fills fields by ID through
 * those setters and skips unknown IDs and mismatched wire types. Write emits only flagged fields
 * in ID order, followed by a Stop marker. Nothing here checks ranges or converts units, so values
 * pass through exactly as stored.
 */
namespace QuavaRix.Blueprint
{
  public class TimeCost : Thrift.Protocol.TBase
  {
    private  int _Crystal;
    private  int _ProductionTime;
    private  int _BuildTime;
    /// <summary>
    /// This is the only 16-bit field, limited to -32768 to 32767. Read accepts it only with the I16
    /// wire type.
    /// </summary>
    private  short _BoardOrderWaitingTime;
    private  int _LetterTime;
    private  int _RandomBoxTime;
    private  int _PondFishingTokenTime;
    private  int _SpecialtyMakerHandCoolTime;
    private  int _DwellerOrderTime;

    /// <summary>
    /// All flags start false, and only the setters set them. Nothing here clears a flag, so once a
    /// field is assigned it is always written. That holds even when the assigned value is 0.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Crystal;
      public bool ProductionTime;
      public bool BuildTime;
      public bool BoardOrderWaitingTime;
      public bool LetterTime;
      public bool RandomBoxTime;
      public bool PondFishingTokenTime;
      public bool SpecialtyMakerHandCoolTime;
      public bool DwellerOrderTime;
    }

    /// <summary>
    /// Assigning 0 here still flags the field, so Write sends an explicit 0 rather than leaving the
    /// field out.
    /// </summary>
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

    public int ProductionTime
    {
      get
      {
        return _ProductionTime;
      }
      set
      {
        __isset.ProductionTime = true;
        this._ProductionTime = value;
      }
    }

    public int BuildTime
    {
      get
      {
        return _BuildTime;
      }
      set
      {
        __isset.BuildTime = true;
        this._BuildTime = value;
      }
    }

    public short BoardOrderWaitingTime
    {
      get
      {
        return _BoardOrderWaitingTime;
      }
      set
      {
        __isset.BoardOrderWaitingTime = true;
        this._BoardOrderWaitingTime = value;
      }
    }

    public int LetterTime
    {
      get
      {
        return _LetterTime;
      }
      set
      {
        __isset.LetterTime = true;
        this._LetterTime = value;
      }
    }

    public int RandomBoxTime
    {
      get
      {
        return _RandomBoxTime;
      }
      set
      {
        __isset.RandomBoxTime = true;
        this._RandomBoxTime = value;
      }
    }

    public int PondFishingTokenTime
    {
      get
      {
        return _PondFishingTokenTime;
      }
      set
      {
        __isset.PondFishingTokenTime = true;
        this._PondFishingTokenTime = value;
      }
    }

    public int SpecialtyMakerHandCoolTime
    {
      get
      {
        return _SpecialtyMakerHandCoolTime;
      }
      set
      {
        __isset.SpecialtyMakerHandCoolTime = true;
        this._SpecialtyMakerHandCoolTime = value;
      }
    }

    public int DwellerOrderTime
    {
      get
      {
        return _DwellerOrderTime;
      }
      set
      {
        __isset.DwellerOrderTime = true;
        this._DwellerOrderTime = value;
      }
    }






    /// <summary>
    /// Reads fields in any order until the Stop marker. Flags and values are not reset first, so
    /// fields absent from the input keep whatever a reused instance already held.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Counts nesting on the protocol so its recursion limit applies. The finally block undoes
      // the count even when a read throws.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // The Stop marker is the only way out of this loop.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // Matching is by ID alone. A repeated ID overwrites the earlier value.
          switch (field.ID)
          {
            case 1:
              // On a wire type mismatch the value is skipped rather than misread, which keeps the
              // stream aligned and leaves the field unflagged.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Crystal = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ProductionTime = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                BuildTime = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              // For example, field 4 sent as I32 fails this check and is skipped.
              // BoardOrderWaitingTime then stays 0 with its flag false, and Write omits it.
              if (field.Type == Thrift.Protocol.TType.I16) {
                BoardOrderWaitingTime = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                LetterTime = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                RandomBoxTime = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                PondFishingTokenTime = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.I32) {
                SpecialtyMakerHandCoolTime = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I32) {
                DwellerOrderTime = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Any ID outside 1 to 9 is skipped, so input carrying extra fields still reads.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Closes the field framing for each field, including skipped ones.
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
    /// Writes only flagged fields, in ascending ID order, then Stop. The IDs and wire types must
    /// match Read's cases, or the field is lost on a round trip.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TimeCost");
        oprot.WriteStructBegin(struc);
        // The same TField is reused. Each block sets its name, type and ID before WriteFieldBegin,
        // so new fields need all three set.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.Crystal) {
          field.Name = "Crystal";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Crystal);
          oprot.WriteFieldEnd();
        }
        if (__isset.ProductionTime) {
          field.Name = "ProductionTime";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ProductionTime);
          oprot.WriteFieldEnd();
        }
        if (__isset.BuildTime) {
          field.Name = "BuildTime";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(BuildTime);
          oprot.WriteFieldEnd();
        }
        if (__isset.BoardOrderWaitingTime) {
          field.Name = "BoardOrderWaitingTime";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          // Written as I16 to match the check Read applies to field 4.
          oprot.WriteI16(BoardOrderWaitingTime);
          oprot.WriteFieldEnd();
        }
        if (__isset.LetterTime) {
          field.Name = "LetterTime";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(LetterTime);
          oprot.WriteFieldEnd();
        }
        if (__isset.RandomBoxTime) {
          field.Name = "RandomBoxTime";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(RandomBoxTime);
          oprot.WriteFieldEnd();
        }
        if (__isset.PondFishingTokenTime) {
          field.Name = "PondFishingTokenTime";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(PondFishingTokenTime);
          oprot.WriteFieldEnd();
        }
        if (__isset.SpecialtyMakerHandCoolTime) {
          field.Name = "SpecialtyMakerHandCoolTime";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(SpecialtyMakerHandCoolTime);
          oprot.WriteFieldEnd();
        }
        if (__isset.DwellerOrderTime) {
          field.Name = "DwellerOrderTime";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(DwellerOrderTime);
          oprot.WriteFieldEnd();
        }
        // The Stop marker is what ends the receiving side's field loop in Read.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }
  }

}
