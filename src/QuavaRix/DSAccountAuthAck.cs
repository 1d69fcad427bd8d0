/*
 * Reply carrying four values as Thrift fields 1 to 4: a DSAccountAuthResult, a nested Maintenance
 * struct, a 64-bit MyTownId and a 16-bit LevelPoint. Read dispatches on field ID and type. It
 * casts the I32 result to the enum and hands the nested struct to a freshly created Maintenance,
 * which reads itself from the same protocol. Write mirrors this, sending each field only when its
 * __isset flag is on and, for Maintenance, only when the reference is non-null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DSAccountAuthAck : AckBase, TBase
  {
    private DSAccountAuthResult _Result;
    private Maintenance _Maintenance;
    private long _MyTownId;
    private short _LevelPoint;

    public DSAccountAuthResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public Maintenance Maintenance
    {
      get
      {
        return _Maintenance;
      }
      set
      {
        __isset.Maintenance = true;
        this._Maintenance = value;
      }
    }

    public long MyTownId
    {
      get
      {
        return _MyTownId;
      }
      set
      {
        __isset.MyTownId = true;
        this._MyTownId = value;
      }
    }

    public short LevelPoint
    {
      get
      {
        return _LevelPoint;
      }
      set
      {
        __isset.LevelPoint = true;
        this._LevelPoint = value;
      }
    }

    /// <summary>
    /// Flags are set only by the property setters, which Read also uses. After Read, each flag
    /// shows whether that field was present with the expected type.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool Maintenance;
      public bool MyTownId;
      public bool LevelPoint;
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
              if (field.Type == TType.I32)
              {
                Result = (DSAccountAuthResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // A new instance is built each time this field appears, so a Maintenance assigned
                // before Read is replaced, not updated.
                Maintenance = new Maintenance();
                Maintenance.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              // The wire type must be I64 here; a field 3 sent as I32 is skipped, and MyTownId
              // keeps its previous value.
              if (field.Type == TType.I64)
              {
                MyTownId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I16)
              {
                LevelPoint = ip.ReadI16();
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
        TStruct struc = new TStruct("DSAccountAuthAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Maintenance is a reference, so the null check keeps Write from calling into a missing
        // object even when the flag was set by assigning null.
        if (Maintenance != null && __isset.Maintenance)
        {
          field.Name = "Maintenance";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Maintenance.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.MyTownId)
        {
          field.Name = "MyTownId";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI64(MyTownId);
          op.WriteFieldEnd();
        }
        // LevelPoint is written as I16, matching Read's type check for field 4.
        if (__isset.LevelPoint)
        {
          field.Name = "LevelPoint";
          field.Type = TType.I16;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI16(LevelPoint);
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
