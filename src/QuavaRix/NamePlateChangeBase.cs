/*
 * Carries one name-plate change of four kinds, add, move, remove or text, each an optional nested
 * struct under field IDs 1 to 4. Read builds whichever nested structs appear and hands the stream
 * to their own Read; Write calls each present struct's Write in ID order. The shown code does not
 * make the kinds exclusive: if several are assigned, all of them are written, so a reader finds
 * the kind by checking each property for null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class NamePlateChangeBase : TBase
  {
    private NamePlateChangeAdd _NamePlateChangeAdd;
    private NamePlateChangeMove _NamePlateChangeMove;
    private NamePlateChangeRemove _NamePlateChangeRemove;
    private NamePlateChangeText _NamePlateChangeText;

    public NamePlateChangeAdd NamePlateChangeAdd
    {
      get
      {
        return _NamePlateChangeAdd;
      }
      set
      {
        __isset.NamePlateChangeAdd = true;
        this._NamePlateChangeAdd = value;
      }
    }

    public NamePlateChangeMove NamePlateChangeMove
    {
      get
      {
        return _NamePlateChangeMove;
      }
      set
      {
        __isset.NamePlateChangeMove = true;
        this._NamePlateChangeMove = value;
      }
    }

    public NamePlateChangeRemove NamePlateChangeRemove
    {
      get
      {
        return _NamePlateChangeRemove;
      }
      set
      {
        __isset.NamePlateChangeRemove = true;
        this._NamePlateChangeRemove = value;
      }
    }

    public NamePlateChangeText NamePlateChangeText
    {
      get
      {
        return _NamePlateChangeText;
      }
      set
      {
        __isset.NamePlateChangeText = true;
        this._NamePlateChangeText = value;
      }
    }

    /// <summary>
    /// The flags mark which kinds were assigned; Write also needs the reference to be non-null, so
    /// both must hold for a kind to be sent.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool NamePlateChangeAdd;
      public bool NamePlateChangeMove;
      public bool NamePlateChangeRemove;
      public bool NamePlateChangeText;
    }

    /// <summary>
    /// Fields may arrive in any order and each recognized one goes through its setter, raising its
    /// flag; since Read never clears anything, a reused instance keeps kinds from an earlier read
    /// that this input lacks.
    /// </summary>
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
              if (field.Type == TType.Struct)
              {
                // The nested struct is created fresh and reads itself from the same stream,
                // consuming exactly its own fields and stop marker before control returns to this
                // loop.
                NamePlateChangeAdd = new NamePlateChangeAdd();
                NamePlateChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                NamePlateChangeMove = new NamePlateChangeMove();
                NamePlateChangeMove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                NamePlateChangeRemove = new NamePlateChangeRemove();
                NamePlateChangeRemove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                NamePlateChangeText = new NamePlateChangeText();
                NamePlateChangeText.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // A field ID outside 1 to 4 is skipped over whole, so its content is dropped and all
            // four properties stay as they were.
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
      // Lowered again in finally, so a nested write that throws still leaves the depth count
      // balanced.
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("NamePlateChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Example: with only NamePlateChangeMove assigned, this block and the remove and text
        // blocks are passed over, and the output holds field 2 followed by the stop marker.
        if (NamePlateChangeAdd != null && __isset.NamePlateChangeAdd)
        {
          field.Name = "NamePlateChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NamePlateChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (NamePlateChangeMove != null && __isset.NamePlateChangeMove)
        {
          field.Name = "NamePlateChangeMove";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          NamePlateChangeMove.Write(op);
          op.WriteFieldEnd();
        }
        if (NamePlateChangeRemove != null && __isset.NamePlateChangeRemove)
        {
          field.Name = "NamePlateChangeRemove";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          NamePlateChangeRemove.Write(op);
          op.WriteFieldEnd();
        }
        if (NamePlateChangeText != null && __isset.NamePlateChangeText)
        {
          field.Name = "NamePlateChangeText";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          NamePlateChangeText.Write(op);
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
