/*
 * Serializes, with the Thrift protocol API, a silo capacity-increase request carrying one
 * warehouse reference, the acknowledgement returned for it, and the silo change record that
 * acknowledgement can list. The ack pairs a SiloResult code with barn, silo and warehouse change
 * lists. Its Read decodes each element through that element type's own Read, and SiloChangeBase in
 * turn decodes its optional item-count and capacity records. Setters flag fields as present, and
 * Write emits only flagged fields, skipping null references and null or empty lists. Read skips
 * unknown IDs and mismatched wire types.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	public class SiloCapacityIncreaseReq : ReqBase, TBase
	{
		private int _WareHouseRef;
		/// <summary>
		/// Separates a never-set WareHouseRef from one set to 0, since both hold 0.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool WareHouseRef;
		}

    
		public SiloCapacityIncreaseReq() {
		}

    
		public int WareHouseRef {
			get {
				return _WareHouseRef;
			}
			set {
				__isset.WareHouseRef = true;
				this._WareHouseRef = value;
			}
		}

		public void Read (TProtocol ip)
		{
			// Paired with the decrement in finally, so the protocol's depth count stays balanced
			// even when reading throws.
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
					// Only ID 1 with type I32 fills WareHouseRef; any other field is skipped, so
					// an unset request reads back as 0 with its flag clear.
					switch (field.ID)
					{
						case 1:
						if (field.Type == TType.I32) {
							WareHouseRef = ip.ReadI32();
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
				TStruct struc = new TStruct("SiloCapacityIncreaseReq");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// Setting WareHouseRef, even to 0, is enough for it to be written.
				if (__isset.WareHouseRef) {
					field.Name = "WareHouseRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(WareHouseRef);
					op.WriteFieldEnd();
				}
				// The Stop marker is written even when no field was, so an empty request is still
				// a valid struct.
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
	/// Each list can be null, empty or filled independently, and only the non-empty ones reach the
	/// wire.
	/// </summary>
	public class SiloCapacityIncreaseAck : AckBase, TBase
	{
		private SiloResult _Result;
		private List<BarnChangeBase> _BarnChangeList;
		private List<SiloChangeBase> _SiloChangeList;
		private List<WareHouseChangeBase> _WareHouseChangeList;
		private Isset __isset;
		private struct Isset {
			public bool Result;
			public bool BarnChangeList;
			public bool SiloChangeList;
			public bool WareHouseChangeList;
		}

    
		public SiloCapacityIncreaseAck() {
		}

    
		public SiloResult Result {
			get {
				return _Result;
			}
			set {
				__isset.Result = true;
				this._Result = value;
			}
		}

    
		public List<BarnChangeBase> BarnChangeList {
			get {
				return _BarnChangeList;
			}
			set {
				__isset.BarnChangeList = true;
				this._BarnChangeList = value;
			}
		}

    
		public List<SiloChangeBase> SiloChangeList {
			get {
				return _SiloChangeList;
			}
			set {
				__isset.SiloChangeList = true;
				this._SiloChangeList = value;
			}
		}

    
		public List<WareHouseChangeBase> WareHouseChangeList {
			get {
				return _WareHouseChangeList;
			}
			set {
				__isset.WareHouseChangeList = true;
				this._WareHouseChangeList = value;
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
							// Cast without range checking, so a code outside SiloResult's members
							// is kept as a raw value.
							Result = (SiloResult)ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 2:
						if (field.Type == TType.List) {
							{
								// A present list field always yields a new list, empty if the
								// header count is 0. An absent field leaves the property as it
								// was.
								BarnChangeList = new List<BarnChangeBase>();
								TList _list17 = ip.ReadListBegin();
								for( int _i18 = 0; _i18 < _list17.Count; ++_i18)
								{
									BarnChangeBase _elem19;
                  _elem19 = new BarnChangeBase();
                  _elem19.Read(ip);
									BarnChangeList.Add(_elem19);
								}
								ip.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 3:
						if (field.Type == TType.List) {
							{
								SiloChangeList = new List<SiloChangeBase>();
								TList _list20 = ip.ReadListBegin();
								for( int _i21 = 0; _i21 < _list20.Count; ++_i21)
								{
									SiloChangeBase _elem22;
                  _elem22 = new SiloChangeBase();
                  _elem22.Read(ip);
									SiloChangeList.Add(_elem22);
								}
								ip.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 4:
						if (field.Type == TType.List) {
							{
								WareHouseChangeList = new List<WareHouseChangeBase>();
								TList _list23 = ip.ReadListBegin();
								for( int _i24 = 0; _i24 < _list23.Count; ++_i24)
								{
									WareHouseChangeBase _elem25;
                  _elem25 = new WareHouseChangeBase();
                  _elem25.Read(ip);
									WareHouseChangeList.Add(_elem25);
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

		public void Write(TProtocol op) {
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("SiloCapacityIncreaseAck");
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
				// Empty lists are dropped on write. For example, a read ack holding an empty
				// BarnChangeList writes no field 2, and reading that output gives null.
				if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
					field.Name = "BarnChangeList";
					field.Type = TType.List;
					field.ID = 2;
					op.WriteFieldBegin(field);
					{
						// The element type is declared as Struct, and the count is fixed before
						// the loop, matching how Read sizes its loop.
						op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
						foreach (BarnChangeBase _iter26 in BarnChangeList)
						{
							_iter26.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
					field.Name = "SiloChangeList";
					field.Type = TType.List;
					field.ID = 3;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
						foreach (SiloChangeBase _iter27 in SiloChangeList)
						{
							_iter27.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (WareHouseChangeList != null && __isset.WareHouseChangeList && WareHouseChangeList.Count != 0) {
					field.Name = "WareHouseChangeList";
					field.Type = TType.List;
					field.ID = 4;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, WareHouseChangeList.Count));
						foreach (WareHouseChangeBase _iter28 in WareHouseChangeList)
						{
							_iter28.Write(op);
						}
						op.WriteListEnd();
					}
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
	/// <summary>
	/// Carries an item-count change (ID 1) and a capacity change (ID 2) as separate optional
	/// members. Either, both or neither may be set.
	/// </summary>
	public class SiloChangeBase : TBase
	{
		private SiloItemChangeCount _SiloItemChangeCount;
		private SiloChangeCapacity _SiloChangeCapacity;
		private Isset __isset;
		private struct Isset {
			public bool SiloItemChangeCount;
			public bool SiloChangeCapacity;
		}

    
		public SiloChangeBase() {
		}

    
		public SiloItemChangeCount SiloItemChangeCount {
			get {
				return _SiloItemChangeCount;
			}
			set {
				__isset.SiloItemChangeCount = true;
				this._SiloItemChangeCount = value;
			}
		}

    
		public SiloChangeCapacity SiloChangeCapacity {
			get {
				return _SiloChangeCapacity;
			}
			set {
				__isset.SiloChangeCapacity = true;
				this._SiloChangeCapacity = value;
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
							// Assigning before Read flags the member even if the nested decode
							// fails partway.
							SiloItemChangeCount = new SiloItemChangeCount();
							SiloItemChangeCount.Read(ip);
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 2:
						if (field.Type == TType.Struct) {
							SiloChangeCapacity = new SiloChangeCapacity();
							SiloChangeCapacity.Read(ip);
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
				TStruct struc = new TStruct("SiloChangeBase");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// Requires both a non-null value and a set flag, so a member assigned null is
				// omitted.
				if (SiloItemChangeCount != null && __isset.SiloItemChangeCount) {
					field.Name = "SiloItemChangeCount";
					field.Type = TType.Struct;
					field.ID = 1;
					op.WriteFieldBegin(field);
					SiloItemChangeCount.Write(op);
					op.WriteFieldEnd();
				}
				if (SiloChangeCapacity != null && __isset.SiloChangeCapacity) {
					field.Name = "SiloChangeCapacity";
					field.Type = TType.Struct;
					field.ID = 2;
					op.WriteFieldBegin(field);
					SiloChangeCapacity.Write(op);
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
