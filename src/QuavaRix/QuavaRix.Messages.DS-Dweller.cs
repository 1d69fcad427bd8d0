/*
 * Defines Thrift-serialized message structs: an account authentication request, a town booking
 * request and its acknowledgement, a dweller record, and a dweller-action capacity increase
 * request and acknowledgement that carries a list of change entries. Each class with fields keeps
 * private backing fields plus a private Isset struct, and each property setter raises the matching
 * Isset flag. Read walks the incoming fields by numeric ID and assigns through those setters, so
 * anything read counts as present. Write emits only flagged fields, so the flags decide what goes
 * on the wire. Nested structs are read and written by calling their own Read and Write on the same
 * protocol.
 */
namespace QuavaRix
{
	/// <summary>
	/// Request with ten optional fields numbered 1 to 10. The field IDs and wire types in Read and
	/// Write must stay in step with the peer, because a mismatch in either makes the other side
	/// skip the field.
	/// </summary>
	public class DSAccountAuthReq : ReqBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		private ClientVersion _Version;
		private MarketType _MarketType;
		private ClientInfo _Info;
		private ConnectionMode _ConnectionMode;
		private long _AvatarId;
		private string _DeviceCountryCode;
		private string _MccCountryCode;
		private string _IpCountryCode;
		private string _DeviceLangCode;
		private int _GlobalSessionKey;
		/// <summary>
		/// A value-type struct, so every flag starts false. A field counts as present only after
		/// its setter runs, even when the value set is the type's default; for example, AvatarId =
		/// 0 marks field 5 and Write sends 0.
		/// </summary>
		private DSAccountAuthReq.Isset __isset;

		public DSAccountAuthReq()
		{
		}

		public ClientVersion Version
		{
			get
			{
				return _Version;
			}
			set
			{
				// The flag is raised even when null is assigned. Write then relies on its own null
				// check to leave the field out.
				__isset.Version = true;
				_Version = value;
			}
		}

		public MarketType MarketType
		{
			get
			{
				return _MarketType;
			}
			set
			{
				__isset.MarketType = true;
				_MarketType = value;
			}
		}

		public ClientInfo Info
		{
			get
			{
				return _Info;
			}
			set
			{
				__isset.Info = true;
				_Info = value;
			}
		}

		public ConnectionMode ConnectionMode
		{
			get
			{
				return _ConnectionMode;
			}
			set
			{
				__isset.ConnectionMode = true;
				_ConnectionMode = value;
			}
		}

		public long AvatarId
		{
			get
			{
				return _AvatarId;
			}
			set
			{
				__isset.AvatarId = true;
				_AvatarId = value;
			}
		}

		public string DeviceCountryCode
		{
			get
			{
				return _DeviceCountryCode;
			}
			set
			{
				__isset.DeviceCountryCode = true;
				_DeviceCountryCode = value;
			}
		}

		public string MccCountryCode
		{
			get
			{
				return _MccCountryCode;
			}
			set
			{
				__isset.MccCountryCode = true;
				_MccCountryCode = value;
			}
		}

		public string IpCountryCode
		{
			get
			{
				return _IpCountryCode;
			}
			set
			{
				__isset.IpCountryCode = true;
				_IpCountryCode = value;
			}
		}

		public string DeviceLangCode
		{
			get
			{
				return _DeviceLangCode;
			}
			set
			{
				__isset.DeviceLangCode = true;
				_DeviceLangCode = value;
			}
		}

		public int GlobalSessionKey
		{
			get
			{
				return _GlobalSessionKey;
			}
			set
			{
				__isset.GlobalSessionKey = true;
				_GlobalSessionKey = value;
			}
		}

		/// <summary>
		/// Consumes one struct from the protocol. It loops until the Stop marker, reads a field
		/// only when both its ID and its wire type match, and skips anything else. Read never
		/// clears existing values or flags, so fields absent from the stream keep whatever a reused
		/// instance already held.
		/// </summary>
		public void Read(Thrift.Protocol.TProtocol ip)
		{
			// The increment and the decrement in finally bracket the whole read, so the protocol's
			// depth counter stays balanced even when a nested Read throws.
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				for (;;)
				{
					Thrift.Protocol.TField tField = ip.ReadFieldBegin();
					if (tField.Type == Thrift.Protocol.TType.Stop)
					{
						break;
					}
					switch (tField.ID)
					{
					case 1:
						if (tField.Type == Thrift.Protocol.TType.Struct)
						{
							// The new instance is assigned through the property first, which sets
							// the flag, and is then filled in place. If the nested Read throws,
							// Version is left holding a partly filled object that is still flagged
							// as set.
							Version = new ClientVersion();
							Version.Read(ip);
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 2:
						if (tField.Type == Thrift.Protocol.TType.I32)
						{
							// The int is cast to the enum with no range check, so a number the
							// enum does not define is stored unchanged.
							this.MarketType = (MarketType)ip.ReadI32();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 3:
						if (tField.Type == Thrift.Protocol.TType.Struct)
						{
							Info = new ClientInfo();
							Info.Read(ip);
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 4:
						if (tField.Type == Thrift.Protocol.TType.I32)
						{
							this.ConnectionMode = (ConnectionMode)ip.ReadI32();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 5:
						if (tField.Type == Thrift.Protocol.TType.I64)
						{
							AvatarId = ip.ReadI64();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 6:
						if (tField.Type == Thrift.Protocol.TType.String)
						{
							DeviceCountryCode = ip.ReadString();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 7:
						if (tField.Type == Thrift.Protocol.TType.String)
						{
							MccCountryCode = ip.ReadString();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 8:
						if (tField.Type == Thrift.Protocol.TType.String)
						{
							IpCountryCode = ip.ReadString();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 9:
						if (tField.Type == Thrift.Protocol.TType.String)
						{
							DeviceLangCode = ip.ReadString();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 10:
						if (tField.Type == Thrift.Protocol.TType.I32)
						{
							GlobalSessionKey = ip.ReadI32();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					// Unknown IDs are skipped by wire type, so a sender with extra fields can
					// still be read.
					default:
						Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						break;
					}
					// ReadFieldEnd runs after every field, whether it was read or skipped, so
					// protocol state stays aligned before the next ReadFieldBegin.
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
		/// Writes the fields in ID order. Value-type fields go out whenever they are flagged,
		/// struct fields also need to be non-null, and string fields also need to be non-null and
		/// non-empty.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("DSAccountAuthReq");
				op.WriteStructBegin(struc);
				// Both checks are needed: the flag alone would let a null assignment reach
				// Version.Write and throw.
				if (__isset.Version && Version != null)
				{
					Thrift.Protocol.TField field = default(Thrift.Protocol.TField);
					field.Name = "Version";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 1;
					op.WriteFieldBegin(field);
					Version.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.MarketType)
				{
					Thrift.Protocol.TField field2 = default(Thrift.Protocol.TField);
					field2.Name = "MarketType";
					field2.Type = Thrift.Protocol.TType.I32;
					field2.ID = 2;
					op.WriteFieldBegin(field2);
					op.WriteI32((int)MarketType);
					op.WriteFieldEnd();
				}
				if (__isset.Info && Info != null)
				{
					Thrift.Protocol.TField field3 = default(Thrift.Protocol.TField);
					field3.Name = "Info";
					field3.Type = Thrift.Protocol.TType.Struct;
					field3.ID = 3;
					op.WriteFieldBegin(field3);
					Info.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.ConnectionMode)
				{
					Thrift.Protocol.TField field4 = default(Thrift.Protocol.TField);
					field4.Name = "ConnectionMode";
					field4.Type = Thrift.Protocol.TType.I32;
					field4.ID = 4;
					op.WriteFieldBegin(field4);
					op.WriteI32((int)ConnectionMode);
					op.WriteFieldEnd();
				}
				if (__isset.AvatarId)
				{
					Thrift.Protocol.TField field5 = default(Thrift.Protocol.TField);
					field5.Name = "AvatarId";
					field5.Type = Thrift.Protocol.TType.I64;
					field5.ID = 5;
					op.WriteFieldBegin(field5);
					op.WriteI64(AvatarId);
					op.WriteFieldEnd();
				}
				// An empty string that was explicitly set is dropped here. The receiver then sees
				// field 6 as absent, so its DeviceCountryCode stays null and its flag stays false.
				if (__isset.DeviceCountryCode && !string.IsNullOrEmpty(DeviceCountryCode))
				{
					Thrift.Protocol.TField field6 = default(Thrift.Protocol.TField);
					field6.Name = "DeviceCountryCode";
					field6.Type = Thrift.Protocol.TType.String;
					field6.ID = 6;
					op.WriteFieldBegin(field6);
					op.WriteString(DeviceCountryCode);
					op.WriteFieldEnd();
				}
				if (__isset.MccCountryCode && !string.IsNullOrEmpty(MccCountryCode))
				{
					Thrift.Protocol.TField field7 = default(Thrift.Protocol.TField);
					field7.Name = "MccCountryCode";
					field7.Type = Thrift.Protocol.TType.String;
					field7.ID = 7;
					op.WriteFieldBegin(field7);
					op.WriteString(MccCountryCode);
					op.WriteFieldEnd();
				}
				if (__isset.IpCountryCode && !string.IsNullOrEmpty(IpCountryCode))
				{
					Thrift.Protocol.TField field8 = default(Thrift.Protocol.TField);
					field8.Name = "IpCountryCode";
					field8.Type = Thrift.Protocol.TType.String;
					field8.ID = 8;
					op.WriteFieldBegin(field8);
					op.WriteString(IpCountryCode);
					op.WriteFieldEnd();
				}
				if (__isset.DeviceLangCode && !string.IsNullOrEmpty(DeviceLangCode))
				{
					Thrift.Protocol.TField field9 = default(Thrift.Protocol.TField);
					field9.Name = "DeviceLangCode";
					field9.Type = Thrift.Protocol.TType.String;
					field9.ID = 9;
					op.WriteFieldBegin(field9);
					op.WriteString(DeviceLangCode);
					op.WriteFieldEnd();
				}
				// The value is written whenever the flag is set, including 0, unlike the string
				// fields above.
				if (__isset.GlobalSessionKey)
				{
					Thrift.Protocol.TField field10 = default(Thrift.Protocol.TField);
					field10.Name = "GlobalSessionKey";
					field10.Type = Thrift.Protocol.TType.I32;
					field10.ID = 10;
					op.WriteFieldBegin(field10);
					op.WriteI32(GlobalSessionKey);
					op.WriteFieldEnd();
				}
				// The Stop marker ends the field list. The reader's loop depends on it to know
				// where this struct ends.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// One flag per serialized field, with names matching the properties. Adding a field means
		/// adding a flag here, a setter that raises it, a Read case and a guarded Write block.
		/// </summary>
		private struct Isset
		{
			public bool Version;
			public bool MarketType;
			public bool Info;
			public bool ConnectionMode;
			public bool AvatarId;
			public bool DeviceCountryCode;
			public bool MccCountryCode;
			public bool IpCountryCode;
			public bool DeviceLangCode;
			public bool GlobalSessionKey;
		}
	}

	/// <summary>
	/// Acknowledgement with four optional fields: a result enum (1), a server address string (2), a
	/// port (3) and a room identifier (4).
	/// </summary>
	public class DSTownBookingAck : AckBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		private DSTownBookingResult _Result;
		private string _TownServerIp;
		private int _TownServerPort;
		private long _RoomId;
		private DSTownBookingAck.Isset __isset;

		public DSTownBookingAck()
		{
		}

		public DSTownBookingResult Result
		{
			get
			{
				return _Result;
			}
			set
			{
				__isset.Result = true;
				_Result = value;
			}
		}

		public string TownServerIp
		{
			get
			{
				return _TownServerIp;
			}
			set
			{
				__isset.TownServerIp = true;
				_TownServerIp = value;
			}
		}

		public int TownServerPort
		{
			get
			{
				return _TownServerPort;
			}
			set
			{
				__isset.TownServerPort = true;
				_TownServerPort = value;
			}
		}

		public long RoomId
		{
			get
			{
				return _RoomId;
			}
			set
			{
				__isset.RoomId = true;
				_RoomId = value;
			}
		}

		public void Read(Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				for (;;)
				{
					Thrift.Protocol.TField tField = ip.ReadFieldBegin();
					if (tField.Type == Thrift.Protocol.TType.Stop)
					{
						break;
					}
					switch (tField.ID)
					{
					case 1:
						if (tField.Type == Thrift.Protocol.TType.I32)
						{
							// The value is cast without validation, so any int32 the peer sends
							// becomes a DSTownBookingResult.
							Result = (DSTownBookingResult)ip.ReadI32();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 2:
						if (tField.Type == Thrift.Protocol.TType.String)
						{
							TownServerIp = ip.ReadString();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 3:
						if (tField.Type == Thrift.Protocol.TType.I32)
						{
							TownServerPort = ip.ReadI32();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 4:
						if (tField.Type == Thrift.Protocol.TType.I64)
						{
							RoomId = ip.ReadI64();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					default:
						Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("DSTownBookingAck");
				op.WriteStructBegin(struc);
				if (__isset.Result)
				{
					Thrift.Protocol.TField field = default(Thrift.Protocol.TField);
					field.Name = "Result";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Result);
					op.WriteFieldEnd();
				}
				// An empty or null TownServerIp is left out even when set, so a reader must handle
				// the field being absent after a flagged write.
				if (__isset.TownServerIp && !string.IsNullOrEmpty(TownServerIp))
				{
					Thrift.Protocol.TField field2 = default(Thrift.Protocol.TField);
					field2.Name = "TownServerIp";
					field2.Type = Thrift.Protocol.TType.String;
					field2.ID = 2;
					op.WriteFieldBegin(field2);
					op.WriteString(TownServerIp);
					op.WriteFieldEnd();
				}
				// The port is sent whenever it is flagged, so a port explicitly set to 0 reaches
				// the peer as 0 rather than as absent.
				if (__isset.TownServerPort)
				{
					Thrift.Protocol.TField field3 = default(Thrift.Protocol.TField);
					field3.Name = "TownServerPort";
					field3.Type = Thrift.Protocol.TType.I32;
					field3.ID = 3;
					op.WriteFieldBegin(field3);
					op.WriteI32(TownServerPort);
					op.WriteFieldEnd();
				}
				if (__isset.RoomId)
				{
					Thrift.Protocol.TField field4 = default(Thrift.Protocol.TField);
					field4.Name = "RoomId";
					field4.Type = Thrift.Protocol.TType.I64;
					field4.ID = 4;
					op.WriteFieldBegin(field4);
					op.WriteI64(RoomId);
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
			public bool Result;
			public bool TownServerIp;
			public bool TownServerPort;
			public bool RoomId;
		}
	}

	/// <summary>
	/// Request with a single optional 64-bit field, TownId, with ID 1.
	/// </summary>
	public class DSTownBookingReq : ReqBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		private long _TownId;
		private DSTownBookingReq.Isset __isset;

		public DSTownBookingReq()
		{
		}

		public long TownId
		{
			get
			{
				return _TownId;
			}
			set
			{
				__isset.TownId = true;
				_TownId = value;
			}
		}

		/// <summary>
		/// A TownId field that arrives with any wire type other than I64 is skipped, and the
		/// property keeps its prior value.
		/// </summary>
		public void Read(Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				for (;;)
				{
					Thrift.Protocol.TField tField = ip.ReadFieldBegin();
					if (tField.Type == Thrift.Protocol.TType.Stop)
					{
						break;
					}
					switch (tField.ID)
					{
					case 1:
						if (tField.Type == Thrift.Protocol.TType.I64)
						{
							TownId = ip.ReadI64();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					default:
						Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("DSTownBookingReq");
				op.WriteStructBegin(struc);
				// Without a setter call, the struct is written with no fields, just the Stop
				// marker.
				if (__isset.TownId)
				{
					Thrift.Protocol.TField field = default(Thrift.Protocol.TField);
					field.Name = "TownId";
					field.Type = Thrift.Protocol.TType.I64;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI64(TownId);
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
			public bool TownId;
		}
	}

	/// <summary>
	/// Plain struct, not derived from ReqBase or AckBase, so it is serialized on its own or nested
	/// inside other messages.
	/// </summary>
	public class Dweller : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		private int _DwellerGroupRef;
		private int _DwellerRef;
		private DwellerActionState _ActionState;
		/// <summary>
		/// Held as a DateTime but carried on the wire as its Ticks count in an I64 field.
		/// </summary>
		private System.DateTime _ActionRewardStartAt;
		private Dweller.Isset __isset;

		public Dweller()
		{
		}

		public int DwellerGroupRef
		{
			get
			{
				return _DwellerGroupRef;
			}
			set
			{
				__isset.DwellerGroupRef = true;
				_DwellerGroupRef = value;
			}
		}

		public int DwellerRef
		{
			get
			{
				return _DwellerRef;
			}
			set
			{
				__isset.DwellerRef = true;
				_DwellerRef = value;
			}
		}

		public DwellerActionState ActionState
		{
			get
			{
				return _ActionState;
			}
			set
			{
				__isset.ActionState = true;
				_ActionState = value;
			}
		}

		public System.DateTime ActionRewardStartAt
		{
			get
			{
				return _ActionRewardStartAt;
			}
			set
			{
				__isset.ActionRewardStartAt = true;
				_ActionRewardStartAt = value;
			}
		}

		public void Read(Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				for (;;)
				{
					Thrift.Protocol.TField tField = ip.ReadFieldBegin();
					if (tField.Type == Thrift.Protocol.TType.Stop)
					{
						break;
					}
					switch (tField.ID)
					{
					case 1:
						if (tField.Type == Thrift.Protocol.TType.I32)
						{
							DwellerGroupRef = ip.ReadI32();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 2:
						if (tField.Type == Thrift.Protocol.TType.I32)
						{
							DwellerRef = ip.ReadI32();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 3:
						if (tField.Type == Thrift.Protocol.TType.I32)
						{
							this.ActionState = (DwellerActionState)ip.ReadI32();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 4:
						if (tField.Type == Thrift.Protocol.TType.I64)
						{
							// The tick count is turned back into a DateTime with an unspecified
							// Kind. A count outside the range DateTime accepts makes the
							// constructor throw ArgumentOutOfRangeException, which passes through
							// the finally block. A value of 0 reads back as DateTime.MinValue.
							ActionRewardStartAt = new System.DateTime(ip.ReadI64());
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					default:
						Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Dweller");
				op.WriteStructBegin(struc);
				if (__isset.DwellerGroupRef)
				{
					Thrift.Protocol.TField field = default(Thrift.Protocol.TField);
					field.Name = "DwellerGroupRef";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(DwellerGroupRef);
					op.WriteFieldEnd();
				}
				if (__isset.DwellerRef)
				{
					Thrift.Protocol.TField field2 = default(Thrift.Protocol.TField);
					field2.Name = "DwellerRef";
					field2.Type = Thrift.Protocol.TType.I32;
					field2.ID = 2;
					op.WriteFieldBegin(field2);
					op.WriteI32(DwellerRef);
					op.WriteFieldEnd();
				}
				if (__isset.ActionState)
				{
					Thrift.Protocol.TField field3 = default(Thrift.Protocol.TField);
					field3.Name = "ActionState";
					field3.Type = Thrift.Protocol.TType.I32;
					field3.ID = 3;
					op.WriteFieldBegin(field3);
					op.WriteI32((int)ActionState);
					op.WriteFieldEnd();
				}
				if (__isset.ActionRewardStartAt)
				{
					Thrift.Protocol.TField field4 = default(Thrift.Protocol.TField);
					field4.Name = "ActionRewardStartAt";
					field4.Type = Thrift.Protocol.TType.I64;
					field4.ID = 4;
					op.WriteFieldBegin(field4);
					// Only Ticks is sent, so the Kind of the value is not carried and the reader
					// gets an unspecified Kind back.
					op.WriteI64(ActionRewardStartAt.Ticks);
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
			public bool DwellerGroupRef;
			public bool DwellerRef;
			public bool ActionState;
			public bool ActionRewardStartAt;
		}
	}

	/// <summary>
	/// Acknowledgement pairing a result enum (1) with a list of change entries (2), each one a
	/// DwellerActionChangeBase struct.
	/// </summary>
	public class DwellerActionCapacityIncreaseAck : AckBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		private DwellerActionResult _Result;
		private System.Collections.Generic.List<DwellerActionChangeBase> _DwellerActionChangeList;
		private DwellerActionCapacityIncreaseAck.Isset __isset;

		public DwellerActionCapacityIncreaseAck()
		{
		}

		public DwellerActionResult Result
		{
			get
			{
				return _Result;
			}
			set
			{
				__isset.Result = true;
				_Result = value;
			}
		}

		public System.Collections.Generic.List<DwellerActionChangeBase> DwellerActionChangeList
		{
			get
			{
				return _DwellerActionChangeList;
			}
			set
			{
				__isset.DwellerActionChangeList = true;
				_DwellerActionChangeList = value;
			}
		}

		public void Read(Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				for (;;)
				{
					Thrift.Protocol.TField tField = ip.ReadFieldBegin();
					if (tField.Type == Thrift.Protocol.TType.Stop)
					{
						break;
					}
					switch (tField.ID)
					{
					case 1:
						if (tField.Type == Thrift.Protocol.TType.I32)
						{
							Result = (DwellerActionResult)ip.ReadI32();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 2:
						if (tField.Type == Thrift.Protocol.TType.List)
						{
							// A fresh list replaces any previous one. The loop runs once per count
							// in the list header, and each element is built and then filled by its
							// own Read before it is added. A count of 0 leaves an empty, non-null
							// list.
							DwellerActionChangeList = new System.Collections.Generic.List<DwellerActionChangeBase>();
							Thrift.Protocol.TList tList = ip.ReadListBegin();
							for (int i = 0; i < tList.Count; i++)
							{
								DwellerActionChangeBase dwellerActionChangeBase = new DwellerActionChangeBase();
								dwellerActionChangeBase.Read(ip);
								DwellerActionChangeList.Add(dwellerActionChangeBase);
							}
							// ReadListEnd must follow the elements so that the protocol's state
							// matches the list header before ReadFieldEnd.
							ip.ReadListEnd();
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					default:
						Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("DwellerActionCapacityIncreaseAck");
				op.WriteStructBegin(struc);
				if (__isset.Result)
				{
					Thrift.Protocol.TField field = default(Thrift.Protocol.TField);
					field.Name = "Result";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Result);
					op.WriteFieldEnd();
				}
				// An empty list is treated like null and not written. For example, setting
				// DwellerActionChangeList to a new empty list sends no field 2, so the receiver's
				// property stays null instead of holding an empty list.
				if (__isset.DwellerActionChangeList && DwellerActionChangeList != null && DwellerActionChangeList.Count != 0)
				{
					Thrift.Protocol.TField field2 = default(Thrift.Protocol.TField);
					field2.Name = "DwellerActionChangeList";
					field2.Type = Thrift.Protocol.TType.List;
					field2.ID = 2;
					op.WriteFieldBegin(field2);
					// The header's count is taken from the list before the elements are written,
					// so the list must not change during Write. Changing it makes the enumerator
					// throw InvalidOperationException, and a null element throws when its Write is
					// called.
					op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, DwellerActionChangeList.Count));
					using (System.Collections.Generic.List<DwellerActionChangeBase>.Enumerator enumerator = DwellerActionChangeList.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							DwellerActionChangeBase current = enumerator.Current;
							current.Write(op);
						}
					}
					op.WriteListEnd();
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
			public bool Result;
			public bool DwellerActionChangeList;
		}
	}

	/// <summary>
	/// Request with no fields of its own: Write sends an empty struct, and Read accepts any struct
	/// by skipping every field.
	/// </summary>
	public class DwellerActionCapacityIncreaseReq : ReqBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		public DwellerActionCapacityIncreaseReq()
		{
		}

		public void Read(Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				for (;;)
				{
					Thrift.Protocol.TField tField = ip.ReadFieldBegin();
					if (tField.Type == Thrift.Protocol.TType.Stop)
					{
						break;
					}
					// Every field is skipped whatever its ID, so all incoming content is consumed
					// and none of it is kept.
					Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("DwellerActionCapacityIncreaseReq");
				op.WriteStructBegin(struc);
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}
	}

	/// <summary>
	/// Wrapper with two optional nested structs: a capacity change (1) and a state change (2).
	/// Nothing here limits it to one of them, so Write sends whichever are flagged and non-null,
	/// and a reader may see both, one or neither.
	/// </summary>
	public class DwellerActionChangeBase : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		private DwellerActionChangeCapacity _DwellerActionChangeCapacity;
		private DwellerActionChangeState _DwellerActionChangeState;
		private DwellerActionChangeBase.Isset __isset;

		public DwellerActionChangeBase()
		{
		}

		public DwellerActionChangeCapacity DwellerActionChangeCapacity
		{
			get
			{
				return _DwellerActionChangeCapacity;
			}
			set
			{
				__isset.DwellerActionChangeCapacity = true;
				_DwellerActionChangeCapacity = value;
			}
		}

		public DwellerActionChangeState DwellerActionChangeState
		{
			get
			{
				return _DwellerActionChangeState;
			}
			set
			{
				__isset.DwellerActionChangeState = true;
				_DwellerActionChangeState = value;
			}
		}

		public void Read(Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				for (;;)
				{
					Thrift.Protocol.TField tField = ip.ReadFieldBegin();
					if (tField.Type == Thrift.Protocol.TType.Stop)
					{
						break;
					}
					switch (tField.ID)
					{
					case 1:
						if (tField.Type == Thrift.Protocol.TType.Struct)
						{
							// As in the other struct reads, the instance is flagged as set before
							// its own Read fills it, so a failed nested read leaves a partly
							// filled object in place.
							DwellerActionChangeCapacity = new DwellerActionChangeCapacity();
							DwellerActionChangeCapacity.Read(ip);
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					case 2:
						if (tField.Type == Thrift.Protocol.TType.Struct)
						{
							DwellerActionChangeState = new DwellerActionChangeState();
							DwellerActionChangeState.Read(ip);
						}
						else
						{
							Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
						}
						break;
					default:
						Thrift.Protocol.TProtocolUtil.Skip(ip, tField.Type);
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("DwellerActionChangeBase");
				op.WriteStructBegin(struc);
				// A null assigned through the setter raises the flag, but this check keeps the
				// field out of the output.
				if (__isset.DwellerActionChangeCapacity && DwellerActionChangeCapacity != null)
				{
					Thrift.Protocol.TField field = default(Thrift.Protocol.TField);
					field.Name = "DwellerActionChangeCapacity";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 1;
					op.WriteFieldBegin(field);
					DwellerActionChangeCapacity.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.DwellerActionChangeState && DwellerActionChangeState != null)
				{
					Thrift.Protocol.TField field2 = default(Thrift.Protocol.TField);
					field2.Name = "DwellerActionChangeState";
					field2.Type = Thrift.Protocol.TType.Struct;
					field2.ID = 2;
					op.WriteFieldBegin(field2);
					DwellerActionChangeState.Write(op);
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
		/// The two flags are independent, and Write checks each on its own.
		/// </summary>
		private struct Isset
		{
			public bool DwellerActionChangeCapacity;
			public bool DwellerActionChangeState;
		}
	}
}
