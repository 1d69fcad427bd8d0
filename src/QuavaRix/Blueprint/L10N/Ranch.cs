/*
 * Holds one localized record, an integer key plus two text fields, and carries it across a Thrift
 * protocol. Every property setter raises a matching flag in the private Isset struct. Write
 * consults those flags to pick which fields to emit. Read assigns through the same setters, so
 * each field it accepts becomes flagged. Field IDs 1 to 3 are the wire contract shared by Read,
 * Write and any peer, so they must change together.
 */
using System;
using Thrift;
using Thrift.Collections;
using QuavaRix.Blueprint.L10N;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint.L10N
{
  /// <summary>
  /// USAGE:
  /// ID:[牧场_ID]
  /// name:[牧场名]
  /// Description:[牧场_说明]
  /// </summary>
  public class Ranch : TBase
  {
    private int _ID;
    private string _ExtName;
    private string _Desc;
    /// <summary>
    /// All flags start false because Isset is a struct, so a new Ranch that nothing has set writes
    /// only the stop marker.
    /// </summary>
    private Isset __isset;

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
    /// Nested class-mirror of the primitive types (bool, int, etc) that is used to determine if the value has ever been written
    /// or not.  This is what allows for chained objects to determine whether a field has been explicitly set.
    /// </summary>
    private struct Isset {
      public bool ID;
      public bool ExtName;
      public bool Desc;
    }

    public Ranch() {
    }

    public void Read (TProtocol ip)
    {
      // Balanced by the decrement in finally, so the protocol's nesting counter is restored even
      // when a read throws.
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
                // A known ID arriving with the wrong wire type is skipped, leaving the property
                // and its flag as they were; field 2 sent as I32, for example, does not touch
                // ExtName.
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
              // Unknown IDs are consumed and dropped, so input carrying extra fields can still be
              // read.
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("Ranch");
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
        if (__isset.ExtName) {
          // A flagged string that is null or empty is left out; with ID=7 and ExtName set to "",
          // only field 1 and the stop marker are written, so reading that back into a new Ranch
          // leaves ExtName null and unflagged.
          if (!string.IsNullOrEmpty(ExtName)) {
            field.Name = "ExtName";
            field.Type = TType.String;
            field.ID = 2;
            op.WriteFieldBegin(field);
            op.WriteString(ExtName);
            op.WriteFieldEnd();
          }
        }
        if (__isset.Desc) {
          if (!string.IsNullOrEmpty(Desc)) {
            field.Name = "Desc";
            field.Type = TType.String;
            field.ID = 3;
            op.WriteFieldBegin(field);
            op.WriteString(Desc);
            op.WriteFieldEnd();
          }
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
