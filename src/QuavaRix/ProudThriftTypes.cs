/*
 * Serializes two data types to and from a Thrift protocol stream. Each property setter raises a
 * matching flag in a private Isset struct, and Write emits only the flagged fields. Read assigns
 * through the same setters, so every field it decodes is flagged and will be written again.
 * LinoleumReplaceReq carries a list of Linoleum structs. Livestock carries four scalars, and
 * ProduceAt travels as DateTime ticks in an i64. Both readers skip fields with unknown IDs or
 * unexpected wire types, and both methods pair every recursion-depth increment with a decrement in
 * a finally block.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  /// <summary>
  /// 오브젝트 교체 요청
  /// </summary>
  [Serializable]
  public class LinoleumReplaceReq : QuavaRix.ReqBase, Thrift.Protocol.TBase
  {
    private List<QuavaRix.Linoleum> _LinoleumList;

    /// <summary>
    /// Records which properties have been assigned; starts all false, so a new instance writes no
    /// fields.
    /// </summary>
    private Isset __isset;

    public LinoleumReplaceReq() {
    }

    public List<QuavaRix.Linoleum> LinoleumList
    {
      get
      {
        return _LinoleumList;
      }
      set
      {
        // The flag is raised even for a null value, which is why Write also checks for null.
        __isset.LinoleumList = true;
        this._LinoleumList = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The matching decrement sits in finally, so a failed read does not leave the protocol's
      // depth counter raised.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // A Stop field ends the struct; fields can arrive in any order before it.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A field 1 with any type other than List is skipped whole, keeping the stream
              // aligned for the next field.
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Replaces any earlier list and, through the setter, raises its flag; a header
                  // count of zero leaves an empty but flagged list.
                  LinoleumList = new List<QuavaRix.Linoleum>();
                  Thrift.Protocol.TList _list95 = iprot.ReadListBegin();
                  for( int _i96 = 0; _i96 < _list95.Count; ++_i96)
                  {
                    QuavaRix.Linoleum _elem97 = new QuavaRix.Linoleum();
                    _elem97.Read(iprot);
                    LinoleumList.Add(_elem97);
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
        TStruct struc = new TStruct("LinoleumReplaceReq");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // The field is omitted when it is unset, null or empty, so an empty list comes back from
        // Read as null and unflagged.
        if (__isset.LinoleumList && LinoleumList != null) {
          if (LinoleumList.Count > 0)
          {
            field.Name = "LinoleumList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            {
              // The element count in the header is taken from the list before iterating, so the
              // list must not change during Write.
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, LinoleumList.Count));
              foreach (QuavaRix.Linoleum _iter98 in LinoleumList)
              {
                _iter98.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        // The Stop marker is written even when no field was, giving an empty struct.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset
    {
      public bool LinoleumList;
    }
  }

  [Serializable]
  public class Livestock : Thrift.Protocol.TBase
  {
    private short _LivestockNo;
    private int _LivestockRef;
    private System.DateTime _ProduceAt;
    private int _RanchNo;

    private Isset __isset;

    public Livestock() {
    }

    public short LivestockNo
    {
      get
      {
        return _LivestockNo;
      }
      set
      {
        // Assigning 0 still raises the flag, so an explicit zero is written while an unset value
        // is not.
        __isset.LivestockNo = true;
        this._LivestockNo = value;
      }
    }

    public int LivestockRef
    {
      get
      {
        return _LivestockRef;
      }
      set
      {
        __isset.LivestockRef = true;
        this._LivestockRef = value;
      }
    }

    public System.DateTime ProduceAt
    {
      get
      {
        return _ProduceAt;
      }
      set
      {
        __isset.ProduceAt = true;
        this._ProduceAt = value;
      }
    }

    public int RanchNo
    {
      get
      {
        return _RanchNo;
      }
      set
      {
        __isset.RanchNo = true;
        this._RanchNo = value;
      }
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
              if (field.Type == Thrift.Protocol.TType.I16) {
                LivestockNo = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                LivestockRef = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I64) {
                // The i64 is taken as a tick count; Kind is not carried and comes back
                // Unspecified, and a count outside DateTime's range makes the constructor throw.
                ProduceAt = new System.DateTime(iprot.ReadI64());
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                RanchNo = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // IDs other than 1 to 4 are skipped, so a payload with extra fields still reads.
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
        TStruct struc = new TStruct("Livestock");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // Each block writes its field only if flagged; unflagged fields are absent from the stream
        // rather than sent as defaults.
        if (__isset.LivestockNo) {
          field.Name = "LivestockNo";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(LivestockNo);
          oprot.WriteFieldEnd();
        }
        if (__isset.LivestockRef) {
          field.Name = "LivestockRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(LivestockRef);
          oprot.WriteFieldEnd();
        }
        if (__isset.ProduceAt) {
          field.Name = "ProduceAt";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          // Sent as Ticks, the count of 100-nanosecond intervals since 0001-01-01; for example,
          // DateTime.MinValue is sent as 0.
          oprot.WriteI64(ProduceAt.Ticks);
          oprot.WriteFieldEnd();
        }
        if (__isset.RanchNo) {
          field.Name = "RanchNo";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(RanchNo);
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

    private struct Isset
    {
      public bool LivestockNo;
      public bool LivestockRef;
      public bool ProduceAt;
      public bool RanchNo;
    }
  }
}
