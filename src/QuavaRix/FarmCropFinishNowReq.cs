/*
 * Carries three int values, FarmNo, CropRef and CostCrystalSum, as Thrift struct fields 1 to 3.
 * Each setter flags its field, Write sends every flagged field including zeros, and Read fills the
 * fields it finds through the same setters.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class FarmCropFinishNowReq : ReqBase, TBase
  {
    private int _FarmNo;
    private int _CropRef;
    private int _CostCrystalSum;
    /// <summary>
    /// A flagged int is always written, so setting a value to 0 still sends it. An unassigned int
    /// is left out, and on a new instance that reads it, the value stays 0 with its flag false.
    /// </summary>
    private FarmCropFinishNowReq.Isset __isset;

    public FarmCropFinishNowReq()
    {
    }

    public int FarmNo
    {
      get
      {
        return this._FarmNo;
      }
      set
      {
        this.__isset.FarmNo = true;
        this._FarmNo = value;
      }
    }

    public int CropRef
    {
      get
      {
        return this._CropRef;
      }
      set
      {
        this.__isset.CropRef = true;
        this._CropRef = value;
      }
    }

    public int CostCrystalSum
    {
      get
      {
        return this._CostCrystalSum;
      }
      set
      {
        this.__isset.CostCrystalSum = true;
        this._CostCrystalSum = value;
      }
    }

    /// <summary>
    /// Fields absent from the input keep their current values. On a new instance they remain 0 and
    /// unflagged, so Write will not send them back out.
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
              // If field 1 arrives with another wire type, it is skipped and FarmNo stays unset,
              // instead of its bytes being read as an int.
              if (tfield.Type == TType.I32)
              {
                this.FarmNo = ip.ReadI32();
                break;
              }
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 2:
              if (tfield.Type == TType.I32)
              {
                this.CropRef = ip.ReadI32();
                break;
              }
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 3:
              if (tfield.Type == TType.I32)
              {
                this.CostCrystalSum = ip.ReadI32();
                break;
              }
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FarmCropFinishNowReq");
        op.WriteStructBegin(struc);
        // Example: an instance with only FarmNo = 5 and CostCrystalSum = 0 assigned writes fields
        // 1 and 3 and omits field 2.
        if (this.__isset.FarmNo)
        {
          TField field = new TField();
          field.Name = "FarmNo";
          field.Type = TType.I32;
          field.ID = (short) 1;
          op.WriteFieldBegin(field);
          op.WriteI32(this.FarmNo);
          op.WriteFieldEnd();
        }
        if (this.__isset.CropRef)
        {
          TField field = new TField();
          field.Name = "CropRef";
          field.Type = TType.I32;
          field.ID = (short) 2;
          op.WriteFieldBegin(field);
          op.WriteI32(this.CropRef);
          op.WriteFieldEnd();
        }
        if (this.__isset.CostCrystalSum)
        {
          TField field = new TField();
          field.Name = "CostCrystalSum";
          field.Type = TType.I32;
          field.ID = (short) 3;
          op.WriteFieldBegin(field);
          op.WriteI32(this.CostCrystalSum);
          op.WriteFieldEnd();
        }
        // Ends the struct with Stop, which Read's loop needs in order to finish.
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
      public bool FarmNo;
      public bool CropRef;
      public bool CostCrystalSum;
    }
  }
}
