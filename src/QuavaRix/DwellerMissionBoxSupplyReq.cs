/*
 * Requests a supply for a mission box, carrying BoxNo and Count as 16-bit fields 1 and 2 and
 * MissionNo as 32-bit field 3. Each setter marks its field, Write emits marked fields in ID order,
 * and Read accepts each field only under its exact wire type. Because the two short fields use I16
 * on the wire, their values are limited to -32768 through 32767.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DwellerMissionBoxSupplyReq : ReqBase, TBase
  {
    /// <summary>
    /// BoxNo and Count are short, so assigning an int needs an explicit cast, and an unchecked cast
    /// of 40000 wraps to -25536.
    /// </summary>
    private short _BoxNo;
    private short _Count;
    private int _MissionNo;

    public short BoxNo
    {
      get
      {
        return _BoxNo;
      }
      set
      {
        __isset.BoxNo = true;
        this._BoxNo = value;
      }
    }

    public short Count
    {
      get
      {
        return _Count;
      }
      set
      {
        __isset.Count = true;
        this._Count = value;
      }
    }

    public int MissionNo
    {
      get
      {
        return _MissionNo;
      }
      set
      {
        __isset.MissionNo = true;
        this._MissionNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool BoxNo;
      public bool Count;
      public bool MissionNo;
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A sender that writes BoxNo as I32 is not accepted here: the type check fails, the
              // value is skipped, and BoxNo stays 0 and unmarked.
              if (field.Type == TType.I16)
              {
                BoxNo = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16)
              {
                Count = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                MissionNo = ip.ReadI32();
              }
              else
              {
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
        TStruct struc = new TStruct("DwellerMissionBoxSupplyReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Each of the three fields is tested separately, so any subset may be sent; for example,
        // setting only Count writes field 2 and then Stop.
        if (__isset.BoxNo)
        {
          field.Name = "BoxNo";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(BoxNo);
          op.WriteFieldEnd();
        }
        if (__isset.Count)
        {
          field.Name = "Count";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(Count);
          op.WriteFieldEnd();
        }
        if (__isset.MissionNo)
        {
          field.Name = "MissionNo";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(MissionNo);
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
