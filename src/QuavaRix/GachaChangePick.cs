/*
 * Reports one gacha pick: the avatar, the nickname shown, the item won (given as reference, type
 * and count), a display grade and a NoticeInside flag. Setters mark each of the seven fields
 * present. Read fills them from IDs 1 to 7 when the wire type matches and skips the rest. Write
 * sends only marked fields in ID order, and Nickname must also be non-null. Instances sit inside
 * GachaChangeBase as field 3 and are read through that object's Read.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GachaChangePick : TBase
  {
    /// <summary>
    /// The IDs here differ from GachaBox: 3 to 6 are ItemRef, ItemType, Nickname and ItemCount,
    /// whereas GachaBox uses 4 to 6 for ItemCount, ItemRef and ItemType. Matching code must use
    /// these IDs.
    /// </summary>
    private long _AvatarId;
    private short _DisplayGrade;
    private int _ItemRef;
    private QuavaRix.Blueprint.GachaItemType _ItemType;
    private string _Nickname;
    private short _ItemCount;
    private bool _NoticeInside;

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

    public short DisplayGrade
    {
      get
      {
        return _DisplayGrade;
      }
      set
      {
        __isset.DisplayGrade = true;
        this._DisplayGrade = value;
      }
    }

    public int ItemRef
    {
      get
      {
        return _ItemRef;
      }
      set
      {
        __isset.ItemRef = true;
        this._ItemRef = value;
      }
    }

    public QuavaRix.Blueprint.GachaItemType ItemType
    {
      get
      {
        return _ItemType;
      }
      set
      {
        __isset.ItemType = true;
        this._ItemType = value;
      }
    }

    public string Nickname
    {
      get
      {
        return _Nickname;
      }
      set
      {
        __isset.Nickname = true;
        this._Nickname = value;
      }
    }

    public short ItemCount
    {
      get
      {
        return _ItemCount;
      }
      set
      {
        __isset.ItemCount = true;
        this._ItemCount = value;
      }
    }

    public bool NoticeInside
    {
      get
      {
        return _NoticeInside;
      }
      set
      {
        __isset.NoticeInside = true;
        this._NoticeInside = value;
      }
    }

    /// <summary>
    /// All seven flags start false. A value assigned through a setter counts as present even when
    /// it is 0, false or an empty string.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool AvatarId;
      public bool DisplayGrade;
      public bool ItemRef;
      public bool ItemType;
      public bool Nickname;
      public bool ItemCount;
      public bool NoticeInside;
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
              // Field 1 must arrive as I64; a narrower integer type is skipped rather than
              // widened.
              if (field.Type == TType.I64)
              {
                AvatarId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // DisplayGrade and ItemCount are I16 here, as in GachaBox, so values outside -32768
              // to 32767 cannot be carried.
              if (field.Type == TType.I16)
              {
                DisplayGrade = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                ItemRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                // The int is cast without checking it against the enum's defined values, so
                // unknown numbers pass through Read and Write unchanged.
                ItemType = (QuavaRix.Blueprint.GachaItemType)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.String)
              {
                // ReadString decodes the field's bytes as UTF-8 text.
                Nickname = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I16)
              {
                ItemCount = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              // Only a Bool-typed field 7 sets NoticeInside; any other type leaves it false and
              // unflagged.
              if (field.Type == TType.Bool)
              {
                NoticeInside = ip.ReadBool();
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
        // This balances the increment on every exit path, including exceptions from ReadString or
        // Skip.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("GachaChangePick");
        op.WriteStructBegin(struc);
        // The single TField is reused by every block below, and each block sets all three header
        // values first.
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
        if (__isset.DisplayGrade)
        {
          field.Name = "DisplayGrade";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(DisplayGrade);
          op.WriteFieldEnd();
        }
        if (__isset.ItemRef)
        {
          field.Name = "ItemRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(ItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.ItemType)
        {
          field.Name = "ItemType";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32((int)ItemType);
          op.WriteFieldEnd();
        }
        // The null check keeps a flagged but null Nickname out of the output. An empty string
        // passes the check and is written as a zero-length string.
        if (Nickname != null && __isset.Nickname)
        {
          field.Name = "Nickname";
          field.Type = TType.String;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteString(Nickname);
          op.WriteFieldEnd();
        }
        if (__isset.ItemCount)
        {
          field.Name = "ItemCount";
          field.Type = TType.I16;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI16(ItemCount);
          op.WriteFieldEnd();
        }
        // NoticeInside is written whenever it is set, so an explicit false goes on the wire. An
        // unset value is absent and also reads back as false.
        if (__isset.NoticeInside)
        {
          field.Name = "NoticeInside";
          field.Type = TType.Bool;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteBool(NoticeInside);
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
