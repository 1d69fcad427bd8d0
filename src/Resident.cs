/*
 * Describes a town resident and converts it to and from a Thrift struct with field IDs 1 to 9. The
 * fields are an avatar ID, gender, nickname, level points, outfit, greeting, friend and follower
 * counts and a fame reference. Each setter flags its field in __isset; Read assigns through those
 * setters and Write sends only flagged fields. Strings are sent only when non-empty and the outfit
 * only when non-null, so those can come back null after a round trip, while flagged value fields
 * always return.
 */
using QuavaRix.Blueprint;using System;using System.Collections;using System.Collections.Generic;using System.Net;using Thrift;using Thrift.Collections;using System.Runtime.Serialization;using Thrift.Protocol;using Thrift.Transport;namespace QuavaRix {

	/// <summary>
	/// 주민
	/// </summary>
	public class Resident : TBase, TAbstractBase
	{
	  private long _AvatarId;
	  /// <summary>
	  /// Gender travels as its integer value in an I32 field. Read casts without checking, so a
	  /// number outside the enum's defined members still becomes a Gender value.
	  /// </summary>
	  private global::QuavaRix.Blueprint.Gender _Gender;
	  private string _Nickname;
	  /// <summary>
	  /// LevelPoint, GameFriendCount and FollowerCount are 16-bit, so their values range from
	  /// -32768 to 32767 on both sides of the wire.
	  /// </summary>
	  private short _LevelPoint;
	  private AvatarOutfit _Outfit;
	  private string _Greeting;
	  private short _GameFriendCount;
	  private short _FollowerCount;
	  private int _FameRef;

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

	  public global::QuavaRix.Blueprint.Gender Gender
	  {
	    get
	    {
	      return _Gender;
	    }
	    set
	    {
	      __isset.Gender = true;
	      this._Gender = value;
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

	  public AvatarOutfit Outfit
	  {
	    get
	    {
	      return _Outfit;
	    }
	    set
	    {
	      __isset.Outfit = true;
	      this._Outfit = value;
	    }
	  }

	  public string Greeting
	  {
	    get
	    {
	      return _Greeting;
	    }
	    set
	    {
	      __isset.Greeting = true;
	      this._Greeting = value;
	    }
	  }

	  public short GameFriendCount
	  {
	    get
	    {
	      return _GameFriendCount;
	    }
	    set
	    {
	      __isset.GameFriendCount = true;
	      this._GameFriendCount = value;
	    }
	  }

	  public short FollowerCount
	  {
	    get
	    {
	      return _FollowerCount;
	    }
	    set
	    {
	      __isset.FollowerCount = true;
	      this._FollowerCount = value;
	    }
	  }

	  public int FameRef
	  {
	    get
	    {
	      return _FameRef;
	    }
	    set
	    {
	      __isset.FameRef = true;
	      this._FameRef = value;
	    }
	  }

	  /// <summary>
	  /// Loops until the Stop marker, dispatching on field ID and accepting a field only if its
	  /// wire type matches the expected one; otherwise TProtocolUtil.Skip consumes it. Fields not
	  /// in the input keep their previous values and flags, so Read fills an instance rather than
	  /// resetting it.
	  /// </summary>
	  public void Read (Thrift.Protocol.TProtocol iprot)
	  {
	    iprot.IncrementRecursionDepth();
	    try
	    {
	      TField field;
	      iprot.ReadStructBegin();
	      while (true)
	      {
	        field = iprot.ReadFieldBegin();
	        if (field.Type == Thrift.Protocol.TType.Stop) {
	          break;
	        }
	        switch (field.ID)
	        {
	          case 1:
	            if (field.Type == TType.I64) {
	              AvatarId = iprot.ReadI64();
	            } else { 
	              TProtocolUtil.Skip(iprot, field.Type);
	            }
	            break;
	          case 2:
	            if (field.Type == TType.I32) {
	              Gender = (global::QuavaRix.Blueprint.Gender)iprot.ReadI32();
	            } else { 
	              TProtocolUtil.Skip(iprot, field.Type);
	            }
	            break;
	          case 3:
	            if (field.Type == TType.String) {
	              Nickname = iprot.ReadString();
	            } else { 
	              TProtocolUtil.Skip(iprot, field.Type);
	            }
	            break;
	          case 4:
	            if (field.Type == TType.I16) {
	              LevelPoint = iprot.ReadI16();
	            } else { 
	              TProtocolUtil.Skip(iprot, field.Type);
	            }
	            break;
	          case 5:
	            if (field.Type == TType.Struct) {
	              // The outfit is read into a newly created AvatarOutfit, which reads its own
	              // nested struct from the same protocol; the depth guard around Read counts this
	              // nesting.
	              Outfit = new AvatarOutfit();
	              Outfit.Read(iprot);
	            } else { 
	              TProtocolUtil.Skip(iprot, field.Type);
	            }
	            break;
	          case 6:
	            if (field.Type == TType.String) {
	              Greeting = iprot.ReadString();
	            } else { 
	              TProtocolUtil.Skip(iprot, field.Type);
	            }
	            break;
	          case 7:
	            if (field.Type == TType.I16) {
	              GameFriendCount = iprot.ReadI16();
	            } else { 
	              TProtocolUtil.Skip(iprot, field.Type);
	            }
	            break;
	          case 8:
	            if (field.Type == TType.I16) {
	              FollowerCount = iprot.ReadI16();
	            } else { 
	              TProtocolUtil.Skip(iprot, field.Type);
	            }
	            break;
	          case 9:
	            if (field.Type == TType.I32) {
	              FameRef = iprot.ReadI32();
	            } else { 
	              TProtocolUtil.Skip(iprot, field.Type);
	            }
	            break;
	          default: 
	            TProtocolUtil.Skip(iprot, field.Type);
	            break;
	        }
	        iprot.ReadFieldEnd();
	      }
	      iprot.ReadStructEnd();
	    }
	    finally
	    {
	      iprot.DecrementRecursionDepth();
	    }
	  }

	  public void Write(Thrift.Protocol.TProtocol oprot)
	  {
	    oprot.IncrementRecursionDepth();
	    try
	    {
	      // A single TField is reused for every field. Each block sets its name, type and ID
	      // before WriteFieldBegin, so those three assignments must stay together in each block.
	      TStruct struc = new TStruct("Resident");
	      TField field = new TField();
	      oprot.WriteStructBegin(struc);
	      // Value fields are gated only by their flag, so a 0 that was assigned is still written,
	      // while a field never assigned is not.
	      if (__isset.AvatarId) {
	        field.Name = "AvatarId";
	        field.Type = TType.I64;
	        field.ID = 1;
	        oprot.WriteFieldBegin(field);
	        oprot.WriteI64(AvatarId);
	        oprot.WriteFieldEnd();
	      }
	      if (__isset.Gender) {
	        field.Name = "Gender";
	        field.Type = TType.I32;
	        field.ID = 2;
	        oprot.WriteFieldBegin(field);
	        oprot.WriteI32((int)Gender);
	        oprot.WriteFieldEnd();
	      }
	      // Setting Nickname to an empty string marks it set but writes nothing, so a reader sees
	      // no field 3 and keeps Nickname null.
	      if (__isset.Nickname && !string.IsNullOrEmpty(Nickname)) {
	        field.Name = "Nickname";
	        field.Type = TType.String;
	        field.ID = 3;
	        oprot.WriteFieldBegin(field);
	        oprot.WriteString(Nickname);
	        oprot.WriteFieldEnd();
	      }
	      if (__isset.LevelPoint) {
	        field.Name = "LevelPoint";
	        field.Type = TType.I16;
	        field.ID = 4;
	        oprot.WriteFieldBegin(field);
	        oprot.WriteI16(LevelPoint);
	        oprot.WriteFieldEnd();
	      }
	      // Outfit must be non-null as well as flagged; an assigned null is left out without
	      // error.
	      if (Outfit != null && __isset.Outfit) {
	        field.Name = "Outfit";
	        field.Type = TType.Struct;
	        field.ID = 5;
	        oprot.WriteFieldBegin(field);
	        Outfit.Write(oprot);
	        oprot.WriteFieldEnd();
	      }
	      if (__isset.Greeting && !string.IsNullOrEmpty(Greeting)) {
	        field.Name = "Greeting";
	        field.Type = TType.String;
	        field.ID = 6;
	        oprot.WriteFieldBegin(field);
	        oprot.WriteString(Greeting);
	        oprot.WriteFieldEnd();
	      }
	      if (__isset.GameFriendCount) {
	        field.Name = "GameFriendCount";
	        field.Type = TType.I16;
	        field.ID = 7;
	        oprot.WriteFieldBegin(field);
	        oprot.WriteI16(GameFriendCount);
	        oprot.WriteFieldEnd();
	      }
	      if (__isset.FollowerCount) {
	        field.Name = "FollowerCount";
	        field.Type = TType.I16;
	        field.ID = 8;
	        oprot.WriteFieldBegin(field);
	        oprot.WriteI16(FollowerCount);
	        oprot.WriteFieldEnd();
	      }
	      // FameRef is written as a plain I32 whenever it is flagged, including when it is zero.
	      if (__isset.FameRef) {
	        field.Name = "FameRef";
	        field.Type = TType.I32;
	        field.ID = 9;
	        oprot.WriteFieldBegin(field);
	        oprot.WriteI32(FameRef);
	        oprot.WriteFieldEnd();
	      }
	      // The Stop marker ends the struct; a reader's loop relies on it to know where this
	      // struct's fields finish.
	      oprot.WriteFieldStop();
	      oprot.WriteStructEnd();
	    }
	    finally
	    {
	      oprot.DecrementRecursionDepth();
	    }
	  }

	  /// <summary>
	  /// There is one flag per field, all false at first; only the property setters set them, and
	  /// nothing clears them.
	  /// </summary>
	  private Isset __isset;
	  private struct Isset {
	    public bool AvatarId;
	    public bool Gender;
	    public bool Nickname;
	    public bool LevelPoint;
	    public bool Outfit;
	    public bool Greeting;
	    public bool GameFriendCount;
	    public bool FollowerCount;
	    public bool FameRef;
	  }
	}

}
