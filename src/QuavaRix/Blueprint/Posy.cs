/*
 * Represents a record of nine scalar fields and reads or writes it as a Thrift struct. Each setter
 * raises a matching flag in a private Isset struct; Write checks those flags one by one and emits
 * only assigned fields, in ascending ID order from 1 to 9. Read accepts fields in any order,
 * assigns through the setters, and skips any ID it does not know or any field whose wire type
 * differs from the expected one.
 */
using System;
using Thrift.Protocol;
namespace QuavaRix.Blueprint
{
  public class Posy : Thrift.Protocol.TBase
  {
    private int _ID;
    private int _TicketID;
    private int _Qty;
    private bool _Notice;
    private short _InformQty;
    private int _SourceTicketID;
    private short _HelperFame;
    private short _OwnerFame;
    private int _CollectTicketID;
    /// <summary>
    /// Unassigned properties read as the type default (0 or false) and stay out of the written
    /// output; an explicitly assigned 0 or false is still written, which is the only way a reader
    /// can tell the two apart.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ID;
      public bool TicketID;
      public bool Qty;
      public bool Notice;
      public bool InformQty;
      public bool SourceTicketID;
      public bool HelperFame;
      public bool OwnerFame;
      public bool CollectTicketID;
    }

    public int ID {
      get {
        return _ID;
      }
      set {
        __isset.ID = true;
        this._ID = value;
      }
    }

    public int TicketID {
      get {
        return _TicketID;
      }
      set {
        __isset.TicketID = true;
        this._TicketID = value;
      }
    }

    public int Qty {
      get {
        return _Qty;
      }
      set {
        __isset.Qty = true;
        this._Qty = value;
      }
    }

    /// <summary>
    /// Assigning false still marks the field as set, so Write emits a Bool field holding false
    /// rather than omitting it.
    /// </summary>
    public bool Notice {
      get {
        return _Notice;
      }
      set {
        __isset.Notice = true;
        this._Notice = value;
      }
    }

    /// <summary>
    /// InformQty, HelperFame and OwnerFame are 16-bit, holding -32768 to 32767; Read accepts them
    /// only when the wire type is I16.
    /// </summary>
    public short InformQty {
      get {
        return _InformQty;
      }
      set {
        __isset.InformQty = true;
        this._InformQty = value;
      }
    }

    public int SourceTicketID {
      get {
        return _SourceTicketID;
      }
      set {
        __isset.SourceTicketID = true;
        this._SourceTicketID = value;
      }
    }

    public short HelperFame {
      get {
        return _HelperFame;
      }
      set {
        __isset.HelperFame = true;
        this._HelperFame = value;
      }
    }

    public short OwnerFame {
      get {
        return _OwnerFame;
      }
      set {
        __isset.OwnerFame = true;
        this._OwnerFame = value;
      }
    }

    public int CollectTicketID {
      get {
        return _CollectTicketID;
      }
      set {
        __isset.CollectTicketID = true;
        this._CollectTicketID = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Raised before any reading so this struct counts toward the protocol's nesting depth, and
      // lowered in finally so an exception part-way through does not leave the count raised.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          // Each pass reads one field header; the Stop type ends the loop, so a struct with no
          // fields leaves every property and flag as it was.
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ID = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                TicketID = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Qty = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Case 4 expects Bool; a writer sending Notice as an integer type would have it
            // skipped and Notice left unchanged.
            case 4:
              if (field.Type == Thrift.Protocol.TType.Bool) {
                Notice = iprot.ReadBool();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I16) {
                InformQty = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                SourceTicketID = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I16) {
                HelperFame = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.I16) {
                OwnerFame = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I32) {
                CollectTicketID = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs are skipped whole, so a stream carrying extra fields, say ID 10, still
            // reads without error.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Write does not check that any field was set; with nothing assigned it writes an empty struct
    /// holding only Stop.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("Posy");
        oprot.WriteStructBegin(struc);
        // One TField is reused for all nine fields; Name, Type and ID are reset in each block
        // before WriteFieldBegin.
        TField field = new TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ID);
          oprot.WriteFieldEnd();
        }
        if (__isset.TicketID) {
          field.Name = "TicketID";
          field.Type = TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(TicketID);
          oprot.WriteFieldEnd();
        }
        if (__isset.Qty) {
          field.Name = "Qty";
          field.Type = TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Qty);
          oprot.WriteFieldEnd();
        }
        // Trace: after assigning only Notice = false and Qty = 5, Write emits field 3 (I32 5),
        // field 4 (Bool false), then Stop.
        if (__isset.Notice) {
          field.Name = "Notice";
          field.Type = TType.Bool;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(Notice);
          oprot.WriteFieldEnd();
        }
        if (__isset.InformQty) {
          field.Name = "InformQty";
          field.Type = TType.I16;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(InformQty);
          oprot.WriteFieldEnd();
        }
        if (__isset.SourceTicketID) {
          field.Name = "SourceTicketID";
          field.Type = TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(SourceTicketID);
          oprot.WriteFieldEnd();
        }
        if (__isset.HelperFame) {
          field.Name = "HelperFame";
          field.Type = TType.I16;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(HelperFame);
          oprot.WriteFieldEnd();
        }
        if (__isset.OwnerFame) {
          field.Name = "OwnerFame";
          field.Type = TType.I16;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(OwnerFame);
          oprot.WriteFieldEnd();
        }
        if (__isset.CollectTicketID) {
          field.Name = "CollectTicketID";
          field.Type = TType.I32;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(CollectTicketID);
          oprot.WriteFieldEnd();
        }
        // The Stop marker is what ends the reader's loop; without it a reader would keep reading
        // into whatever follows.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

  }
}
