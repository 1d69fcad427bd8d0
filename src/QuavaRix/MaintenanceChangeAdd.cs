/*
 * Wraps one Maintenance struct as field 1 of a Thrift struct and hands its encoding to
 * Maintenance.Read and Maintenance.Write. The nested struct is read into a freshly created
 * instance, and it is written only when it is both flagged and non-null.
 */
using System;
using Thrift;
using Thrift.Protocol;

namespace QuavaRix
{
	public class MaintenanceChangeAdd : TBase
	{
		private Maintenance _NewMaintenance;
		private Isset __isset;

		public MaintenanceChangeAdd()
		{
		}

		public Maintenance NewMaintenance
		{
			get
			{
				return _NewMaintenance;
			}
			set
			{
				__isset.NewMaintenance = true;
				this._NewMaintenance = value;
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
							// A new instance is built for each occurrence, so a previously held
							// Maintenance is replaced, not updated in place.
							NewMaintenance = new Maintenance();
							NewMaintenance.Read(ip);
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
				TStruct struc = new TStruct("MaintenanceChangeAdd");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// Assigning null still flags the property, so the null check is what keeps Write
				// from calling into a missing object; such a field is simply left out.
				if (NewMaintenance != null && __isset.NewMaintenance) {
					field.Name = "NewMaintenance";
					field.Type = TType.Struct;
					field.ID = 1;
					op.WriteFieldBegin(field);
					NewMaintenance.Write(op);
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
			public bool NewMaintenance;
		}
	}
}
