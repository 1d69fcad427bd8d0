/*
 * Groups three optional nested change records under field IDs 1 to 3 of a Thrift struct: one for
 * level, one for experience and one for reward level. Read builds a fresh nested object for each
 * struct field it meets and passes the same protocol to that object's own Read. Write does the
 * reverse, calling each nested Write between field markers. Each nesting level calls
 * IncrementRecursionDepth once more, so the protocol's depth counter rises with every nested
 * struct. A member is written only when its flag is set and it is not null.
 */
using Thrift.Protocol;

namespace QuavaRix
{

  public class AvatarLevelChangeBase : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private AvatarLevelChangeLevel _AvatarLevelChangeLevel;
    private AvatarLevelChangeExp _AvatarLevelChangeExp;
    private AvatarLevelChangeReward _AvatarLevelChangeReward;
    /// <summary>
    /// The setters set a flag even when null is assigned, which is why Write also checks each
    /// member for null.
    /// </summary>
    private Isset __isset;

    public AvatarLevelChangeBase()
    {
    }

    public AvatarLevelChangeLevel AvatarLevelChangeLevel
    {
      get
      {
        return _AvatarLevelChangeLevel;
      }
      set
      {
        __isset.AvatarLevelChangeLevel = true;
        this._AvatarLevelChangeLevel = value;
      }
    }

    public AvatarLevelChangeExp AvatarLevelChangeExp
    {
      get
      {
        return _AvatarLevelChangeExp;
      }
      set
      {
        __isset.AvatarLevelChangeExp = true;
        this._AvatarLevelChangeExp = value;
      }
    }

    public AvatarLevelChangeReward AvatarLevelChangeReward
    {
      get
      {
        return _AvatarLevelChangeReward;
      }
      set
      {
        __isset.AvatarLevelChangeReward = true;
        this._AvatarLevelChangeReward = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A new instance is created each time this field appears, so a repeated field ID 1
                // replaces the earlier object rather than merging into it.
                this.AvatarLevelChangeLevel = new AvatarLevelChangeLevel();
                this.AvatarLevelChangeLevel.Read(ip);
              } else { 
                // When the field is not a struct, Skip consumes its whole value, so the next
                // ReadFieldBegin starts at the right position in the stream.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                this.AvatarLevelChangeExp = new AvatarLevelChangeExp();
                this.AvatarLevelChangeExp.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                this.AvatarLevelChangeReward = new AvatarLevelChangeReward();
                this.AvatarLevelChangeReward.Read(ip);
              } else { 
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

    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AvatarLevelChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A property that was assigned null fails this check and is left out of the stream
        // entirely, so it is never dereferenced.
        if ((__isset.AvatarLevelChangeLevel) && (this.AvatarLevelChangeLevel != null)) {
          field.Name = "AvatarLevelChangeLevel";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The nested Write emits its own struct begin, its fields and its stop marker inside
          // this field, between WriteFieldBegin and WriteFieldEnd.
          this.AvatarLevelChangeLevel.Write(op);
          op.WriteFieldEnd();
        }
        if ((__isset.AvatarLevelChangeExp) && (this.AvatarLevelChangeExp != null)) {
          field.Name = "AvatarLevelChangeExp";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          this.AvatarLevelChangeExp.Write(op);
          op.WriteFieldEnd();
        }
        if ((__isset.AvatarLevelChangeReward) && (this.AvatarLevelChangeReward != null)) {
          field.Name = "AvatarLevelChangeReward";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          this.AvatarLevelChangeReward.Write(op);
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

    private struct Isset
    {
      public bool AvatarLevelChangeLevel;
      public bool AvatarLevelChangeExp;
      public bool AvatarLevelChangeReward;
    }

  }

} // QuavaRix
