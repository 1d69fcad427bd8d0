/*
 * Carries the reply to a contest reward collection: an enum Result code plus lists of avatar
 * fishing, fame and avatar level change records, read from and written to a Thrift protocol. Each
 * setter records presence in the Isset flags. Write emits a field only when its flag is set, and a
 * list must also be non-null. Read loops over incoming fields until the stop marker, matches each
 * on both ID and wire type, fills the properties through the same setters, and skips the rest, all
 * inside a recursion-depth increment and decrement.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingContestRewardCollectAck : AckBase, TBase
  {
    /// <summary>
    /// Holds the enum's zero value until assigned; being a value type, its presence in the output
    /// depends only on its flag.
    /// </summary>
    private PondFishingContestResult _Result;
    private List<AvatarFishingChangeBase> _AvatarFishingChangeList;
    private List<FameChangeBase> _FameChangeList;
    /// <summary>
    /// Typed as AvatarLevelChangeBase but sent under the field name LevelChangeList with ID 4.
    /// </summary>
    private List<AvatarLevelChangeBase> _LevelChangeList;

    public PondFishingContestResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // The flag is set on every assignment, so an explicitly assigned default Result is still
        // written, and a list assigned null is flagged but then skipped by Write.
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<AvatarFishingChangeBase> AvatarFishingChangeList
    {
      get
      {
        return _AvatarFishingChangeList;
      }
      set
      {
        __isset.AvatarFishingChangeList = true;
        this._AvatarFishingChangeList = value;
      }
    }

    public List<FameChangeBase> FameChangeList
    {
      get
      {
        return _FameChangeList;
      }
      set
      {
        __isset.FameChangeList = true;
        this._FameChangeList = value;
      }
    }

    public List<AvatarLevelChangeBase> LevelChangeList
    {
      get
      {
        return _LevelChangeList;
      }
      set
      {
        __isset.LevelChangeList = true;
        this._LevelChangeList = value;
      }
    }

    /// <summary>
    /// Read sets these flags but never clears them, so a reused instance keeps earlier fields that
    /// a new message omits.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool AvatarFishingChangeList;
      public bool FameChangeList;
      public bool LevelChangeList;
    }

    public void Read(TProtocol ip)
    {
      // The finally block pairs this increment with a decrement even when a nested element read
      // throws, keeping the protocol's depth count balanced.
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
              // A field 1 with a wire type other than I32 is skipped, and Result keeps whatever it
              // held before.
              if (field.Type == TType.I32)
              {
                // The cast stores any 32-bit value, named enum member or not.
                Result = (PondFishingContestResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List)
              {
                {
                  AvatarFishingChangeList = new List<AvatarFishingChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // Loop length comes from the wire header; for example, a count of 2 reads two
                  // AvatarFishingChangeBase structs, each through its own Read.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    AvatarFishingChangeBase _elem1 = new AvatarFishingChangeBase();
                    _elem1.Read(ip);
                    AvatarFishingChangeList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List)
              {
                {
                  FameChangeList = new List<FameChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    FameChangeBase _elem2 = new FameChangeBase();
                    _elem2.Read(ip);
                    FameChangeList.Add(_elem2);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.List)
              {
                {
                  // Replacing the list through the setter means a repeated field 4 keeps only its
                  // last occurrence's elements.
                  LevelChangeList = new List<AvatarLevelChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    AvatarLevelChangeBase _elem3 = new AvatarLevelChangeBase();
                    _elem3.Read(ip);
                    LevelChangeList.Add(_elem3);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are consumed according to their wire type, so the stream stays aligned
            // on the next field header.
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
        TStruct struc = new TStruct("PondFishingContestRewardCollectAck");
        op.WriteStructBegin(struc);
        // The single TField is reused; each block resets Name, Type and ID before WriteFieldBegin
        // so that no value carries over from the previous field.
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // The null check covers a list explicitly set to null, which is flagged but has no
        // elements or Count to write.
        if (AvatarFishingChangeList != null && __isset.AvatarFishingChangeList)
        {
          field.Name = "AvatarFishingChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, AvatarFishingChangeList.Count));
            foreach (AvatarFishingChangeBase _iter4 in AvatarFishingChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FameChangeList != null && __isset.FameChangeList)
        {
          field.Name = "FameChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FameChangeList.Count));
            foreach (FameChangeBase _iter5 in FameChangeList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (LevelChangeList != null && __isset.LevelChangeList)
        {
          field.Name = "LevelChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            // The header count is taken before enumeration; if the list changes mid-write, the
            // foreach throws rather than letting the count and elements disagree.
            op.WriteListBegin(new TList(TType.Struct, LevelChangeList.Count));
            foreach (AvatarLevelChangeBase _iter6 in LevelChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker closes this struct's field sequence, ending the reader's field loop at
        // the right place.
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
