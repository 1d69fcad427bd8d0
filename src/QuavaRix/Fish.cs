/*
 * Describes one fish record with five fields and converts it to and from a Thrift protocol.
 * Properties record assignment in a shared __isset struct. Write checks those flags and emits each
 * set field with a fixed ID from 1 to 5 and a fixed wire type. Read maps IDs back to properties
 * only when the wire type matches. Grade travels as a 16-bit integer, Habitat as a 32-bit enum
 * value and the rest as 32-bit integers.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Fish : TBase
  {
    private int _FishNo;
    private int _FishRef;
    /// <summary>
    /// A 16-bit value sent as field 3 with type I16, not I32 like its neighbours.
    /// </summary>
    private short _Grade;
    private int _FishSize;
    /// <summary>
    /// An enum value sent as its underlying 32-bit integer in field 5.
    /// </summary>
    private QuavaRix.Blueprint.FishHabitat _Habitat;

    public int FishNo
    {
      get
      {
        return _FishNo;
      }
      set
      {
        __isset.FishNo = true;
        this._FishNo = value;
      }
    }

    public int FishRef
    {
      get
      {
        return _FishRef;
      }
      set
      {
        __isset.FishRef = true;
        this._FishRef = value;
      }
    }

    public short Grade
    {
      get
      {
        return _Grade;
      }
      set
      {
        __isset.Grade = true;
        this._Grade = value;
      }
    }

    public int FishSize
    {
      get
      {
        return _FishSize;
      }
      set
      {
        __isset.FishSize = true;
        this._FishSize = value;
      }
    }

    public QuavaRix.Blueprint.FishHabitat Habitat
    {
      get
      {
        return _Habitat;
      }
      set
      {
        __isset.Habitat = true;
        this._Habitat = value;
      }
    }

    /// <summary>
    /// Five flags, one per property; they start false, so a default-constructed Fish writes only
    /// the stop marker.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool FishNo;
      public bool FishRef;
      public bool Grade;
      public bool FishSize;
      public bool Habitat;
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
                FishNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                FishRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              // Grade must arrive as I16; if a sender writes it as I32, it is skipped and Grade
              // stays unset.
              if (field.Type == TType.I16)
              {
                Grade = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                FishSize = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                // Any 32-bit value is cast, including one with no named FishHabitat member, and is
                // kept as the raw number.
                Habitat = (QuavaRix.Blueprint.FishHabitat)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Fields with IDs outside 1 to 5 are skipped by their type, so the reader tolerates
              // extra data.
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
        TStruct struc = new TStruct("Fish");
        op.WriteStructBegin(struc);
        // Shared by all five blocks; each one resets Name, Type and ID before use.
        TField field = new TField();
        if (__isset.FishNo)
        {
          field.Name = "FishNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FishNo);
          op.WriteFieldEnd();
        }
        if (__isset.FishRef)
        {
          field.Name = "FishRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(FishRef);
          op.WriteFieldEnd();
        }
        if (__isset.Grade)
        {
          field.Name = "Grade";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(Grade);
          op.WriteFieldEnd();
        }
        if (__isset.FishSize)
        {
          field.Name = "FishSize";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(FishSize);
          op.WriteFieldEnd();
        }
        if (__isset.Habitat)
        {
          field.Name = "Habitat";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          // Casting back to int makes the round trip exact: a Habitat read as 4 is written again
          // as 4.
          op.WriteI32((int)Habitat);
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
