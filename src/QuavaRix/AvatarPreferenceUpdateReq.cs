/*
 * Carries a list of avatar preference entries as a Thrift struct whose only known field is 1. Read
 * rebuilds the list by creating each AvatarPreference and handing it the same protocol to fill
 * itself. Write sends the list only when it was assigned through the property and holds at least
 * one entry. The private Isset flag ties the two together: the setter raises it, Read assigns
 * through that setter, so a decoded message writes its list back out.
 */
namespace QuavaRix
{

  /// <summary>
  /// 아바타 설정 변경 요청
  /// </summary>
  public class AvatarPreferenceUpdateReq : ReqBase, Thrift.Protocol.TBase
  {
    private System.Collections.Generic.List<AvatarPreference> _AvatarPreferenceList;

    public System.Collections.Generic.List<AvatarPreference> AvatarPreferenceList
    {
      get
      {
        return _AvatarPreferenceList;
      }
      set
      {
        // The flag is raised even when null is assigned; the null and count checks in Write keep
        // that case from emitting a field.
        __isset.AvatarPreferenceList = true;
        this._AvatarPreferenceList = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool AvatarPreferenceList;
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A field 1 whose wire type is not List is skipped and leaves any earlier value in
              // place, while a well-typed repeat of field 1 replaces the list with a fresh one.
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  AvatarPreferenceList = new System.Collections.Generic.List<AvatarPreference>();
                  Thrift.Protocol.TList _list12 = iprot.ReadListBegin();
                  for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                  {
                    AvatarPreference _elem14;
                    _elem14 = new AvatarPreference();
                    _elem14.Read(iprot);
                    AvatarPreferenceList.Add(_elem14);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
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

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AvatarPreferenceUpdateReq");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // An empty list is not written, so after a round trip the reader never sees field 1, and
        // AvatarPreferenceList stays null rather than empty with its flag false.
        if (__isset.AvatarPreferenceList && AvatarPreferenceList != null && AvatarPreferenceList.Count != 0)
        {
          field.Name = "AvatarPreferenceList";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, AvatarPreferenceList.Count));
            foreach (AvatarPreference _iter15 in AvatarPreferenceList)
            {
              _iter15.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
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
