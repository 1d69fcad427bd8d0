/*
 * Holds a hair colour record, made of an ID, five Color objects, a float, two booleans, a group
 * number, two sort keys and two prices, and converts it to and from a Thrift protocol stream.
 * Setters raise presence flags in the private Isset struct. Write emits only the flagged fields
 * and also leaves out any Color field that is null. Read assigns through the setters, so every
 * field it accepts comes back flagged. Nested Color objects read and write themselves between the
 * field header and the field end, and the float travels as a 32-bit integer holding its raw bits.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint
{
  /// <summary>
  /// A new instance has all flags false and null Color fields, so Write sends nothing but the stop
  /// marker.
  /// </summary>
  public class HairColor : TBase
  {
    private int _ID;
    private Color _ColorR;
    private Color _ColorG;
    private Color _ColorB;
    private Color _RimColor;
    /// <summary>
    /// This value is kept as a float in memory but travels as an I32 bit pattern, converted with
    /// BitConverter in both Read and Write.
    /// </summary>
    private float _RimPower;
    private Color _GUIColor;
    private bool _AvatarMaker;
    private int _HueGroup;
    private bool _PureHue;
    private short _HueSortKey;
    private short _SortKey;
    private int _PriceHeart;
    private int _PriceCrystal;
    /// <summary>
    /// Holds one flag per field. The setters set these flags, and nothing in this class clears
    /// them.
    /// </summary>
    private Isset __isset;

    public int ID
    {
      get
      {
        return this._ID;
      }
      set
      {
        // Like every setter here, this marks the field present even for 0, false or null.
        this.__isset.ID = true;
        this._ID = value;
      }
    }

    public Color ColorR
    {
      get
      {
        return this._ColorR;
      }
      set
      {
        this.__isset.ColorR = true;
        this._ColorR = value;
      }
    }

    public Color ColorG
    {
      get
      {
        return this._ColorG;
      }
      set
      {
        this.__isset.ColorG = true;
        this._ColorG = value;
      }
    }

    public Color ColorB
    {
      get
      {
        return this._ColorB;
      }
      set
      {
        this.__isset.ColorB = true;
        this._ColorB = value;
      }
    }

    public Color RimColor
    {
      get
      {
        return this._RimColor;
      }
      set
      {
        this.__isset.RimColor = true;
        this._RimColor = value;
      }
    }

    public float RimPower
    {
      get
      {
        return this._RimPower;
      }
      set
      {
        this.__isset.RimPower = true;
        this._RimPower = value;
      }
    }

    public Color GUIColor
    {
      get
      {
        return this._GUIColor;
      }
      set
      {
        this.__isset.GUIColor = true;
        this._GUIColor = value;
      }
    }

    public bool AvatarMaker
    {
      get
      {
        return this._AvatarMaker;
      }
      set
      {
        this.__isset.AvatarMaker = true;
        this._AvatarMaker = value;
      }
    }

    public int HueGroup
    {
      get
      {
        return this._HueGroup;
      }
      set
      {
        this.__isset.HueGroup = true;
        this._HueGroup = value;
      }
    }

    public bool PureHue
    {
      get
      {
        return this._PureHue;
      }
      set
      {
        this.__isset.PureHue = true;
        this._PureHue = value;
      }
    }

    public short HueSortKey
    {
      get
      {
        return this._HueSortKey;
      }
      set
      {
        this.__isset.HueSortKey = true;
        this._HueSortKey = value;
      }
    }

    public short SortKey
    {
      get
      {
        return this._SortKey;
      }
      set
      {
        this.__isset.SortKey = true;
        this._SortKey = value;
      }
    }

    public int PriceHeart
    {
      get
      {
        return this._PriceHeart;
      }
      set
      {
        this.__isset.PriceHeart = true;
        this._PriceHeart = value;
      }
    }

    public int PriceCrystal
    {
      get
      {
        return this._PriceCrystal;
      }
      set
      {
        this.__isset.PriceCrystal = true;
        this._PriceCrystal = value;
      }
    }


    public void Read(TProtocol ip)
    {
      // This call pairs with the DecrementRecursionDepth in the finally block, so nested Color
      // reads count toward the protocol's depth and the count is restored even if one of them
      // throws.
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }

          // Fields are dispatched by numeric ID. A matching ID with the wrong wire type, or an
          // unknown ID, is skipped and leaves the existing value and flag untouched.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                ID = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                // Each time, a new Color is created and filled from the stream, replacing any
                // earlier object instead of updating it. The setter raises the flag before
                // Color.Read runs.
                ColorR = new Color();
                ColorR.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct) {
                ColorG = new Color();
                ColorG.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct) {
                ColorB = new Color();
                ColorB.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Struct) {
                RimColor = new Color();
                RimColor.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32) {
                // This reinterprets the integer's bytes as a float instead of converting the
                // number. For example, 1065353216 (0x3F800000) becomes 1.0f, not 1065353216.0f.
                // Both BitConverter calls use the machine's byte order, so the pair recovers the
                // same four bytes.
                byte[] tmp6 = BitConverter.GetBytes(ip.ReadI32());
                RimPower = BitConverter.ToSingle(tmp6, 0);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.Struct) {
                GUIColor = new Color();
                GUIColor.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.Bool) {
                // Booleans are accepted only when the wire type is Bool; any other type falls
                // through to Skip.
                AvatarMaker = ip.ReadBool();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.I32) {
                HueGroup = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.Bool) {
                PureHue = ip.ReadBool();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.I16) {
                HueSortKey = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == TType.I16) {
                SortKey = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == TType.I32) {
                PriceHeart = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 14:
              if (field.Type == TType.I32) {
                PriceCrystal = ip.ReadI32();
              } else { 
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
        // Runs whether the loop ends at the stop marker or by an exception, keeping increments and
        // decrements balanced.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        // Read never checks this struct name or the field names; the ID and type set in each block
        // below are what it matches.
        TStruct struc = new TStruct("HairColor");
        op.WriteStructBegin(struc);
        // A single TField is reused for every field, so each block must set Name, Type and ID
        // before calling WriteFieldBegin.
        TField field = new TField();
        // Scalar fields are emitted whenever their flag is set, even at value 0.
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        // A Color field needs both a non-null object and a raised flag. Assigning null through the
        // setter raises the flag, but the field is still left out.
        if (ColorR != null && __isset.ColorR) {
          field.Name = "ColorR";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          ColorR.Write(op);
          op.WriteFieldEnd();
        }
        if (ColorG != null && __isset.ColorG) {
          field.Name = "ColorG";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          ColorG.Write(op);
          op.WriteFieldEnd();
        }
        if (ColorB != null && __isset.ColorB) {
          field.Name = "ColorB";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          ColorB.Write(op);
          op.WriteFieldEnd();
        }
        if (RimColor != null && __isset.RimColor) {
          field.Name = "RimColor";
          field.Type = TType.Struct;
          field.ID = 5;
          op.WriteFieldBegin(field);
          RimColor.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.RimPower) {
          field.Name = "RimPower";
          // Declared as I32 so it matches the type check in Read for ID 6. If only one side
          // changed this type, the other side would skip the field.
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          // GetBytes on the float followed by ToInt32 on those bytes yields the float's IEEE bit
          // pattern, so 1.0f is sent as 1065353216. This is the inverse of the conversion in Read.
          byte[] tmp29 = BitConverter.GetBytes(RimPower);
          op.WriteI32(BitConverter.ToInt32(tmp29, 0));
          op.WriteFieldEnd();
        }
        if (GUIColor != null && __isset.GUIColor) {
          field.Name = "GUIColor";
          field.Type = TType.Struct;
          field.ID = 7;
          op.WriteFieldBegin(field);
          GUIColor.Write(op);
          op.WriteFieldEnd();
        }
        // A boolean is emitted whenever its flag is set, so an explicitly assigned false is sent
        // but a never-assigned one is not.
        if (__isset.AvatarMaker) {
          field.Name = "AvatarMaker";
          field.Type = TType.Bool;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteBool(AvatarMaker);
          op.WriteFieldEnd();
        }
        if (__isset.HueGroup) {
          field.Name = "HueGroup";
          field.Type = TType.I32;
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteI32(HueGroup);
          op.WriteFieldEnd();
        }
        if (__isset.PureHue) {
          field.Name = "PureHue";
          field.Type = TType.Bool;
          field.ID = 10;
          op.WriteFieldBegin(field);
          op.WriteBool(PureHue);
          op.WriteFieldEnd();
        }
        if (__isset.HueSortKey) {
          field.Name = "HueSortKey";
          field.Type = TType.I16;
          field.ID = 11;
          op.WriteFieldBegin(field);
          op.WriteI16(HueSortKey);
          op.WriteFieldEnd();
        }
        if (__isset.SortKey) {
          field.Name = "SortKey";
          field.Type = TType.I16;
          field.ID = 12;
          op.WriteFieldBegin(field);
          op.WriteI16(SortKey);
          op.WriteFieldEnd();
        }
        if (__isset.PriceHeart) {
          field.Name = "PriceHeart";
          field.Type = TType.I32;
          field.ID = 13;
          op.WriteFieldBegin(field);
          op.WriteI32(PriceHeart);
          op.WriteFieldEnd();
        }
        if (__isset.PriceCrystal) {
          field.Name = "PriceCrystal";
          field.Type = TType.I32;
          field.ID = 14;
          op.WriteFieldBegin(field);
          op.WriteI32(PriceCrystal);
          op.WriteFieldEnd();
        }
        // The stop marker ends the field list and is what ends the while loop in Read.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }


    /// <summary>
    /// Mirrors the fourteen fields one to one, and Read sets these flags only by way of the
    /// property setters.
    /// </summary>
    private struct Isset 
    {
      public bool ID;
      public bool ColorR;
      public bool ColorG;
      public bool ColorB;
      public bool RimColor;
      public bool RimPower;
      public bool GUIColor;
      public bool AvatarMaker;
      public bool HueGroup;
      public bool PureHue;
      public bool HueSortKey;
      public bool SortKey;
      public bool PriceHeart;
      public bool PriceCrystal;
    }
  }
}
