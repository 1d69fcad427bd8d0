/*
 * Wraps one gacha change, carried as any of three nested structs: a renewal holding a whole new
 * Gacha, a box state change, or a pick result. Read creates and fills whichever of fields 1 to 3
 * arrive, each through its own Read. Write writes back each member that is both flagged and
 * non-null. Nothing here limits an instance to a single member, so a reader must check all three
 * for null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GachaChangeBase : TBase
  {
    private GachaChangeRenew _GachaChangeRenew;
    private GachaChangeState _GachaChangeState;
    private GachaChangePick _GachaChangePick;

    public GachaChangeRenew GachaChangeRenew
    {
      get
      {
        return _GachaChangeRenew;
      }
      set
      {
        __isset.GachaChangeRenew = true;
        this._GachaChangeRenew = value;
      }
    }

    public GachaChangeState GachaChangeState
    {
      get
      {
        return _GachaChangeState;
      }
      set
      {
        __isset.GachaChangeState = true;
        this._GachaChangeState = value;
      }
    }

    public GachaChangePick GachaChangePick
    {
      get
      {
        return _GachaChangePick;
      }
      set
      {
        __isset.GachaChangePick = true;
        this._GachaChangePick = value;
      }
    }

    /// <summary>
    /// These flags are set by the property setters, including when Read assigns a new nested
    /// object.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool GachaChangeRenew;
      public bool GachaChangeState;
      public bool GachaChangePick;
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
              // Only a Struct-typed field 1 is read as a renewal; otherwise its bytes are skipped
              // and the property stays null.
              if (field.Type == TType.Struct)
              {
                // The new object is assigned before its Read runs, so if that inner Read throws,
                // the property is already set and flagged but only partly filled.
                GachaChangeRenew = new GachaChangeRenew();
                GachaChangeRenew.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                GachaChangeState = new GachaChangeState();
                GachaChangeState.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                GachaChangePick = new GachaChangePick();
                GachaChangePick.Read(ip);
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
        // Lowered in finally, so a nested read that throws still leaves the protocol's depth count
        // balanced.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("GachaChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both conditions are checked because calling the setter with null still raises the flag;
        // such a member is silently left out.
        if (GachaChangeRenew != null && __isset.GachaChangeRenew)
        {
          field.Name = "GachaChangeRenew";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          GachaChangeRenew.Write(op);
          op.WriteFieldEnd();
        }
        if (GachaChangeState != null && __isset.GachaChangeState)
        {
          field.Name = "GachaChangeState";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          GachaChangeState.Write(op);
          op.WriteFieldEnd();
        }
        if (GachaChangePick != null && __isset.GachaChangePick)
        {
          field.Name = "GachaChangePick";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          GachaChangePick.Write(op);
          op.WriteFieldEnd();
        }
        // Stop closes the field list, and Read's loop ends when it reaches it.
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
