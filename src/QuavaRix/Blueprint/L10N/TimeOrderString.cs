/*
 * Holds an integer ID plus ten text fields and converts them to and from a Thrift struct. ID is
 * field 1 (i32), Open and NotYet are fields 2 and 3, Action1 to Action4 are fields 4 to 7, and
 * Complete1 to Complete4 are fields 8 to 11, all strings. Every setter raises its flag in __isset.
 * Write emits only flagged fields, and for strings only non-empty ones, while Read assigns through
 * the setters so every field it receives is flagged. The field numbers in Read and Write must stay
 * paired, since they alone link wire data to properties.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint.L10N
{
  public class TimeOrderString : TBase
  {
    /// <summary>
    /// Backing fields, reached only through the properties, so that each assignment also flags the
    /// field in __isset.
    /// </summary>
    private int _ID;
    private string _Open;
    private string _NotYet;
    private string _Action1;
    private string _Action2;
    private string _Action3;
    private string _Action4;
    private string _Complete1;
    private string _Complete2;
    private string _Complete3;
    private string _Complete4;

    /// <summary>
    /// Field ID of type INT
    /// ID
    /// </summary>
    [ProtoPrimaryKey]
    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        __isset.ID = true;
        this._ID = value;
      }
    }

    /// <summary>
    /// Field Open of type STRING
    /// 开启等级
    /// </summary>
    public string Open
    {
      get
      {
        return _Open;
      }
      set
      {
        __isset.Open = true;
        this._Open = value;
      }
    }

    /// <summary>
    /// Field NotYet of type STRING
    /// 还不能
    /// </summary>
    public string NotYet
    {
      get
      {
        return _NotYet;
      }
      set
      {
        __isset.NotYet = true;
        this._NotYet = value;
      }
    }

    /// <summary>
    /// Field Action1 of type STRING
    /// 第一次行动
    /// </summary>
    public string Action1
    {
      get
      {
        return _Action1;
      }
      set
      {
        __isset.Action1 = true;
        this._Action1 = value;
      }
    }

    /// <summary>
    /// Field Action2 of type STRING
    /// 第二次行动
    /// </summary>
    public string Action2
    {
      get
      {
        return _Action2;
      }
      set
      {
        __isset.Action2 = true;
        this._Action2 = value;
      }
    }

    /// <summary>
    /// Field Action3 of type STRING
    /// 第三次行动
    /// </summary>
    public string Action3
    {
      get
      {
        return _Action3;
      }
      set
      {
        __isset.Action3 = true;
        this._Action3 = value;
      }
    }

    /// <summary>
    /// Field Action4 of type STRING
    /// 第四次行动
    /// </summary>
    public string Action4
    {
      get
      {
        return _Action4;
      }
      set
      {
        __isset.Action4 = true;
        this._Action4 = value;
      }
    }

    /// <summary>
    /// Field Complete1 of type STRING
    /// 第一次完成
    /// </summary>
    public string Complete1
    {
      get
      {
        return _Complete1;
      }
      set
      {
        __isset.Complete1 = true;
        this._Complete1 = value;
      }
    }

    /// <summary>
    /// Field Complete2 of type STRING
    /// 第二次完成
    /// </summary>
    public string Complete2
    {
      get
      {
        return _Complete2;
      }
      set
      {
        __isset.Complete2 = true;
        this._Complete2 = value;
      }
    }

    /// <summary>
    /// Field Complete3 of type STRING
    /// 第三次完成
    /// </summary>
    public string Complete3
    {
      get
      {
        return _Complete3;
      }
      set
      {
        __isset.Complete3 = true;
        this._Complete3 = value;
      }
    }

    /// <summary>
    /// Field Complete4 of type STRING
    /// 第四次完成
    /// </summary>
    public string Complete4
    {
      get
      {
        return _Complete4;
      }
      set
      {
        __isset.Complete4 = true;
        this._Complete4 = value;
      }
    }


    /// <summary>
    /// One flag per property, false on a new instance. A flag stays true once set, even if the
    /// property is later set to null.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ID;
      public bool Open;
      public bool NotYet;
      public bool Action1;
      public bool Action2;
      public bool Action3;
      public bool Action4;
      public bool Complete1;
      public bool Complete2;
      public bool Complete3;
      public bool Complete4;
    }

    /// <summary>
    /// Reads fields in any order until the Stop marker and routes each by its numeric ID, so wire
    /// order does not matter. A repeated ID leaves its last value. Fields absent from the input
    /// keep whatever the instance already held, so a reused object can mix old and new data.
    /// </summary>
    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            // ID must arrive as i32. Any other type for field 1 is skipped, and ID stays as it
            // was.
            case 1:
              if (field.Type == TType.I32) {
                ID = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                Open = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.String) {
                NotYet = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Fields 4 to 7 map in order to Action1 to Action4; for example, a string field with
            // ID 6 lands in Action3.
            case 4:
              if (field.Type == TType.String) {
                Action1 = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.String) {
                Action2 = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.String) {
                Action3 = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.String) {
                Action4 = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Fields 8 to 11 map to Complete1 to Complete4, so ID 10 fills Complete3.
            case 8:
              if (field.Type == TType.String) {
                Complete1 = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.String) {
                Complete2 = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.String) {
                Complete3 = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.String) {
                Complete4 = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // IDs outside 1 to 11, such as 12, are skipped along with their whole value, so the
            // next header is read from the right position.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Called for every field, including skipped ones, to close it before the next
          // ReadFieldBegin.
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        // In finally so the recursion depth raised on entry is lowered even if reading throws
        // partway through.
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Emits flagged fields in ascending ID order, then the stop marker. For example, with ID set
    /// to 5 and only Action2 set to a non-empty string, the output holds field 1 with value 5,
    /// field 5, and Stop. A NotYet set to an empty string would be flagged yet still omitted.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("TimeOrderString");
        op.WriteStructBegin(struc);
        // One TField is reused for all fields, so every block below overwrites Name, Type and ID
        // before calling WriteFieldBegin.
        TField field = new TField();
        // The integer ID has no emptiness check, so an assigned 0 is written.
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Open) && __isset.Open) {
          field.Name = "Open";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(Open);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(NotYet) && __isset.NotYet) {
          field.Name = "NotYet";
          field.Type = TType.String;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteString(NotYet);
          op.WriteFieldEnd();
        }
        // Action and Complete strings follow the same rule: they are written only if assigned and
        // non-empty, and otherwise are absent and read back as null.
        if (!string.IsNullOrEmpty(Action1) && __isset.Action1) {
          field.Name = "Action1";
          field.Type = TType.String;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteString(Action1);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Action2) && __isset.Action2) {
          field.Name = "Action2";
          field.Type = TType.String;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteString(Action2);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Action3) && __isset.Action3) {
          field.Name = "Action3";
          field.Type = TType.String;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteString(Action3);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Action4) && __isset.Action4) {
          field.Name = "Action4";
          field.Type = TType.String;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteString(Action4);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Complete1) && __isset.Complete1) {
          field.Name = "Complete1";
          field.Type = TType.String;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteString(Complete1);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Complete2) && __isset.Complete2) {
          field.Name = "Complete2";
          field.Type = TType.String;
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteString(Complete2);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Complete3) && __isset.Complete3) {
          field.Name = "Complete3";
          field.Type = TType.String;
          field.ID = 10;
          op.WriteFieldBegin(field);
          op.WriteString(Complete3);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Complete4) && __isset.Complete4) {
          field.Name = "Complete4";
          field.Type = TType.String;
          field.ID = 11;
          op.WriteFieldBegin(field);
          op.WriteString(Complete4);
          op.WriteFieldEnd();
        }
        // Marks the end of the field list. Read stops on it, so it is written even when no field
        // was emitted.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // Balances the increment at the top even if a write throws.
        op.DecrementRecursionDepth();
      }
    }

  }

}
