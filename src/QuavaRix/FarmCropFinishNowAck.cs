/*
 * Holds a FarmResult value, a list of farm change records and a list of avatar money change
 * records, and maps them to Thrift struct fields 1, 2 and 3. The property setters flag each
 * assigned field. Write uses those flags and also skips lists that are null or empty. Read assigns
 * through the same setters, so an object that has been read writes back the fields it received.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class FarmCropFinishNowAck : AckBase, TBase
  {
    /// <summary>
    /// Read fills this by casting a wire int without range checking, so a value with no FarmResult
    /// name is kept as received.
    /// </summary>
    private FarmResult _Result;
    private List<FarmChangeBase> _FarmChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    /// <summary>
    /// All flags start false in a new instance. A setter sets its flag even when the value is null;
    /// Write then leaves that list out.
    /// </summary>
    private FarmCropFinishNowAck.Isset __isset;

    public FarmCropFinishNowAck()
    {
    }

    public FarmResult Result
    {
      get
      {
        return this._Result;
      }
      set
      {
        this.__isset.Result = true;
        this._Result = value;
      }
    }

    public List<FarmChangeBase> FarmChangeList
    {
      get
      {
        return this._FarmChangeList;
      }
      set
      {
        this.__isset.FarmChangeList = true;
        this._FarmChangeList = value;
      }
    }

    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return this._MoneyChangeList;
      }
      set
      {
        this.__isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }

    /// <summary>
    /// Reads field headers until a Stop field. Fields missing from the input keep their current
    /// values, and a known ID that arrives with a different wire type is skipped.
    /// </summary>
    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField tfield = ip.ReadFieldBegin();
          if (tfield.Type == TType.Stop)
            break;
          switch (tfield.ID)
          {
            case 1:
              if (tfield.Type == TType.I32)
              {
                this.Result = (FarmResult) ip.ReadI32();
                break;
              }
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 2:
              if (tfield.Type == TType.List)
              {
                // A fresh list is made for each occurrence, so a second field 2 in the same input
                // replaces the first list instead of extending it.
                this.FarmChangeList = new List<FarmChangeBase>();
                TList tlist = ip.ReadListBegin();
                for (int index = 0; index < tlist.Count; ++index)
                {
                  FarmChangeBase farmChangeBase = new FarmChangeBase();
                  farmChangeBase.Read(ip);
                  this.FarmChangeList.Add(farmChangeBase);
                }
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 3:
              if (tfield.Type == TType.List)
              {
                this.MoneyChangeList = new List<AvatarMoneyChangeBase>();
                TList tlist = ip.ReadListBegin();
                for (int index = 0; index < tlist.Count; ++index)
                {
                  AvatarMoneyChangeBase moneyChangeBase = new AvatarMoneyChangeBase();
                  moneyChangeBase.Read(ip);
                  this.MoneyChangeList.Add(moneyChangeBase);
                }
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
            // Unknown IDs are skipped whole so the next header is read from the right position.
            default:
              TProtocolUtil.Skip(ip, tfield.Type);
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
    /// Example: with Result set, MoneyChangeList holding one record and FarmChangeList never
    /// assigned, the output holds field 1, then field 3 as a one-element struct list, then Stop.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FarmCropFinishNowAck");
        op.WriteStructBegin(struc);
        if (this.__isset.Result)
        {
          TField field = new TField();
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = (short) 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int) this.Result);
          op.WriteFieldEnd();
        }
        if (this.__isset.FarmChangeList && this.FarmChangeList != null && this.FarmChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "FarmChangeList";
          field.Type = TType.List;
          field.ID = (short) 2;
          op.WriteFieldBegin(field);
          op.WriteListBegin(new TList(TType.Struct, this.FarmChangeList.Count));
          foreach (FarmChangeBase farmChange in this.FarmChangeList)
            farmChange.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        if (this.__isset.MoneyChangeList && this.MoneyChangeList != null && this.MoneyChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = (short) 3;
          op.WriteFieldBegin(field);
          op.WriteListBegin(new TList(TType.Struct, this.MoneyChangeList.Count));
          foreach (AvatarMoneyChangeBase moneyChangeBase in this.MoneyChangeList)
            moneyChangeBase.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        // Ends the field sequence; this is the marker that stops Read's loop.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset
    {
      public bool Result;
      public bool FarmChangeList;
      public bool MoneyChangeList;
    }
  }
}
