/*
 * Carries a notification holding a list of MaintenanceChangeBase entries as field 1 of a Thrift
 * struct. Read builds a new list and fills it by letting each element read itself in turn, up to
 * the count in the list header; Write emits a header with the current count and then each element.
 * Element order on the wire therefore matches list order in both directions.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Protocol;

namespace QuavaRix
{
	public class MaintenanceChangeNoti : NotiBase, TBase
	{
		private List<MaintenanceChangeBase> _MaintenanceChangeList;
		private Isset __isset;

		public MaintenanceChangeNoti()
		{
		}

		public List<MaintenanceChangeBase> MaintenanceChangeList
		{
			get
			{
				return _MaintenanceChangeList;
			}
			set
			{
				__isset.MaintenanceChangeList = true;
				this._MaintenanceChangeList = value;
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
						if (field.Type == TType.List) {
							{
								// The list is replaced on every occurrence of field 1 and its flag
								// set, even when the header reports zero elements.
								MaintenanceChangeList = new List<MaintenanceChangeBase>();
								TList _list32 = ip.ReadListBegin();
								for( int _i33 = 0; _i33 < _list32.Count; ++_i33)
								{
									MaintenanceChangeBase _elem34 = new MaintenanceChangeBase();
									_elem34 = new MaintenanceChangeBase();
									_elem34.Read(ip);
									MaintenanceChangeList.Add(_elem34);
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

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("MaintenanceChangeNoti");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.MaintenanceChangeList) {
					// A flagged but null or empty list is not written, so the receiver sees no
					// list field at all and its MaintenanceChangeList stays null.
					if (MaintenanceChangeList != null && MaintenanceChangeList.Count != 0) {
						field.Name = "MaintenanceChangeList";
						field.Type = TType.List;
						field.ID = 1;
						op.WriteFieldBegin(field);
						{
							op.WriteListBegin(new TList(TType.Struct, MaintenanceChangeList.Count));
							foreach (MaintenanceChangeBase _iter35 in MaintenanceChangeList)
							{
								_iter35.Write(op);
							}
							op.WriteListEnd();
						}
						op.WriteFieldEnd();
					}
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
			public bool MaintenanceChangeList;
		}
	}
}
