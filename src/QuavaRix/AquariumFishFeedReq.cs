/*
 * Carries one FishHabitat value as field 1 of a Thrift struct, sent as an i32, and derives from
 * ReqBase. Setting Habitat flags it in __isset; Write emits the field only when flagged, and Read
 * sets it through the property, so a received field is also flagged for writing back.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AquariumFishFeedReq : ReqBase, TBase
  {
    private QuavaRix.Blueprint.FishHabitat _Habitat;

    public QuavaRix.Blueprint.FishHabitat Habitat
    {
      get
      {
        return _Habitat;
      }
      set
      {
        __isset.Habitat = true;
        this._Habitat = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Habitat;
    }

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
                // The enum cast does no range check, so any 32-bit value on the wire is accepted,
                // including numbers that match no named FishHabitat member.
                Habitat = (QuavaRix.Blueprint.FishHabitat)ip.ReadI32();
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
        TStruct struc = new TStruct("AquariumFishFeedReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Assigning the enum's default value still counts as set, so it is written; only never
        // assigning Habitat leaves the struct empty.
        if (__isset.Habitat)
        {
          field.Name = "Habitat";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Habitat);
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
