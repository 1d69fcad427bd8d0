/*
 * Carries one crop-state update for a farm: an int farm number, an int crop reference, a growth
 * timestamp and a 64-bit helper id. Each field is optional and flagged when assigned. The
 * timestamp travels as a raw DateTime tick count in an I64 field and is rebuilt from that count on
 * read. Otherwise Read and Write follow the same field-ID dispatch and set-flag rules as the other
 * change structs nested in FarmChangeBase.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix {
	public class FarmChangeCropState : Thrift.Protocol.TBase
	{
		private int _FarmNo;
		public int FarmNo
		{
			get
			{
				return _FarmNo;
			}
			set
			{
				__isset.FarmNo = true;
				this._FarmNo = value;
			}
		}

		private int _CropRef;
		public int CropRef
		{
			get
			{
				return _CropRef;
			}
			set
			{
				__isset.CropRef = true;
				this._CropRef = value;
			}
		}

		/// <summary>
		/// The value makes the round trip only through Ticks, so the DateTimeKind is not carried.
		/// After Read, Kind is always Unspecified, whatever Kind the writer had.
		/// </summary>
		private DateTime _GrowAt;
		public DateTime GrowAt
		{
			get
			{
				return _GrowAt;
			}
			set
			{
				__isset.GrowAt = true;
				this._GrowAt = value;
			}
		}

		private long _HelperId;
		public long HelperId
		{
			get
			{
				return _HelperId;
			}
			set
			{
				__isset.HelperId = true;
				this._HelperId = value;
			}
		}

		private Isset __isset;
		private struct Isset {
			public bool FarmNo;
			public bool CropRef;
			public bool GrowAt;
			public bool HelperId;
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
								FarmNo = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.I32) {
								CropRef = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.I64) {
								// new DateTime(long) throws ArgumentOutOfRangeException for counts
								// below 0 or above DateTime.MaxValue.Ticks, so a bad I64 here
								// stops the whole Read. The finally block still restores the
								// recursion depth. One tick is 100 nanoseconds, so a count of
								// 10,000,000 is one second after DateTime's minimum.
								GrowAt = new DateTime(ip.ReadI64());
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == TType.I64) {
								HelperId = ip.ReadI64();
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

		public void Write(TProtocol op) {
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("FarmChangeCropState");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.FarmNo) {
					field.Name = "FarmNo";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(FarmNo);
					op.WriteFieldEnd();
				}
				if (__isset.CropRef) {
					field.Name = "CropRef";
					field.Type = TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(CropRef);
					op.WriteFieldEnd();
				}
				// If GrowAt was assigned default(DateTime), it is sent as tick count 0. If it was
				// never assigned, it is left out.
				if (__isset.GrowAt) {
					field.Name = "GrowAt";
					field.Type = TType.I64;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI64(GrowAt.Ticks);
					op.WriteFieldEnd();
				}
				if (__isset.HelperId) {
					field.Name = "HelperId";
					field.Type = TType.I64;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI64(HelperId);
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
