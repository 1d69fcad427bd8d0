/*
 * Defines Thrift message structs: page-number and avatar-id requests, result-code acknowledgements
 * carrying nested structs or lists, an avatar summary, and furniture change records. Each class
 * keeps a private Isset struct whose flags its property setters raise. Write emits only fields
 * whose flag is raised and, for references, that are non-null, so unassigned values never reach
 * the wire. Read loops over incoming fields until the Stop marker and dispatches on field ID and
 * wire type through the same setters, skipping unknown IDs and mismatched types. Nested structs
 * and list elements go through their own Read and Write, and every Read and Write brackets its
 * work with the protocol's recursion-depth counter.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// Request with an optional 16-bit page number as field 1. A page number of 0 assigned through
  /// the property is still sent, while one never assigned is left out, so the receiver can tell the
  /// two apart.
  /// </summary>
  public class FriendPaperReq : ReqBase, TBase
  {
    private short _PageNo;
    /// <summary>
    /// Records which properties were assigned. Write consults these flags instead of comparing
    /// values to defaults, which is what keeps an explicit zero distinct from an absent value.
    /// </summary>
    private Isset __isset;

    public short PageNo
    {
      get
      {
        return _PageNo;
      }
      set
      {
        // The flag is raised on every assignment and nothing in this class clears it, so once set
        // the field is written on every later Write.
        __isset.PageNo = true;
        this._PageNo = value;
      }
    }


    public void Read (TProtocol ip)
    {
      // Counts nesting depth on the shared protocol object. The finally block undoes the increment
      // even when a read throws, keeping the counter balanced for any enclosing struct that is
      // still reading.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Fields may arrive in any order and may repeat; a repeated ID simply overwrites the
        // earlier value through the setter.
        while (true)
        {
          field = ip.ReadFieldBegin();
          // The Stop marker is the only exit from this loop, so a sender must always end the
          // struct with it.
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // The wire type is checked as well as the ID: a field 1 that arrives with another
              // type is skipped rather than misread, leaving PageNo unassigned and its flag down.
              if (field.Type == TType.I16) {
                PageNo = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped whole, including any nested content, so a sender with extra
            // fields still parses here.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Reading into an existing object keeps values from earlier reads for any field absent
          // from this input, because nothing resets them first.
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
        // The struct and field names are handed to the protocol; whether they appear on the wire
        // depends on which protocol is in use.
        TStruct struc = new TStruct("FriendPaperReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Example: new FriendPaperReq() with nothing assigned writes only the Stop marker, and the
        // receiver sees PageNo as 0 with its flag down.
        if (__isset.PageNo) {
          field.Name = "PageNo";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(PageNo);
          op.WriteFieldEnd();
        }
        // Readers loop until this marker, so it must follow the last field even when no field was
        // written.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// A new instance starts with every flag false.
    /// </summary>
    private struct Isset {
      public bool PageNo;
    }

  }

}
namespace QuavaRix
{
  /// <summary>
  /// Summary of one avatar: 64-bit id, nickname, 16-bit level value and last login time as fields 1
  /// to 4. It appears as a list element in FriendRecommendationListAck and as a single nested
  /// struct in FriendSearchAck.
  /// </summary>
  public class FriendRecommendation : TBase
  {
    private long _AvatarId;
    private string _Nickname;
    private short _LevelPoint;
    /// <summary>
    /// Carried on the wire as the DateTime tick count in an I64 field, so both ends must share that
    /// convention.
    /// </summary>
    private DateTime _LastLoginAt;
    private Isset __isset;

    public long AvatarId
    {
      get
      {
        return _AvatarId;
      }
      set
      {
        __isset.AvatarId = true;
        this._AvatarId = value;
      }
    }

    public string Nickname
    {
      get
      {
        return _Nickname;
      }
      set
      {
        __isset.Nickname = true;
        this._Nickname = value;
      }
    }

    public short LevelPoint
    {
      get
      {
        return _LevelPoint;
      }
      set
      {
        __isset.LevelPoint = true;
        this._LevelPoint = value;
      }
    }

    public DateTime LastLoginAt
    {
      get
      {
        return _LastLoginAt;
      }
      set
      {
        __isset.LastLoginAt = true;
        this._LastLoginAt = value;
      }
    }


    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          // Each case checks the wire type against the declared one; on a mismatch the value is
          // skipped and the property stays unassigned.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I64) {
                AvatarId = ip.ReadI64();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                // Assigned through the setter, so a nickname that arrives empty on the wire still
                // raises the flag on this side.
                Nickname = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I16) {
                LevelPoint = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I64) {
                // The tick count is rebuilt with new DateTime(long), so Kind comes back
                // Unspecified whatever it was on the sender. A tick value outside DateTime's range
                // makes the constructor throw, which aborts the whole Read after the finally
                // restores the depth counter.
                LastLoginAt = new DateTime(ip.ReadI64());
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FriendRecommendation");
        op.WriteStructBegin(struc);
        // One TField object is reused for every field; each block sets Name, Type and ID before
        // WriteFieldBegin so nothing carries over from the previous field.
        TField field = new TField();
        // An assigned id of 0 is still written; only the flag decides.
        if (__isset.AvatarId) {
          field.Name = "AvatarId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(AvatarId);
          op.WriteFieldEnd();
        }
        // Null and empty nicknames are both left out, so an empty nickname assigned here arrives
        // as null with the flag down on the other side.
        if (__isset.Nickname && !string.IsNullOrEmpty(Nickname)) {
          field.Name = "Nickname";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(Nickname);
          op.WriteFieldEnd();
        }
        if (__isset.LevelPoint) {
          field.Name = "LevelPoint";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(LevelPoint);
          op.WriteFieldEnd();
        }
        if (__isset.LastLoginAt) {
          field.Name = "LastLoginAt";
          field.Type = TType.I64;
          field.ID = 4;
          op.WriteFieldBegin(field);
          // Only the raw tick count is written; DateTime.Kind is not carried, so a UTC time and a
          // local time with equal ticks look identical on the wire.
          op.WriteI64(LastLoginAt.Ticks);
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

    /// <summary>
    /// One flag per property; the flags decide what Write sends, independent of the stored values.
    /// </summary>
    private struct Isset {
      public bool AvatarId;
      public bool Nickname;
      public bool LevelPoint;
      public bool LastLoginAt;
    }

  }

}
namespace QuavaRix
{
  /// <summary>
  /// Response holding a FriendResult code as an I32 in field 1 and a list of FriendRecommendation
  /// structs in field 2.
  /// </summary>
  public class FriendRecommendationListAck : AckBase, TBase
  {
    private FriendResult _Result;
    private List<FriendRecommendation> _RecommendationList;
    private Isset __isset;

    public FriendResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<FriendRecommendation> RecommendationList
    {
      get
      {
        return _RecommendationList;
      }
      set
      {
        __isset.RecommendationList = true;
        this._RecommendationList = value;
      }
    }


    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                // The cast accepts any 32-bit value, so a code with no named FriendResult member
                // arrives as an unnamed enum value rather than an error.
                Result = (FriendResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A new list replaces any earlier one, so reading into a reused object does not
                  // append to previous entries.
                  RecommendationList = new List<FriendRecommendation>();
                  // The list header supplies the element count, and the loop reads exactly that
                  // many structs, each through FriendRecommendation.Read on the same protocol and
                  // depth counter.
                  TList _list6 = ip.ReadListBegin();
                  for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                  {
                    FriendRecommendation _elem8 = new FriendRecommendation();
                    _elem8 = new FriendRecommendation();
                    _elem8.Read(ip);
                    RecommendationList.Add(_elem8);
                  }
                  // Closes the list after exactly the declared number of elements has been
                  // consumed.
                  ip.ReadListEnd();
                }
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FriendRecommendationListAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Null or never-assigned lists are omitted, and the Count check drops empty ones too: an
        // assigned list with 0 items writes no field 2, so the receiver gets RecommendationList
        // null with its flag down rather than an empty list.
        if (RecommendationList != null && __isset.RecommendationList) {
          if (RecommendationList.Count > 0) {
            field.Name = "RecommendationList";
            field.Type = TType.List;
            field.ID = 2;
            op.WriteFieldBegin(field);
            {
              // The header declares Struct elements and the count; for example, 3 recommendations
              // write a header of (Struct, 3) followed by three nested structs, each closed by its
              // own Stop marker.
              op.WriteListBegin(new TList(TType.Struct, RecommendationList.Count));
              foreach (FriendRecommendation _iter9 in RecommendationList)
              {
                // A null entry in the list throws NullReferenceException here, after the header
                // has already been written.
                _iter9.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool Result;
      public bool RecommendationList;
    }

  }

}
namespace QuavaRix
{
  /// <summary>
  /// Request with no fields: Write emits an empty struct and Read skips every field it meets.
  /// </summary>
  public class FriendRecommendationListReq : ReqBase, TBase
  {
    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            // With no cases, every incoming field is skipped, so fields from a sender that defines
            // some are tolerated and discarded.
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
        TStruct struc = new TStruct("FriendRecommendationListReq");
        op.WriteStructBegin(struc);
        // Only the Stop marker is written, which readers need to end the empty struct.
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
namespace QuavaRix
{
  /// <summary>
  /// Response with a FriendResult code in field 1 and a list of FriendChangeBase structs in field
  /// 2, read and written the same way as the recommendation list response.
  /// </summary>
  public class FriendRemoveAck : AckBase, TBase
  {
    private FriendResult _Result;
    private List<FriendChangeBase> _FriendChangeList;
    private Isset __isset;

    public FriendResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<FriendChangeBase> FriendChangeList
    {
      get
      {
        return _FriendChangeList;
      }
      set
      {
        __isset.FriendChangeList = true;
        this._FriendChangeList = value;
      }
    }


    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                // Same raw enum cast as the other acknowledgements; an unnamed code is kept as is.
                Result = (FriendResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A fresh list replaces any earlier one, and each entry is parsed by
                  // FriendChangeBase's own Read from the same protocol.
                  FriendChangeList = new List<FriendChangeBase>();
                  TList _list10 = ip.ReadListBegin();
                  for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
                  {
                    FriendChangeBase _elem12 = new FriendChangeBase();
                    _elem12 = new FriendChangeBase();
                    _elem12.Read(ip);
                    FriendChangeList.Add(_elem12);
                  }
                  ip.ReadListEnd();
                }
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FriendRemoveAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Null, unassigned or empty lists produce no field 2, so the receiver sees
        // FriendChangeList null in all three cases.
        if (FriendChangeList != null && __isset.FriendChangeList) {
          if (FriendChangeList.Count > 0) {
            field.Name = "FriendChangeList";
            field.Type = TType.List;
            field.ID = 2;
            op.WriteFieldBegin(field);
            {
              // The header is written with the current Count; modifying the list from elsewhere
              // during this loop would throw from the enumerator.
              op.WriteListBegin(new TList(TType.Struct, FriendChangeList.Count));
              foreach (FriendChangeBase _iter13 in FriendChangeList)
              {
                // Each change entry writes its own struct body, including its Stop marker.
                _iter13.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool Result;
      public bool FriendChangeList;
    }

  }

}
namespace QuavaRix
{
  /// <summary>
  /// Request naming one avatar by a 64-bit id in field 1; an id never assigned is not sent, while
  /// an assigned 0 is.
  /// </summary>
  public class FriendRemoveReq : ReqBase, TBase
  {
    private long _AvatarId;
    private Isset __isset;

    public long AvatarId
    {
      get
      {
        return _AvatarId;
      }
      set
      {
        __isset.AvatarId = true;
        this._AvatarId = value;
      }
    }


    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A field 1 with any type other than I64 is skipped, leaving AvatarId unassigned.
              if (field.Type == TType.I64) {
                AvatarId = ip.ReadI64();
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FriendRemoveReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Example: setting AvatarId to 0 writes field 1 with value 0, whereas leaving it
        // unassigned writes only the Stop marker; both read back as 0 but with different flags.
        if (__isset.AvatarId) {
          field.Name = "AvatarId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(AvatarId);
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

    private struct Isset {
      public bool AvatarId;
    }

  }

}
namespace QuavaRix
{
  /// <summary>
  /// Response with a result code in field 1 and, as field 2, one nested FriendRecommendation for
  /// the avatar found.
  /// </summary>
  public class FriendSearchAck : AckBase, TBase
  {
    private FriendResult _Result;
    private FriendRecommendation _FindFriend;
    private Isset __isset;

    public FriendResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public FriendRecommendation FindFriend
    {
      get
      {
        return _FindFriend;
      }
      set
      {
        __isset.FindFriend = true;
        this._FindFriend = value;
      }
    }


    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                Result = (FriendResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                // A fresh FriendRecommendation is built before reading, so fields from an earlier
                // Read into the same object never mix with the new ones.
                FindFriend = new FriendRecommendation();
                FindFriend.Read(ip);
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FriendSearchAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Both a non-null reference and a raised flag are required; assigning null raises the flag
        // but writes nothing, so the receiver sees FindFriend null.
        if (FindFriend != null && __isset.FindFriend) {
          field.Name = "FindFriend";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // The nested struct writes its own begin, fields, Stop marker and end between this
          // field's begin and end, sharing the depth counter raised above.
          FindFriend.Write(op);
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

    private struct Isset {
      public bool Result;
      public bool FindFriend;
    }

  }

}
namespace QuavaRix
{
  /// <summary>
  /// Request carrying a 64-bit avatar id in field 1; it has the same layout as FriendRemoveReq but
  /// its own struct name.
  /// </summary>
  public class FriendSearchReq : ReqBase, TBase
  {
    private long _AvatarId;
    private Isset __isset;

    public long AvatarId
    {
      get
      {
        return _AvatarId;
      }
      set
      {
        __isset.AvatarId = true;
        this._AvatarId = value;
      }
    }


    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Only an I64 value is accepted for field 1; anything else is skipped and AvatarId
              // stays unassigned.
              if (field.Type == TType.I64) {
                AvatarId = ip.ReadI64();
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FriendSearchReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Unassigned ids are omitted, so the receiver can tell a missing id from an explicit 0
        // only by the flag.
        if (__isset.AvatarId) {
          field.Name = "AvatarId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(AvatarId);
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

    private struct Isset {
      public bool AvatarId;
    }

  }

}
namespace QuavaRix
{
  /// <summary>
  /// Response with a result code in field 1 and one nested FriendPaper in field 2, parsed and
  /// written through FriendPaper's own Read and Write.
  /// </summary>
  public class FriendSupplyHelpNeederPaperAck : AckBase, TBase
  {
    private FriendResult _Result;
    private FriendPaper _SupplyHelpNeederPaper;
    private Isset __isset;

    public FriendResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public FriendPaper SupplyHelpNeederPaper
    {
      get
      {
        return _SupplyHelpNeederPaper;
      }
      set
      {
        __isset.SupplyHelpNeederPaper = true;
        this._SupplyHelpNeederPaper = value;
      }
    }


    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                Result = (FriendResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                // Built fresh and filled by FriendPaper.Read; an exception there leaves the new,
                // partly filled object already assigned here.
                SupplyHelpNeederPaper = new FriendPaper();
                SupplyHelpNeederPaper.Read(ip);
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FriendSupplyHelpNeederPaperAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Like the other nested-struct fields, this is sent only when non-null and assigned; a
        // null value means no field 2 on the wire.
        if (SupplyHelpNeederPaper != null && __isset.SupplyHelpNeederPaper) {
          field.Name = "SupplyHelpNeederPaper";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          SupplyHelpNeederPaper.Write(op);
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

    private struct Isset {
      public bool Result;
      public bool SupplyHelpNeederPaper;
    }

  }

}
namespace QuavaRix
{
  /// <summary>
  /// Request with an optional 16-bit page number in field 1, the same layout as FriendPaperReq.
  /// </summary>
  public class FriendSupplyHelpNeederPaperReq : ReqBase, TBase
  {
    private short _PageNo;
    private Isset __isset;

    public short PageNo
    {
      get
      {
        return _PageNo;
      }
      set
      {
        __isset.PageNo = true;
        this._PageNo = value;
      }
    }


    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A field 1 that is not I16 is skipped and PageNo keeps its previous value and flag.
              if (field.Type == TType.I16) {
                PageNo = ip.ReadI16();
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FriendSupplyHelpNeederPaperReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An unassigned page number is left out entirely; the receiver then reads 0 with its flag
        // down.
        if (__isset.PageNo) {
          field.Name = "PageNo";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(PageNo);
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

    private struct Isset {
      public bool PageNo;
    }

  }

}
namespace QuavaRix
{
  /// <summary>
  /// Holder for two optional nested structs, FurnitureItemChangeCount in field 1 and
  /// FurnitureChangeRecordAdd in field 2. Nothing here stops both from being set, and Write sends
  /// each one that is non-null and assigned.
  /// </summary>
  public class FurnitureChangeBase : TBase
  {
    private FurnitureItemChangeCount _FurnitureItemChangeCount;
    private FurnitureChangeRecordAdd _FurnitureChangeRecordAdd;
    private Isset __isset;

    public FurnitureItemChangeCount FurnitureItemChangeCount
    {
      get
      {
        return _FurnitureItemChangeCount;
      }
      set
      {
        __isset.FurnitureItemChangeCount = true;
        this._FurnitureItemChangeCount = value;
      }
    }

    public FurnitureChangeRecordAdd FurnitureChangeRecordAdd
    {
      get
      {
        return _FurnitureChangeRecordAdd;
      }
      set
      {
        __isset.FurnitureChangeRecordAdd = true;
        this._FurnitureChangeRecordAdd = value;
      }
    }


    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct) {
                // Each nested struct is created fresh and filled by its own Read, so the two
                // fields are parsed independently.
                FurnitureItemChangeCount = new FurnitureItemChangeCount();
                FurnitureItemChangeCount.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                FurnitureChangeRecordAdd = new FurnitureChangeRecordAdd();
                FurnitureChangeRecordAdd.Read(ip);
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FurnitureChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Fields are written in ID order, 1 then 2, while Read accepts them in either order.
        if (FurnitureItemChangeCount != null && __isset.FurnitureItemChangeCount) {
          field.Name = "FurnitureItemChangeCount";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          FurnitureItemChangeCount.Write(op);
          op.WriteFieldEnd();
        }
        if (FurnitureChangeRecordAdd != null && __isset.FurnitureChangeRecordAdd) {
          field.Name = "FurnitureChangeRecordAdd";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          FurnitureChangeRecordAdd.Write(op);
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

    private struct Isset {
      public bool FurnitureItemChangeCount;
      public bool FurnitureChangeRecordAdd;
    }

  }

}
namespace QuavaRix
{
  /// <summary>
  /// Record holding a list of 32-bit ints in field 1.
  /// </summary>
  public class FurnitureChangeRecordAdd : TBase
  {
    private List<int> _AddFurnitureList;
    private Isset __isset;

    public List<int> AddFurnitureList
    {
      get
      {
        return _AddFurnitureList;
      }
      set
      {
        __isset.AddFurnitureList = true;
        this._AddFurnitureList = value;
      }
    }


    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.List) {
                {
                  // A new list replaces any earlier one, so a reused object does not accumulate
                  // values from previous reads.
                  AddFurnitureList = new List<int>();
                  TList _list14 = ip.ReadListBegin();
                  for( int _i15 = 0; _i15 < _list14.Count; ++_i15)
                  {
                    // Each element is read as a bare I32 in the order sent; the count comes from
                    // the list header read just before the loop.
                    int _elem16 = 0;
                    _elem16 = ip.ReadI32();
                    AddFurnitureList.Add(_elem16);
                  }
                  ip.ReadListEnd();
                }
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FurnitureChangeRecordAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (AddFurnitureList != null && __isset.AddFurnitureList) {
          // Example: a list holding 5 and 7 writes a header of (I32, 2) followed by 5 and 7, while
          // an empty list writes no field 1 at all, so the receiver sees AddFurnitureList null.
          if (AddFurnitureList.Count > 0) {
            field.Name = "AddFurnitureList";
            field.Type = TType.List;
            field.ID = 1;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.I32, AddFurnitureList.Count));
              foreach (int _iter17 in AddFurnitureList)
              {
                // Elements are written as plain I32 values with no per-element field header,
                // matching the element type declared in the list header.
                op.WriteI32(_iter17);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool AddFurnitureList;
    }

  }

}
