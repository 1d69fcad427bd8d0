/*
 * Defines Thrift structs whose property setters record, in a private Isset struct, which fields
 * have been assigned. Read walks the incoming fields until the stop marker, matches each by
 * numeric ID and wire type, and assigns through the setters so the flags follow. Anything it
 * cannot match is skipped. Write then emits only flagged fields, in ID order, so a round trip
 * leaves unset fields absent instead of writing defaults. Nested RewardItem fields are read and
 * written by that type's own Read and Write.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint
{
    /// <summary>
    /// Marker attribute that AttributeUsage limits to properties; it carries no values of its own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ProtoPrimaryKeyAttribute : Attribute
    {
        public ProtoPrimaryKeyAttribute() { }
    }

    /// <summary>
    /// Achievement record with sixteen wire fields, IDs 1 to 16: identifiers, a target count, four
    /// scalar rewards, five nested RewardItem rewards and a string ID.
    /// </summary>
    public class Achievement : TBase, TAbstractBase
	{
		/// <summary>
		/// Backing fields hold the values, but whether each one goes on the wire depends on
		/// __isset, not on the value.
		/// </summary>
		private int _ID;
		private int _GroupID;
		private AchievementAction _AchievementAction;
		private string _Name;
		private short _Step;
		private long _TargetCount;
		private int _Coin;
		private int _Crystal;
		private int _Heart;
		private int _Exp;
		private RewardItem _Stuff;
		private RewardItem _Equipment;
		private RewardItem _Furniture;
		private RewardItem _Artifact;
		private RewardItem _Ticket;
		private string _PlaygameAID;
		/// <summary>
		/// Per-field assigned flags. As a struct it starts with every flag false, so a new
		/// Achievement has nothing to write until properties are set.
		/// </summary>
		private Isset __isset;

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				// Every setter flags its field even for a default value, so setting ID to 0 still
				// puts field 1 on the wire.
				__isset.ID = true;
				this._ID = value;
			}
		}

		public int GroupID
		{
			get
			{
				return _GroupID;
			}
			set
			{
				__isset.GroupID = true;
				this._GroupID = value;
			}
		}

		public AchievementAction AchievementAction
		{
			get
			{
				return _AchievementAction;
			}
			set
			{
				__isset.AchievementAction = true;
				this._AchievementAction = value;
			}
		}

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				__isset.Name = true;
				this._Name = value;
			}
		}

		public short Step
		{
			get
			{
				return _Step;
			}
			set
			{
				__isset.Step = true;
				this._Step = value;
			}
		}

		public long TargetCount
		{
			get
			{
				return _TargetCount;
			}
			set
			{
				__isset.TargetCount = true;
				this._TargetCount = value;
			}
		}

		public int Coin
		{
			get
			{
				return _Coin;
			}
			set
			{
				__isset.Coin = true;
				this._Coin = value;
			}
		}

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

		public int Heart
		{
			get
			{
				return _Heart;
			}
			set
			{
				__isset.Heart = true;
				this._Heart = value;
			}
		}

		public int Exp
		{
			get
			{
				return _Exp;
			}
			set
			{
				__isset.Exp = true;
				this._Exp = value;
			}
		}

		public RewardItem Stuff
		{
			get
			{
				return _Stuff;
			}
			set
			{
				__isset.Stuff = true;
				this._Stuff = value;
			}
		}

		public RewardItem Equipment
		{
			get
			{
				return _Equipment;
			}
			set
			{
				__isset.Equipment = true;
				this._Equipment = value;
			}
		}

		public RewardItem Furniture
		{
			get
			{
				return _Furniture;
			}
			set
			{
				__isset.Furniture = true;
				this._Furniture = value;
			}
		}

		public RewardItem Artifact
		{
			get
			{
				return _Artifact;
			}
			set
			{
				__isset.Artifact = true;
				this._Artifact = value;
			}
		}

		public RewardItem Ticket
		{
			get
			{
				return _Ticket;
			}
			set
			{
				__isset.Ticket = true;
				this._Ticket = value;
			}
		}

		/// <summary>
		/// PlayGames Achievement ID
		/// </summary>
		public string PlaygameAID
		{
			get
			{
				return _PlaygameAID;
			}
			set
			{
				__isset.PlaygameAID = true;
				this._PlaygameAID = value;
			}
		}


		/// <summary>
		/// Fills this instance from the protocol. Fields missing from the input are not cleared, so
		/// reading into a used object keeps its earlier values and flags for those fields.
		/// </summary>
		public void Read (TProtocol ip)
		{
			// Paired with the decrement in finally so that the protocol's depth count is restored
			// even when a nested read throws.
			ip.IncrementRecursionDepth();
			try
			{
				TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					// The stop field ends the struct; after it only ReadStructEnd is called.
					if (field.Type == TType.Stop) { 
						break;
					}
					// Dispatch uses the numeric ID alone and never the field name, so renaming a
					// field keeps the wire format while renumbering one changes it.
					switch (field.ID)
					{
						case 1:
							if (field.Type == TType.I32) {
								ID = ip.ReadI32();
							} else { 
								// A field whose wire type does not match is consumed and dropped,
								// and the property and its flag stay as they were; for example,
								// field 1 sent as a string leaves ID untouched.
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.I32) {
								GroupID = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.I32) {
								// The raw int is cast without checking it against the defined enum
								// members, so unknown numbers reach the property unchanged.
								AchievementAction = (AchievementAction)ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == TType.String) {
								// The string is assigned as read, so an empty Name read here is
								// flagged but would not be written back out.
								Name = ip.ReadString();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == TType.I16) {
								Step = ip.ReadI16();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == TType.I64) {
								TargetCount = ip.ReadI64();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == TType.I32) {
								Coin = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == TType.I32) {
								Crystal = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == TType.I32) {
								Heart = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 10:
							if (field.Type == TType.I32) {
								Exp = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 11:
							if (field.Type == TType.Struct) {
								// A fresh RewardItem replaces any earlier one, and its own Read
								// consumes the nested struct up to its stop field.
								Stuff = new RewardItem();
								Stuff.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 12:
							if (field.Type == TType.Struct) {
								Equipment = new RewardItem();
								Equipment.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 13:
							if (field.Type == TType.Struct) {
								Furniture = new RewardItem();
								Furniture.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 14:
							if (field.Type == TType.Struct) {
								Artifact = new RewardItem();
								Artifact.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 15:
							if (field.Type == TType.Struct) {
								Ticket = new RewardItem();
								Ticket.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 16:
							if (field.Type == TType.String) {
								PlaygameAID = ip.ReadString();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown IDs are skipped, so data carrying extra fields still reads, with
						// those fields dropped.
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
				// Runs on both normal exit and exceptions, which keeps increments and decrements
				// balanced across nested RewardItem reads.
				ip.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Emits the flagged fields in ascending ID order, then the stop marker that Read's loop
		/// waits for.
		/// </summary>
		public void Write(TProtocol op) {
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("Achievement");
				op.WriteStructBegin(struc);
				// One TField is reused. Each block overwrites its name, type and ID before
				// WriteFieldBegin, so no block relies on values left by another.
				TField field = new TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (__isset.GroupID) {
					field.Name = "GroupID";
					field.Type = TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(GroupID);
					op.WriteFieldEnd();
				}
				if (__isset.AchievementAction) {
					field.Name = "AchievementAction";
					field.Type = TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					// The enum goes out as its underlying int, matching the cast in Read.
					op.WriteI32((int)AchievementAction);
					op.WriteFieldEnd();
				}
				// Name is written only when it is flagged and non-empty, so a Name set to an empty
				// string is left off and reads back as unset.
				if (__isset.Name && !string.IsNullOrEmpty(Name)) {
					field.Name = "Name";
					field.Type = TType.String;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteString(Name);
					op.WriteFieldEnd();
				}
				if (__isset.Step) {
					field.Name = "Step";
					field.Type = TType.I16;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI16(Step);
					op.WriteFieldEnd();
				}
				if (__isset.TargetCount) {
					field.Name = "TargetCount";
					field.Type = TType.I64;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteI64(TargetCount);
					op.WriteFieldEnd();
				}
				if (__isset.Coin) {
					field.Name = "Coin";
					field.Type = TType.I32;
					field.ID = 7;
					op.WriteFieldBegin(field);
					op.WriteI32(Coin);
					op.WriteFieldEnd();
				}
				if (__isset.Crystal) {
					field.Name = "Crystal";
					field.Type = TType.I32;
					field.ID = 8;
					op.WriteFieldBegin(field);
					op.WriteI32(Crystal);
					op.WriteFieldEnd();
				}
				if (__isset.Heart) {
					field.Name = "Heart";
					field.Type = TType.I32;
					field.ID = 9;
					op.WriteFieldBegin(field);
					op.WriteI32(Heart);
					op.WriteFieldEnd();
				}
				if (__isset.Exp) {
					field.Name = "Exp";
					field.Type = TType.I32;
					field.ID = 10;
					op.WriteFieldBegin(field);
					op.WriteI32(Exp);
					op.WriteFieldEnd();
				}
				// Struct fields need both the flag and a non-null value; assigning null sets the
				// flag but writes nothing.
				if (Stuff != null && __isset.Stuff) {
					field.Name = "Stuff";
					field.Type = TType.Struct;
					field.ID = 11;
					op.WriteFieldBegin(field);
					Stuff.Write(op);
					op.WriteFieldEnd();
				}
				if (Equipment != null && __isset.Equipment) {
					field.Name = "Equipment";
					field.Type = TType.Struct;
					field.ID = 12;
					op.WriteFieldBegin(field);
					Equipment.Write(op);
					op.WriteFieldEnd();
				}
				if (Furniture != null && __isset.Furniture) {
					field.Name = "Furniture";
					field.Type = TType.Struct;
					field.ID = 13;
					op.WriteFieldBegin(field);
					Furniture.Write(op);
					op.WriteFieldEnd();
				}
				if (Artifact != null && __isset.Artifact) {
					field.Name = "Artifact";
					field.Type = TType.Struct;
					field.ID = 14;
					op.WriteFieldBegin(field);
					Artifact.Write(op);
					op.WriteFieldEnd();
				}
				if (Ticket != null && __isset.Ticket) {
					field.Name = "Ticket";
					field.Type = TType.Struct;
					field.ID = 15;
					op.WriteFieldBegin(field);
					Ticket.Write(op);
					op.WriteFieldEnd();
				}
				// The same rule as Name applies: an empty PlaygameAID is left off the wire.
				if (__isset.PlaygameAID && !string.IsNullOrEmpty(PlaygameAID)) {
					field.Name = "PlaygameAID";
					field.Type = TType.String;
					field.ID = 16;
					op.WriteFieldBegin(field);
					op.WriteString(PlaygameAID);
					op.WriteFieldEnd();
				}
				// The stop marker is written in every case, so even an object with no flags
				// produces a readable empty struct.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// One flag per property; Write checks these instead of comparing values against defaults.
		/// </summary>
		private struct Isset
		{
			public bool ID;
			public bool GroupID;
			public bool AchievementAction;
			public bool Name;
			public bool Step;
			public bool TargetCount;
			public bool Coin;
			public bool Crystal;
			public bool Heart;
			public bool Exp;
			public bool Stuff;
			public bool Equipment;
			public bool Furniture;
			public bool Artifact;
			public bool Ticket;
			public bool PlaygameAID;
		}
	}

	/// <summary>
	/// Record with four fields, IDs 1 to 4, following the same flag-guarded read and write pattern
	/// as Achievement.
	/// </summary>
	public class ActionPermit : TBase, TAbstractBase
	{
		private int _No;
		private PermitActionType _Action;
		private int _Param;
		private short _Level;
		private Isset __isset;

		public int No
		{
			get
			{
				return _No;
			}
			set
			{
				__isset.No = true;
				this._No = value;
			}
		}

		public PermitActionType Action
		{
			get
			{
				return _Action;
			}
			set
			{
				__isset.Action = true;
				this._Action = value;
			}
		}

		public int Param
		{
			get
			{
				return _Param;
			}
			set
			{
				__isset.Param = true;
				this._Param = value;
			}
		}

		public short Level
		{
			get
			{
				return _Level;
			}
			set
			{
				__isset.Level = true;
				this._Level = value;
			}
		}


		public void Read (TProtocol ip)
		{
			// Same loop as Achievement.Read: unmatched IDs or types are skipped, and fields absent
			// from the input keep their earlier values.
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
								No = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.I32) {
								// As in Achievement, the int is cast to PermitActionType without a
								// range check.
								Action = (PermitActionType)ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.I32) {
								Param = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							// Level travels as a 16-bit field; an I32 value under ID 4 is skipped,
							// not narrowed.
							if (field.Type == TType.I16) {
								Level = ip.ReadI16();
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

		/// <summary>
		/// Writes No, Action, Param and Level in ID order, each only when its flag is set; none has
		/// a non-empty or non-null guard, because all four are value types.
		/// </summary>
		public void Write(TProtocol op) {
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("ActionPermit");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.No) {
					field.Name = "No";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(No);
					op.WriteFieldEnd();
				}
				if (__isset.Action) {
					field.Name = "Action";
					field.Type = TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Action);
					op.WriteFieldEnd();
				}
				if (__isset.Param) {
					field.Name = "Param";
					field.Type = TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(Param);
					op.WriteFieldEnd();
				}
				if (__isset.Level) {
					field.Name = "Level";
					field.Type = TType.I16;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI16(Level);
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
		/// Flags for ActionPermit's four fields, each false until its setter runs.
		/// </summary>
		private struct Isset
		{
			public bool No;
			public bool Action;
			public bool Param;
			public bool Level;
		}
	}

	/// <summary>
	/// Record with five fields, IDs 1 to 5, using the same flag-guarded pattern; CoolTime is its
	/// only 16-bit field, so a CoolTime sent as I32 is skipped.
	/// </summary>
	public class Advert : TBase, TAbstractBase
	{
		private int _ID;
		private AdvertType _Type;
		private short _CoolTime;
		private int _Crystal;
		private int _Heart;
		private Isset __isset;

		public int ID
		{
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

		public AdvertType Type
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

		public short CoolTime
		{
			get
			{
				return _CoolTime;
			}
			set
			{
				__isset.CoolTime = true;
				this._CoolTime = value;
			}
		}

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

		public int Heart
		{
			get
			{
				return _Heart;
			}
			set
			{
				__isset.Heart = true;
				this._Heart = value;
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
								ID = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.I32) {
								// Type is cast from the wire int to AdvertType without validation.
								Type = (AdvertType)ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.I16) {
								CoolTime = ip.ReadI16();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == TType.I32) {
								Crystal = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == TType.I32) {
								Heart = ip.ReadI32();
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

		/// <summary>
		/// Writes whichever of the five fields are flagged, then the stop marker; as value types
		/// they need no null check.
		/// </summary>
		public void Write(TProtocol op) {
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("Advert");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (__isset.Type) {
					field.Name = "Type";
					field.Type = TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Type);
					op.WriteFieldEnd();
				}
				if (__isset.CoolTime) {
					field.Name = "CoolTime";
					field.Type = TType.I16;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI16(CoolTime);
					op.WriteFieldEnd();
				}
				if (__isset.Crystal) {
					field.Name = "Crystal";
					field.Type = TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32(Crystal);
					op.WriteFieldEnd();
				}
				if (__isset.Heart) {
					field.Name = "Heart";
					field.Type = TType.I32;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI32(Heart);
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
		/// Flags for the five Advert fields, each set by its property setter and checked by Write.
		/// </summary>
		private struct Isset
		{
			public bool ID;
			public bool Type;
			public bool CoolTime;
			public bool Crystal;
			public bool Heart;
		}
	}
}
