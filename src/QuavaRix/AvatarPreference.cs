/*
 * Pairs a preference kind, an enum sent as I32, with an on/off flag sent as a Thrift bool. Setters
 * record which of the two has been assigned, and Write emits only those. Read casts the incoming
 * integer straight to the enum and fills the flag from field 2.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarPreference : TBase
  {
    private QuavaRix.Blueprint.AvatarPreferenceType _Type;
    private bool _Active;

    public QuavaRix.Blueprint.AvatarPreferenceType Type
    {
      get
      {
        return _Type;
      }
      set
      {
        __isset.Type = true;
        this._Type = value;
      }
    }

    public bool Active
    {
      get
      {
        return _Active;
      }
      set
      {
        __isset.Active = true;
        this._Active = value;
      }
    }

    /// <summary>
    /// Lets Write tell an Active deliberately set to false apart from an Active never assigned,
    /// which is also false.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Type;
      public bool Active;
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
                // The cast accepts any int, so a number with no named member in the enum is kept
                // as is rather than rejected.
                Type = (QuavaRix.Blueprint.AvatarPreferenceType)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // Field 2 must arrive as Bool. A field 2 of any other type is skipped and Active
              // stays unset.
              if (field.Type == TType.Bool)
              {
                Active = ip.ReadBool();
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
        // Runs whether or not Read throws, so the protocol's depth count returns to where it
        // started.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AvatarPreference");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Type)
        {
          field.Name = "Type";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The enum goes out as its underlying integer, matching the cast in Read.
          op.WriteI32((int)Type);
          op.WriteFieldEnd();
        }
        if (__isset.Active)
        {
          field.Name = "Active";
          field.Type = TType.Bool;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteBool(Active);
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
