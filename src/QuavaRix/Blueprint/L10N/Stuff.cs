/*
 * Holds an integer ID and two text fields and converts them to and from a Thrift struct: ID is
 * field 1 (i32), and ExtName and Desc are fields 2 and 3 (strings). Each property setter raises
 * its flag in __isset. Write reads those flags to decide what to emit. Read assigns through the
 * same setters, so anything it receives counts as assigned on the next Write.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint.L10N
{
  /// <summary>
  /// STUFF _ITEM
  /// </summary>
  public class Stuff : TBase
  {
    private int _ID;
    private string _ExtName;
    private string _Desc;

    /// <summary>
    /// Field ID of type INT
    /// 道具ID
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
    /// Field ExtName of type STRING
    /// 對應檔
    /// </summary>
    public string ExtName
    {
      get
      {
        return _ExtName;
      }
      set
      {
        __isset.ExtName = true;
        this._ExtName = value;
      }
    }

    /// <summary>
    /// Field Desc of type STRING
    /// 描述
    /// </summary>
    public string Desc
    {
      get
      {
        return _Desc;
      }
      set
      {
        __isset.Desc = true;
        this._Desc = value;
      }
    }


    /// <summary>
    /// Per-field assigned flags. They all start false on a new instance, and nothing in the class
    /// clears them.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ID;
      public bool ExtName;
      public bool Desc;
    }

    /// <summary>
    /// Reads fields until the Stop marker. A known ID with the wrong wire type, or any unknown ID,
    /// is skipped instead of failing. Fields are not reset first, so a reused instance keeps its
    /// old values for fields missing from the input.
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
            case 1:
              if (field.Type == TType.I32) {
                ID = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                ExtName = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.String) {
                Desc = ip.ReadString();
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
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// The int ID is written whenever it was assigned, even as 0. A string is written only if
    /// assigned and non-empty, so an empty ExtName is left out and comes back null after a round
    /// trip.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("Stuff");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(ExtName) && __isset.ExtName) {
          field.Name = "ExtName";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(ExtName);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Desc) && __isset.Desc) {
          field.Name = "Desc";
          field.Type = TType.String;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteString(Desc);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // In finally so the depth counter raised at the start is lowered even when a write throws.
        op.DecrementRecursionDepth();
      }
    }

  }

}
