/*
 * Carries one entry of seven values (three integer sizes, three boolean reward flags and an
 * integer reference) and moves it to and from a Thrift protocol stream. Each property setter also
 * raises a matching flag in the private Isset struct. Write emits only the fields whose flag is
 * raised, so a value never assigned is left out rather than sent as zero or false. Read assigns
 * through the same setters, so after a read exactly the fields that arrived with a known ID and
 * the expected type are flagged, and will be written again.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FishBookItem : TBase
  {
    /// <summary>
    /// Declaration order matches wire IDs 1 to 7, so SizeGrade2 is ID 1 while SizeGrade1 is ID 4;
    /// the number in a property name does not give its ID.
    /// </summary>
    private int _SizeGrade2;
    private bool _RewardGrade1;
    private bool _RewardGrade2;
    private int _SizeGrade1;
    private int _SizeGrade3;
    private bool _RewardGrade3;
    private int _FishRef;

    public int SizeGrade2
    {
      get
      {
        return _SizeGrade2;
      }
      // Any assignment marks the field as set, even assigning 0 or false, so an explicit default
      // is still written; nothing in this class ever clears a flag once raised.
      set
      {
        __isset.SizeGrade2 = true;
        this._SizeGrade2 = value;
      }
    }

    public bool RewardGrade1
    {
      get
      {
        return _RewardGrade1;
      }
      set
      {
        __isset.RewardGrade1 = true;
        this._RewardGrade1 = value;
      }
    }

    public bool RewardGrade2
    {
      get
      {
        return _RewardGrade2;
      }
      set
      {
        __isset.RewardGrade2 = true;
        this._RewardGrade2 = value;
      }
    }

    public int SizeGrade1
    {
      get
      {
        return _SizeGrade1;
      }
      set
      {
        __isset.SizeGrade1 = true;
        this._SizeGrade1 = value;
      }
    }

    public int SizeGrade3
    {
      get
      {
        return _SizeGrade3;
      }
      set
      {
        __isset.SizeGrade3 = true;
        this._SizeGrade3 = value;
      }
    }

    public bool RewardGrade3
    {
      get
      {
        return _RewardGrade3;
      }
      set
      {
        __isset.RewardGrade3 = true;
        this._RewardGrade3 = value;
      }
    }

    public int FishRef
    {
      get
      {
        return _FishRef;
      }
      set
      {
        __isset.FishRef = true;
        this._FishRef = value;
      }
    }

    /// <summary>
    /// The default struct value leaves all seven flags false, so a new instance writes an empty
    /// struct containing only the stop marker.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool SizeGrade2;
      public bool RewardGrade1;
      public bool RewardGrade2;
      public bool SizeGrade1;
      public bool SizeGrade3;
      public bool RewardGrade3;
      public bool FishRef;
    }

    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally so the protocol's nesting depth counter stays
      // balanced even if a read throws.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          // The loop reads field headers until the stop marker; fields may arrive in any order and
          // each is matched by its ID alone.
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A known ID with an unexpected wire type is skipped rather than read, leaving the
              // property and its set flag unchanged.
              if (field.Type == TType.I32)
              {
                SizeGrade2 = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Bool)
              {
                RewardGrade1 = ip.ReadBool();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Bool)
              {
                RewardGrade2 = ip.ReadBool();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                SizeGrade1 = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                SizeGrade3 = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.Bool)
              {
                RewardGrade3 = ip.ReadBool();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32)
              {
                FishRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown IDs are consumed and discarded, so they are not kept for a later Write.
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
        TStruct struc = new TStruct("FishBookItem");
        op.WriteStructBegin(struc);
        // A single TField is reused for every field; each block overwrites Name, Type and ID
        // before WriteFieldBegin.
        TField field = new TField();
        // Fields are written in ID order 1 to 7. For example, an instance with only FishRef = 42
        // assigned writes one I32 field with ID 7 and then the stop marker.
        if (__isset.SizeGrade2)
        {
          field.Name = "SizeGrade2";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SizeGrade2);
          op.WriteFieldEnd();
        }
        if (__isset.RewardGrade1)
        {
          field.Name = "RewardGrade1";
          field.Type = TType.Bool;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteBool(RewardGrade1);
          op.WriteFieldEnd();
        }
        if (__isset.RewardGrade2)
        {
          field.Name = "RewardGrade2";
          field.Type = TType.Bool;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteBool(RewardGrade2);
          op.WriteFieldEnd();
        }
        if (__isset.SizeGrade1)
        {
          field.Name = "SizeGrade1";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(SizeGrade1);
          op.WriteFieldEnd();
        }
        if (__isset.SizeGrade3)
        {
          field.Name = "SizeGrade3";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(SizeGrade3);
          op.WriteFieldEnd();
        }
        if (__isset.RewardGrade3)
        {
          field.Name = "RewardGrade3";
          field.Type = TType.Bool;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteBool(RewardGrade3);
          op.WriteFieldEnd();
        }
        if (__isset.FishRef)
        {
          field.Name = "FishRef";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(FishRef);
          op.WriteFieldEnd();
        }
        // The stop marker ends the field list; the field loop in Read relies on it to terminate.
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
