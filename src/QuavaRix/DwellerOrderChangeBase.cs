/*
 * Carries up to three optional change records, an add, a remove and a time change, each stored as
 * a nested struct under IDs 1, 2 and 3. Read fills whichever of them appear in the stream,
 * creating a new object for each and passing the stream to that object's own Read. Write emits
 * each one that is both flagged and non-null, always in ID order. The code allows any combination
 * to be present at once, including none or all three.
 */
namespace QuavaRix {
	using System;
	using Thrift;
	using Thrift.Collections;
	using Thrift.Protocol;
	using Thrift.Transport;
	
	
	public class DwellerOrderChangeBase : TBase
	{

		private DwellerOrderChangeAdd _DwellerOrderChangeAdd;

		public DwellerOrderChangeAdd DwellerOrderChangeAdd
		{
			get
			{
				return _DwellerOrderChangeAdd;
			}
			set
			{
				__isset.DwellerOrderChangeAdd = true;
				this._DwellerOrderChangeAdd = value;
			}
		}

		private DwellerOrderChangeRemove _DwellerOrderChangeRemove;

		public DwellerOrderChangeRemove DwellerOrderChangeRemove
		{
			get
			{
				return _DwellerOrderChangeRemove;
			}
			set
			{
				__isset.DwellerOrderChangeRemove = true;
				this._DwellerOrderChangeRemove = value;
			}
		}

		private DwellerOrderChangeTime _DwellerOrderChangeTime;

		public DwellerOrderChangeTime DwellerOrderChangeTime
		{
			get
			{
				return _DwellerOrderChangeTime;
			}
			set
			{
				__isset.DwellerOrderChangeTime = true;
				this._DwellerOrderChangeTime = value;
			}
		}


		/// <summary>
		/// An unknown ID, or a known ID with a non-struct wire type, is skipped, so input with
		/// extra fields still parses. Members that the input does not mention keep what they held
		/// before.
		/// </summary>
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
								DwellerOrderChangeAdd = new DwellerOrderChangeAdd();
								DwellerOrderChangeAdd.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.Struct) {
								DwellerOrderChangeRemove = new DwellerOrderChangeRemove();
								DwellerOrderChangeRemove.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.Struct) {
								DwellerOrderChangeTime = new DwellerOrderChangeTime();
								DwellerOrderChangeTime.Read(ip);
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
				TStruct struc = new TStruct("DwellerOrderChangeBase");
				op.WriteStructBegin(struc);
				// One TField instance is reused for all three members. Each block sets name, type
				// and ID before WriteFieldBegin, so nothing carries over from the previous member.
				TField field = new TField();
				if (DwellerOrderChangeAdd != null && __isset.DwellerOrderChangeAdd) {
					field.Name = "DwellerOrderChangeAdd";
					field.Type = TType.Struct;
					field.ID = 1;
					op.WriteFieldBegin(field);
					DwellerOrderChangeAdd.Write(op);
					op.WriteFieldEnd();
				}
				if (DwellerOrderChangeRemove != null && __isset.DwellerOrderChangeRemove) {
					field.Name = "DwellerOrderChangeRemove";
					field.Type = TType.Struct;
					field.ID = 2;
					op.WriteFieldBegin(field);
					DwellerOrderChangeRemove.Write(op);
					op.WriteFieldEnd();
				}
				if (DwellerOrderChangeTime != null && __isset.DwellerOrderChangeTime) {
					field.Name = "DwellerOrderChangeTime";
					field.Type = TType.Struct;
					field.ID = 3;
					op.WriteFieldBegin(field);
					DwellerOrderChangeTime.Write(op);
					op.WriteFieldEnd();
				}
				// The stop marker is written even when no member qualified. This gives an empty
				// struct, which Read accepts and leaves all three members null.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		struct Isset {
			public bool DwellerOrderChangeAdd;
			public bool DwellerOrderChangeRemove;
			public bool DwellerOrderChangeTime;
		}
		Isset __isset;

	}

}
