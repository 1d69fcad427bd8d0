/*
 * Carries two integer references, MainQuestRef and CloseNpcRef, as a Thrift struct with field IDs
 * 1 and 2. Each property setter records in the private Isset flags that a value was assigned, and
 * Write emits only flagged fields, so an unassigned int is left out rather than sent as 0. Read
 * walks the incoming fields by ID, assigns matching I32 values through those same setters, and
 * skips anything else.
 */
using System;
using Thrift;
using Thrift.Protocol;

namespace QuavaRix
{
	public class MainQuestFixedNpcOrderSupplyReq : ReqBase, TBase
	{
		private int _MainQuestRef;
		private int _CloseNpcRef;
		/// <summary>
		/// Records which properties have been assigned; the flags are only ever set, never cleared,
		/// so a reused instance keeps writing fields assigned earlier.
		/// </summary>
		private Isset __isset;

		public MainQuestFixedNpcOrderSupplyReq()
		{
		}

		public int MainQuestRef
		{
			get
			{
				return _MainQuestRef;
			}
			set
			{
				__isset.MainQuestRef = true;
				this._MainQuestRef = value;
			}
		}

		public int CloseNpcRef
		{
			get
			{
				return _CloseNpcRef;
			}
			set
			{
				__isset.CloseNpcRef = true;
				this._CloseNpcRef = value;
			}
		}


		/// <summary>
		/// Fields absent from the input leave the current values and flags untouched, so reading
		/// into an already used instance merges into it rather than replacing it.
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
						if (field.Type == TType.I32) {
							MainQuestRef = ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 2:
						if (field.Type == TType.I32) {
							CloseNpcRef = ip.ReadI32();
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
				TStruct struc = new TStruct("MainQuestFixedNpcOrderSupplyReq");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.MainQuestRef) {
					field.Name = "MainQuestRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(MainQuestRef);
					op.WriteFieldEnd();
				}
				if (__isset.CloseNpcRef) {
					field.Name = "CloseNpcRef";
					field.Type = TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(CloseNpcRef);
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
			public bool MainQuestRef;
			public bool CloseNpcRef;
		}
	}
}
