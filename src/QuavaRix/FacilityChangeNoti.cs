/*
 * Notifies which facilities changed and how, carrying a list of FacilityChangeBase entries as
 * Thrift list field 1. Read and Write are declared with new, hiding NotiBase's members. A call
 * through a NotiBase-typed reference binds to the base versions. Calls through this type, or
 * through TBase because the class lists it again, reach these.
 */
using System.Collections.Generic;

namespace QuavaRix
{
	/// <summary>
	/// 어떤 시설에 어떤 변화가 생겼는지 알림
	/// </summary>
	public class FacilityChangeNoti : NotiBase, Thrift.Protocol.TBase
	{

		public FacilityChangeNoti()
		{
		}

		private List<FacilityChangeBase> _FacilityChangeList;

		public List<FacilityChangeBase> FacilityChangeList
		{
			get
			{
				return _FacilityChangeList;
			}
			set
			{
				__isset.FacilityChangeList = true;
				this._FacilityChangeList = value;
			}
		}


		private new Isset __isset;
		private new struct Isset
		{
			public bool FacilityChangeList;
		}

		public new void Read(Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				iprot.ReadStructBegin();
				while (true)
				{
					Thrift.Protocol.TField field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop)
					{
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.List)
							{
								{
									// Each read replaces the list with a fresh one and appends
									// exactly as many entries as the list header's count, each
									// decoded by FacilityChangeBase.Read.
									FacilityChangeList = new List<FacilityChangeBase>();
									Thrift.Protocol.TList _list37 = iprot.ReadListBegin();
									for( int _i38 = 0; _i38 < _list37.Count; ++_i38)
									{
										FacilityChangeBase _elem39 = new FacilityChangeBase();
										_elem39.Read(iprot);
										FacilityChangeList.Add(_elem39);
									}
									iprot.ReadListEnd();
								}
							}
							else
							{
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default:
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		public new void Write(Thrift.Protocol.TProtocol oprot)
		{
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FacilityChangeNoti");
				oprot.WriteStructBegin(struc);
				if (__isset.FacilityChangeList && FacilityChangeList != null)
				{
					// An empty list is omitted entirely, so a receiver reading into a new instance
					// sees no field 1 and gets a null list rather than an empty one.
					if((FacilityChangeList.Count > 0))
					{
						Thrift.Protocol.TField field = new Thrift.Protocol.TField();
						field.Name = "FacilityChangeList";
						field.Type = Thrift.Protocol.TType.List;
						field.ID = 1;
						oprot.WriteFieldBegin(field);
						{
							// The header declares Struct elements and the count up front, and Read
							// uses that count as its loop bound.
							oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, FacilityChangeList.Count));
							foreach (FacilityChangeBase _iter40 in FacilityChangeList)
							{
								_iter40.Write(oprot);
							}
							oprot.WriteListEnd();
						}
						oprot.WriteFieldEnd();
					}
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}

	}
}
