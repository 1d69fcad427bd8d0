/*
 * Serialises a request carrying FaceRef, Gender, HairColorRef, HairRef and SkinColorRef as 32-bit
 * integers under IDs 1 to 5, with the struct name OutfitOriginReplaceReq2. Setting a property also
 * sets its entry in the private flag struct, and Write consults only those flags to decide what to
 * send. Read consumes field headers until a Stop-typed one and dispatches on ID, setting
 * properties through their setters. Fields decoded from a stream are thus flagged and survive a
 * read-then-write round trip.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class OutfitOriginReplaceReq2 : ReqBase, TBase
  {
    /// <summary>
    /// Until a setter runs, each value stays at its default 0 and is not sent.
    /// </summary>
    private int _FaceRef;
    private QuavaRix.Blueprint.Gender _Gender;
    private int _HairColorRef;
    private int _HairRef;
    private int _SkinColorRef;

    public int FaceRef
    {
      get
      {
        return _FaceRef;
      }
      set
      {
        // The flag is raised before storing, and it is raised for every value, including 0.
        __isset.FaceRef = true;
        this._FaceRef = value;
      }
    }

    public QuavaRix.Blueprint.Gender Gender
    {
      get
      {
        return _Gender;
      }
      set
      {
        __isset.Gender = true;
        this._Gender = value;
      }
    }

    public int HairColorRef
    {
      get
      {
        return _HairColorRef;
      }
      set
      {
        __isset.HairColorRef = true;
        this._HairColorRef = value;
      }
    }

    public int HairRef
    {
      get
      {
        return _HairRef;
      }
      set
      {
        __isset.HairRef = true;
        this._HairRef = value;
      }
    }

    public int SkinColorRef
    {
      get
      {
        return _SkinColorRef;
      }
      set
      {
        __isset.SkinColorRef = true;
        this._SkinColorRef = value;
      }
    }

    private Isset __isset;
    /// <summary>
    /// All flags default to false, so only properties that are explicitly assigned or read are ever
    /// written.
    /// </summary>
    private struct Isset
    {
      public bool FaceRef;
      public bool Gender;
      public bool HairColorRef;
      public bool HairRef;
      public bool SkinColorRef;
    }

    public void Read(TProtocol ip)
    {
      // Incrementing the protocol's depth counter here and decrementing it in finally keeps the
      // count balanced when an exception escapes.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          // Each loop pass consumes one field header. A Stop type means no more fields follow.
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
                FaceRef = ip.ReadI32();
              }
              else
              {
                // A matching ID with a different wire type is consumed by Skip, so the stream
                // stays aligned for the next header.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // No range check is made, so an undefined integer becomes an unnamed Gender value.
                Gender = (QuavaRix.Blueprint.Gender)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                HairColorRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                HairRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                SkinColorRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Fields with an ID outside 1 to 5 are skipped, whatever their type.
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
        TStruct struc = new TStruct("OutfitOriginReplaceReq2");
        op.WriteStructBegin(struc);
        // The same TField instance carries each header in turn, with every field re-set before
        // use.
        TField field = new TField();
        // Each field is guarded by its flag, so omitted values never reach the stream.
        if (__isset.FaceRef)
        {
          field.Name = "FaceRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FaceRef);
          op.WriteFieldEnd();
        }
        if (__isset.Gender)
        {
          field.Name = "Gender";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Gender);
          op.WriteFieldEnd();
        }
        if (__isset.HairColorRef)
        {
          field.Name = "HairColorRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(HairColorRef);
          op.WriteFieldEnd();
        }
        if (__isset.HairRef)
        {
          field.Name = "HairRef";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(HairRef);
          op.WriteFieldEnd();
        }
        if (__isset.SkinColorRef)
        {
          field.Name = "SkinColorRef";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(SkinColorRef);
          op.WriteFieldEnd();
        }
        // This terminating marker is what ends the receiver's read loop.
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
