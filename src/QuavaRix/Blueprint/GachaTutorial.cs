/*
 * Carries one tutorial entry (an ID, an item type, an item ID, a shown grade, an amount and a pick
 * order) to and from a Thrift protocol. Each setter raises a presence flag, Write sends only
 * flagged fields under IDs 1 to 6, and Read assigns through the same setters, so a record read in
 * writes back the fields that arrived with the expected type. ShowGrade and PickOrder use 16-bit
 * integers and the rest 32-bit, with ItemType sent as the enum's int. GachaTutorialTable reads and
 * writes these records as its map values.
 */
using System;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint
{
  /// <summary>
  /// gacha tutorial
  /// </summary>
  public class GachaTutorial : TBase, TAbstractBase
  {
    private int _ID;
    /// <summary>
    /// Stored as the enum; Write sends it as its int value under field 2.
    /// </summary>
    private GachaItemType _ItemType;
    private int _ItemID;
    /// <summary>
    /// A short, so it holds -32768 to 32767 and travels as an I16 field, not I32.
    /// </summary>
    private short _ShowGrade;
    private int _Amount;
    private short _PickOrder;

    /// <summary>
    /// Assigning any value, 0 included, flags ID for Write.
    /// </summary>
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
    /// items type
    /// 
    /// <seealso cref="GachaItemType"/>
    /// </summary>
    public GachaItemType ItemType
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

    public int ItemID
    {
      get
      {
        return _ItemID;
      }
      set
      {
        __isset.ItemID = true;
        this._ItemID = value;
      }
    }

    public short ShowGrade
    {
      get
      {
        return _ShowGrade;
      }
      set
      {
        __isset.ShowGrade = true;
        this._ShowGrade = value;
      }
    }

    public int Amount
    {
      get
      {
        return _Amount;
      }
      set
      {
        __isset.Amount = true;
        this._Amount = value;
      }
    }

    /// <summary>
    /// Field 6 is I16; the same number sent as I32 is skipped by Read and stays unflagged.
    /// </summary>
    public short PickOrder
    {
      get
      {
        return _PickOrder;
      }
      set
      {
        __isset.PickOrder = true;
        this._PickOrder = value;
      }
    }


    /// <summary>
    /// Flags start false, so a record made with new and never assigned writes no fields at all.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ID;
      public bool ItemType;
      public bool ItemID;
      public bool ShowGrade;
      public bool Amount;
      public bool PickOrder;
    }

    /// <summary>
    /// Fields absent from the input keep their prior values and flags.
    /// </summary>
    public void Read(TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                ID = iprot.ReadI32();
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // The cast accepts any int, so a number with no named GachaItemType member is
                // stored without error.
                ItemType = (GachaItemType)iprot.ReadI32();
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                ItemID = iprot.ReadI32();
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              // ShowGrade needs an I16 header; this check differs from the I32 checks around it.
              if (field.Type == TType.I16)
              {
                ShowGrade = iprot.ReadI16();
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                Amount = iprot.ReadI32();
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I16)
              {
                PickOrder = iprot.ReadI16();
              }
              else
              { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown field IDs are skipped so extra fields do not break the read.
            default: 
              TProtocolUtil.Skip(iprot, field.Type);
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
    /// Sends flagged fields in ID order 1 to 6, then the Stop marker that ends the loop in Read.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("GachaTutorial");
        oprot.WriteStructBegin(struc);
        // One header serves every field: each block overwrites Name, Type and ID before
        // WriteFieldBegin.
        TField field = new TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ID);
          oprot.WriteFieldEnd();
        }
        if (__isset.ItemType) {
          field.Name = "ItemType";
          field.Type = TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          // Casting back to int reverses the cast done in Read.
          oprot.WriteI32((int)ItemType);
          oprot.WriteFieldEnd();
        }
        if (__isset.ItemID) {
          field.Name = "ItemID";
          field.Type = TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ItemID);
          oprot.WriteFieldEnd();
        }
        if (__isset.ShowGrade) {
          field.Name = "ShowGrade";
          // I16 here must match the I16 check in case 4 of Read.
          field.Type = TType.I16;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(ShowGrade);
          oprot.WriteFieldEnd();
        }
        if (__isset.Amount) {
          field.Name = "Amount";
          field.Type = TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Amount);
          oprot.WriteFieldEnd();
        }
        if (__isset.PickOrder) {
          field.Name = "PickOrder";
          field.Type = TType.I16;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(PickOrder);
          oprot.WriteFieldEnd();
        }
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
