/*
 * Holds two optional nested change structs, MaintenanceChangeAdd as field 1 and
 * MaintenanceChangeRemove as field 2, and serializes them as a Thrift struct. Read creates a new
 * instance for whichever of the two IDs appears and passes the protocol to that instance's Read;
 * Write emits each member that is flagged and non-null. Nothing here limits the pair to one
 * member, so either, both or neither may be present on the wire and after reading.
 */
using System;
using Thrift;
using Thrift.Protocol;

namespace QuavaRix
{
	public class MaintenanceChangeBase : TBase
	{
		private MaintenanceChangeAdd _MaintenanceChangeAdd;
		private MaintenanceChangeRemove _MaintenanceChangeRemove;
		private Isset __isset;

		public MaintenanceChangeBase()
		{ 
		}

		public MaintenanceChangeAdd MaintenanceChangeAdd
		{
			get
			{
				return _MaintenanceChangeAdd;
			}
			set
			{
				__isset.MaintenanceChangeAdd = true;
				this._MaintenanceChangeAdd = value;
			}
		}

		public MaintenanceChangeRemove MaintenanceChangeRemove
		{
			get
			{
				return _MaintenanceChangeRemove;
			}
			set
			{
				__isset.MaintenanceChangeRemove = true;
				this._MaintenanceChangeRemove = value;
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
							MaintenanceChangeAdd = new MaintenanceChangeAdd();
							// The child's own Read raises the shared recursion depth again for
							// this nested level before parsing its fields.
							MaintenanceChangeAdd.Read(ip);
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 2:
						if (field.Type == TType.Struct) {
							MaintenanceChangeRemove = new MaintenanceChangeRemove();
							MaintenanceChangeRemove.Read(ip);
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
				TStruct struc = new TStruct("MaintenanceChangeBase");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// Members are written in ID order, add before remove, each guarded separately; a
				// null member is dropped even if its setter ran.
				if (MaintenanceChangeAdd != null && __isset.MaintenanceChangeAdd) {
					field.Name = "MaintenanceChangeAdd";
					field.Type = TType.Struct;
					field.ID = 1;
					op.WriteFieldBegin(field);
					MaintenanceChangeAdd.Write(op);
					op.WriteFieldEnd();
				}
				if (MaintenanceChangeRemove != null && __isset.MaintenanceChangeRemove) {
					field.Name = "MaintenanceChangeRemove";
					field.Type = TType.Struct;
					field.ID = 2;
					op.WriteFieldBegin(field);
					MaintenanceChangeRemove.Write(op);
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
			public bool MaintenanceChangeAdd;
			public bool MaintenanceChangeRemove;
		}
	}
}
