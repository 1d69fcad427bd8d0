/*
 * Carries four optional numeric fields as fields 1 to 4 of a Thrift struct: three 64-bit IDs and a
 * 32-bit Number. Read dispatches on the field ID and accepts a value only when its wire type
 * matches, skipping anything else. Write emits each field whose Isset flag the setter raised, in
 * ID order.
 */
using Thrift.Protocol;

namespace QuavaRix
{
	public class FurnitureDiceRoute : RouteBase, TBase
	{
		private long _ActorId;
		private long _SyncId;
		private long _FurnitureId;
		private int _Number;
		/// <summary>
		/// Each flag starts false and is raised only by the matching property setter, which Read
		/// also uses.
		/// </summary>
		private Isset __isset;

		public FurnitureDiceRoute()
		{
		}

		public long ActorId
		{
			get { return _ActorId; }
			set { this.__isset.ActorId = true; _ActorId = value; }
		}

		public long SyncId
		{
			get { return _SyncId; }
			set { this.__isset.SyncId = true; _SyncId = value; }
		}

		public long FurnitureId
		{
			get { return _FurnitureId; }
			set { this.__isset.FurnitureId = true; _FurnitureId = value; }
		}

		public int Number
		{
			get { return _Number; }
			set { this.__isset.Number = true; _Number = value; }
		}
		

		#region Read/Write

		public void Read (TProtocol ip)
		{
			TField field;
			ip.IncrementRecursionDepth();
			try
			{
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
						// Example: an ActorId sent as I32 instead of I64 fails this check and is
						// skipped, leaving ActorId 0 with its flag false, so a later Write omits
						// it.
						if (field.Type == TType.I64) {
							ActorId = ip.ReadI64();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
					case 2:
						if (field.Type == TType.I64) {
							SyncId = ip.ReadI64();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
					case 3:
						if (field.Type == TType.I64) {
							FurnitureId = ip.ReadI64();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
					case 4:
						if (field.Type == TType.I32) {
							// Number is read as I32; an I64 in this slot is skipped, not narrowed.
							Number = ip.ReadI32();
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
				TStruct struc = new TStruct("FurnitureDiceRoute");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// Fields whose flags were never raised are left out entirely rather than written
				// as zero, so an unset ActorId differs from ActorId = 0 on the wire.
				if (__isset.ActorId) {
					field.Name = "ActorId";
					field.Type = TType.I64;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI64(ActorId);
					op.WriteFieldEnd();
				}
				if (__isset.SyncId) {
					field.Name = "SyncId";
					field.Type = TType.I64;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI64(SyncId);
					op.WriteFieldEnd();
				}
				if (__isset.FurnitureId) {
					field.Name = "FurnitureId";
					field.Type = TType.I64;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI64(FurnitureId);
					op.WriteFieldEnd();
				}
				if (__isset.Number) {
					field.Name = "Number";
					field.Type = TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32(Number);
					op.WriteFieldEnd();
				}
				// The stop marker is written even when no field was, so an empty instance still
				// forms a complete struct.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		#endregion

		private struct Isset
		{
			public bool ActorId;
			public bool SyncId;
			public bool FurnitureId;
			public bool Number;
		}
	}

}
