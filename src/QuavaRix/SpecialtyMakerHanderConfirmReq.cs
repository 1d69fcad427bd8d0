/*
 * Encodes a request carrying two optional values, a boolean HanderAccept and an integer
 * SpecialtyMakerNo, as a Thrift struct. Each setter flags its field in __isset, and Write emits
 * only flagged fields, in ID order. Read decodes fields 1 and 2 by type through the setters and
 * skips anything else until the Stop marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SpecialtyMakerHanderConfirmReq : ReqBase, TBase
  {
    private bool _HanderAccept;
    private int _SpecialtyMakerNo;

    public bool HanderAccept
    {
      get
      {
        return _HanderAccept;
      }
      set
      {
        __isset.HanderAccept = true;
        this._HanderAccept = value;
      }
    }

    public int SpecialtyMakerNo
    {
      get
      {
        return _SpecialtyMakerNo;
      }
      set
      {
        __isset.SpecialtyMakerNo = true;
        this._SpecialtyMakerNo = value;
      }
    }

    /// <summary>
    /// Presence is kept apart from the value, so an explicit false or 0 is still written while an
    /// unassigned field is left out entirely.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool HanderAccept;
      public bool SpecialtyMakerNo;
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
              // Field 1 must arrive as a Bool. Any other type is skipped, and HanderAccept stays
              // unset rather than being coerced.
              if (field.Type == TType.Bool)
              {
                HanderAccept = ip.ReadBool();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                SpecialtyMakerNo = ip.ReadI32();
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
        TStruct struc = new TStruct("SpecialtyMakerHanderConfirmReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.HanderAccept)
        {
          field.Name = "HanderAccept";
          field.Type = TType.Bool;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteBool(HanderAccept);
          op.WriteFieldEnd();
        }
        // This check is independent of field 1. A request may carry either value alone, both or
        // neither; with neither, only a Stop marker is written.
        if (__isset.SpecialtyMakerNo)
        {
          field.Name = "SpecialtyMakerNo";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(SpecialtyMakerNo);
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
