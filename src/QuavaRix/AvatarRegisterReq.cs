/*
 * Bundles a 64-bit avatar ID, a gender enum, a nested outfit struct, a random-outfit enum and a
 * language code string as Thrift fields 1 to 5. Read dispatches each incoming field by ID and wire
 * type. For field 3 it builds a fresh AvatarOutfit, which reads its own struct from the same
 * protocol. Write emits the fields in ID order, and for the two reference-typed members it
 * requires both the set flag and a non-null value.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarRegisterReq : ReqBase, TBase
  {
    private long _AvatarId;
    private QuavaRix.Blueprint.Gender _Gender;
    private AvatarOutfit _Outfit;
    private AvatarRegisterRandomType _RandomOutfit;
    private string _UiLangCode;

    public long AvatarId
    {
      get
      {
        return _AvatarId;
      }
      set
      {
        __isset.AvatarId = true;
        this._AvatarId = value;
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

    public AvatarOutfit Outfit
    {
      get
      {
        return _Outfit;
      }
      set
      {
        __isset.Outfit = true;
        this._Outfit = value;
      }
    }

    public AvatarRegisterRandomType RandomOutfit
    {
      get
      {
        return _RandomOutfit;
      }
      set
      {
        __isset.RandomOutfit = true;
        this._RandomOutfit = value;
      }
    }

    public string UiLangCode
    {
      get
      {
        return _UiLangCode;
      }
      set
      {
        __isset.UiLangCode = true;
        this._UiLangCode = value;
      }
    }

    /// <summary>
    /// Assigning null to Outfit or UiLangCode still sets its flag, but the null check in Write then
    /// keeps that field out.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool AvatarId;
      public bool Gender;
      public bool Outfit;
      public bool RandomOutfit;
      public bool UiLangCode;
    }

    public void Read(TProtocol ip)
    {
      // The depth counted here is still held while Outfit.Read runs for field 3.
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
              if (field.Type == TType.I64)
              {
                // AvatarId is the only 64-bit field here. A field 1 typed I32 is skipped, not
                // widened.
                AvatarId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                Gender = (QuavaRix.Blueprint.Gender)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                // A new instance is made for every field 3, so a duplicate field replaces the
                // outfit instead of merging into it.
                Outfit = new AvatarOutfit();
                Outfit.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                // As with Gender, the integer is cast without a range check.
                RandomOutfit = (AvatarRegisterRandomType)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.String)
              {
                // Field 5 must be typed String. Any other type is skipped and UiLangCode keeps its
                // prior value.
                UiLangCode = ip.ReadString();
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
        TStruct struc = new TStruct("AvatarRegisterReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.AvatarId)
        {
          field.Name = "AvatarId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(AvatarId);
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
        // The null test comes first, so an Outfit that is flagged but null is left out instead of
        // throwing on Outfit.Write.
        if (Outfit != null && __isset.Outfit)
        {
          field.Name = "Outfit";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // Outfit serialises itself into the same protocol between this field's begin and end
          // markers.
          Outfit.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.RandomOutfit)
        {
          field.Name = "RandomOutfit";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32((int)RandomOutfit);
          op.WriteFieldEnd();
        }
        // An empty string passes this test and is written; only null is left out.
        if (UiLangCode != null && __isset.UiLangCode)
        {
          field.Name = "UiLangCode";
          field.Type = TType.String;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteString(UiLangCode);
          op.WriteFieldEnd();
        }
        // Fields left out above are simply absent, and the reader sees the Stop marker right after
        // the last field written.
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
