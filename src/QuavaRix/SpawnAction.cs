/*
 * Holds up to eleven optional nested route structs, under Thrift field IDs 1 to 11, and serializes
 * them to and from a protocol. Each property setter records the assignment in the Isset struct.
 * Write emits a route only when it is both flagged and non-null, in ascending ID order, delegating
 * to that route's own Write. Read creates a fresh route object for each struct field it meets,
 * assigns it through the setter (which flags it) and lets the object decode its own contents.
 * Nothing here limits how many routes may be set at once, so Write emits every one that qualifies.
 */
namespace QuavaRix {
  [global::System.Serializable]
  public class SpawnAction : Thrift.Protocol.TBase {
    private global::QuavaRix.FurnitureSitRoute _FurnitureSit;
    private global::QuavaRix.FurnitureLieRoute _FurnitureLie;
    private global::QuavaRix.FurniturePlayRoute _FurniturePlay;
    private global::QuavaRix.FieldDecoSitRoute _FieldDecoSit;
    private global::QuavaRix.FieldDecoLieRoute _FieldDecoLie;
    private global::QuavaRix.FieldDecoPlayRoute _FieldDecoPlay;
    private global::QuavaRix.PondFishingRoute _PondFishingCast;
    private global::QuavaRix.UpdateStateRoute _UpdateState;
    private global::QuavaRix.FacilitySitRoute _FacilitySit;
    private global::QuavaRix.FacilityLieRoute _FacilityLie;
    private global::QuavaRix.FacilityPlayRoute _FacilityPlay;
    /// <summary>
    /// Starts all false. The flags distinguish a route that was assigned from one left at its
    /// default null.
    /// </summary>
    private Isset __isset;
    public FurnitureSitRoute FurnitureSit
    {
      get
      {
        return _FurnitureSit;
      }
      set
      {
        // Assigning null also raises the flag. Write still skips that route because of its
        // separate null check.
        __isset.FurnitureSit = true;
        this._FurnitureSit = value;
      }
    }

    public FurnitureLieRoute FurnitureLie
    {
      get
      {
        return _FurnitureLie;
      }
      set
      {
        __isset.FurnitureLie = true;
        this._FurnitureLie = value;
      }
    }

    public FurniturePlayRoute FurniturePlay
    {
      get
      {
        return _FurniturePlay;
      }
      set
      {
        __isset.FurniturePlay = true;
        this._FurniturePlay = value;
      }
    }

    public FieldDecoSitRoute FieldDecoSit
    {
      get
      {
        return _FieldDecoSit;
      }
      set
      {
        __isset.FieldDecoSit = true;
        this._FieldDecoSit = value;
      }
    }

    public FieldDecoLieRoute FieldDecoLie
    {
      get
      {
        return _FieldDecoLie;
      }
      set
      {
        __isset.FieldDecoLie = true;
        this._FieldDecoLie = value;
      }
    }

    public FieldDecoPlayRoute FieldDecoPlay
    {
      get
      {
        return _FieldDecoPlay;
      }
      set
      {
        __isset.FieldDecoPlay = true;
        this._FieldDecoPlay = value;
      }
    }

    public PondFishingRoute PondFishingCast
    {
      get
      {
        return _PondFishingCast;
      }
      set
      {
        __isset.PondFishingCast = true;
        this._PondFishingCast = value;
      }
    }

    public UpdateStateRoute UpdateState
    {
      get
      {
        return _UpdateState;
      }
      set
      {
        __isset.UpdateState = true;
        this._UpdateState = value;
      }
    }

    public FacilitySitRoute FacilitySit
    {
      get
      {
        return _FacilitySit;
      }
      set
      {
        __isset.FacilitySit = true;
        this._FacilitySit = value;
      }
    }

    public FacilityLieRoute FacilityLie
    {
      get
      {
        return _FacilityLie;
      }
      set
      {
        __isset.FacilityLie = true;
        this._FacilityLie = value;
      }
    }

    public FacilityPlayRoute FacilityPlay
    {
      get
      {
        return _FacilityPlay;
      }
      set
      {
        __isset.FacilityPlay = true;
        this._FacilityPlay = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Each nested route's Read increments the same counter, which lets the protocol bound how
      // deeply structs nest. The finally block undoes this level's increment even on failure.
      iprot.IncrementRecursionDepth();
      try
      {
        iprot.ReadStructBegin();
        while (true)
        {
          // The loop runs until the Stop field. Fields can arrive in any order, and a struct with
          // no fields leaves every route untouched.
          global::Thrift.Protocol.TField field = iprot.ReadFieldBegin();
          if (field.Type == global::Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Only a struct-typed field is accepted for a route. Any other wire type is skipped,
              // and the property keeps its earlier value.
              if (field.Type == global::Thrift.Protocol.TType.Struct) {
                // The property is assigned before the nested read, so the flag is already set if
                // that read throws. A duplicate field 1 replaces the earlier route object.
                FurnitureSit = new global::QuavaRix.FurnitureSitRoute();
                FurnitureSit.Read(iprot);
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == global::Thrift.Protocol.TType.Struct) {
                FurnitureLie = new global::QuavaRix.FurnitureLieRoute();
                FurnitureLie.Read(iprot);
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == global::Thrift.Protocol.TType.Struct) {
                FurniturePlay = new global::QuavaRix.FurniturePlayRoute();
                FurniturePlay.Read(iprot);
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == global::Thrift.Protocol.TType.Struct) {
                FieldDecoSit = new global::QuavaRix.FieldDecoSitRoute();
                FieldDecoSit.Read(iprot);
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == global::Thrift.Protocol.TType.Struct) {
                FieldDecoLie = new global::QuavaRix.FieldDecoLieRoute();
                FieldDecoLie.Read(iprot);
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == global::Thrift.Protocol.TType.Struct) {
                FieldDecoPlay = new global::QuavaRix.FieldDecoPlayRoute();
                FieldDecoPlay.Read(iprot);
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == global::Thrift.Protocol.TType.Struct) {
                // Field 7 is decoded into the PondFishingCast property using the PondFishingRoute
                // type.
                PondFishingCast = new global::QuavaRix.PondFishingRoute();
                PondFishingCast.Read(iprot);
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == global::Thrift.Protocol.TType.Struct) {
                UpdateState = new global::QuavaRix.UpdateStateRoute();
                UpdateState.Read(iprot);
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == global::Thrift.Protocol.TType.Struct) {
                FacilitySit = new global::QuavaRix.FacilitySitRoute();
                FacilitySit.Read(iprot);
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == global::Thrift.Protocol.TType.Struct) {
                FacilityLie = new global::QuavaRix.FacilityLieRoute();
                FacilityLie.Read(iprot);
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == global::Thrift.Protocol.TType.Struct) {
                FacilityPlay = new global::QuavaRix.FacilityPlayRoute();
                FacilityPlay.Read(iprot);
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              // IDs outside 1 to 11 are skipped whole, including any nested content.
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // ReadFieldEnd closes each field before the next header is read, whichever branch
          // handled it.
          iprot.ReadFieldEnd();
        }
        // Routes absent from the stream keep whatever values the object already had; Read does not
        // clear them.
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("SpawnAction");
        oprot.WriteStructBegin(struc);
        // Both conditions are needed: a route read from the wire or set to an object passes, a
        // route assigned null is skipped, and a route never assigned stays null and is skipped.
        if (FurnitureSit != null && __isset.FurnitureSit) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "FurnitureSit";
          field.Type = global::Thrift.Protocol.TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          // The route writes its own struct begin, fields and stop inside this field's envelope.
          FurnitureSit.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (FurnitureLie != null && __isset.FurnitureLie) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "FurnitureLie";
          field.Type = global::Thrift.Protocol.TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          FurnitureLie.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (FurniturePlay != null && __isset.FurniturePlay) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "FurniturePlay";
          field.Type = global::Thrift.Protocol.TType.Struct;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          FurniturePlay.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (FieldDecoSit != null && __isset.FieldDecoSit) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "FieldDecoSit";
          field.Type = global::Thrift.Protocol.TType.Struct;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          FieldDecoSit.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (FieldDecoLie != null && __isset.FieldDecoLie) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "FieldDecoLie";
          field.Type = global::Thrift.Protocol.TType.Struct;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          FieldDecoLie.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (FieldDecoPlay != null && __isset.FieldDecoPlay) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "FieldDecoPlay";
          field.Type = global::Thrift.Protocol.TType.Struct;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          FieldDecoPlay.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // The wire name and ID 7 must stay in step with the reader's case 7, because ID and type
        // are what the reader matches on.
        if (PondFishingCast != null && __isset.PondFishingCast) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "PondFishingCast";
          field.Type = global::Thrift.Protocol.TType.Struct;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          PondFishingCast.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (UpdateState != null && __isset.UpdateState) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "UpdateState";
          field.Type = global::Thrift.Protocol.TType.Struct;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          UpdateState.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (FacilitySit != null && __isset.FacilitySit) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "FacilitySit";
          field.Type = global::Thrift.Protocol.TType.Struct;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          FacilitySit.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (FacilityLie != null && __isset.FacilityLie) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "FacilityLie";
          field.Type = global::Thrift.Protocol.TType.Struct;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          FacilityLie.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (FacilityPlay != null && __isset.FacilityPlay) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "FacilityPlay";
          field.Type = global::Thrift.Protocol.TType.Struct;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          FacilityPlay.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // The stop marker closes the struct, even when no route was written, which produces an
        // empty struct.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        // Balances the increment made at the start of Write, including when a nested route's Write
        // throws.
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Holds one flag per route, in the same order as the field IDs 1 to 11.
    /// </summary>
    private struct Isset {
      public bool FurnitureSit;
      public bool FurnitureLie;
      public bool FurniturePlay;
      public bool FieldDecoSit;
      public bool FieldDecoLie;
      public bool FieldDecoPlay;
      public bool PondFishingCast;
      public bool UpdateState;
      public bool FacilitySit;
      public bool FacilityLie;
      public bool FacilityPlay;
    }
  }
}
