/*
 * Groups up to five nested change structs, RoadShopChangeCapacity, RoadShopChangeItemAdd,
 * RoadShopChangeItemRemove, RoadShopChangeItemSellingState and RoadShopChangeNotice, in one Thrift
 * message under field IDs 1 to 5. Any combination can be present: Read fills whichever nested
 * structs arrive, and Write emits every one that is both flagged and non-null, in ID order. Each
 * nested value is read and written by its own class, so this class only frames them.
 * RoadShopCapacityIncreaseAck uses it as the element type of its change list.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RoadShopChangeBase : TBase
  {
    /// <summary>
    /// The backing fields stay null until assigned. Read creates only the nested objects present in
    /// the input, so the others remain null afterwards.
    /// </summary>
    private RoadShopChangeCapacity _RoadShopChangeCapacity;
    private RoadShopChangeItemAdd _RoadShopChangeItemAdd;
    private RoadShopChangeItemRemove _RoadShopChangeItemRemove;
    private RoadShopChangeItemSellingState _RoadShopChangeItemSellingState;
    private RoadShopChangeNotice _RoadShopChangeNotice;

    public RoadShopChangeCapacity RoadShopChangeCapacity
    {
      get
      {
        return _RoadShopChangeCapacity;
      }
      set
      {
        __isset.RoadShopChangeCapacity = true;
        this._RoadShopChangeCapacity = value;
      }
    }

    public RoadShopChangeItemAdd RoadShopChangeItemAdd
    {
      get
      {
        return _RoadShopChangeItemAdd;
      }
      set
      {
        __isset.RoadShopChangeItemAdd = true;
        this._RoadShopChangeItemAdd = value;
      }
    }

    public RoadShopChangeItemRemove RoadShopChangeItemRemove
    {
      get
      {
        return _RoadShopChangeItemRemove;
      }
      set
      {
        __isset.RoadShopChangeItemRemove = true;
        this._RoadShopChangeItemRemove = value;
      }
    }

    public RoadShopChangeItemSellingState RoadShopChangeItemSellingState
    {
      get
      {
        return _RoadShopChangeItemSellingState;
      }
      set
      {
        __isset.RoadShopChangeItemSellingState = true;
        this._RoadShopChangeItemSellingState = value;
      }
    }

    public RoadShopChangeNotice RoadShopChangeNotice
    {
      get
      {
        return _RoadShopChangeNotice;
      }
      set
      {
        __isset.RoadShopChangeNotice = true;
        this._RoadShopChangeNotice = value;
      }
    }

    /// <summary>
    /// One flag per nested change, raised by its setter and never cleared here.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool RoadShopChangeCapacity;
      public bool RoadShopChangeItemAdd;
      public bool RoadShopChangeItemRemove;
      public bool RoadShopChangeItemSellingState;
      public bool RoadShopChangeNotice;
    }

    /// <summary>
    /// Each case requires TType.Struct. A match creates a new nested object and hands the protocol
    /// to its Read, which consumes through that struct's own stop marker before ReadFieldEnd runs
    /// here. Mismatched types and IDs beyond 5 are skipped.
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
                // Assigning through the property raises the flag before the nested Read runs, so
                // if that Read throws, both the flag and a partly filled object remain.
                RoadShopChangeCapacity = new RoadShopChangeCapacity();
                RoadShopChangeCapacity.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                RoadShopChangeItemAdd = new RoadShopChangeItemAdd();
                RoadShopChangeItemAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                RoadShopChangeItemRemove = new RoadShopChangeItemRemove();
                RoadShopChangeItemRemove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                RoadShopChangeItemSellingState = new RoadShopChangeItemSellingState();
                RoadShopChangeItemSellingState.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Struct)
              {
                RoadShopChangeNotice = new RoadShopChangeNotice();
                RoadShopChangeNotice.Read(ip);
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
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes each set change as a struct field, with the nested class writing its body between
    /// WriteFieldBegin and WriteFieldEnd. For example, with only RoadShopChangeItemRemove set, the
    /// output is field 3 holding that struct, then stop; the other four IDs are absent.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RoadShopChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A property that was flagged by assigning null is left out by this check.
        if (RoadShopChangeCapacity != null && __isset.RoadShopChangeCapacity)
        {
          field.Name = "RoadShopChangeCapacity";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          RoadShopChangeCapacity.Write(op);
          op.WriteFieldEnd();
        }
        if (RoadShopChangeItemAdd != null && __isset.RoadShopChangeItemAdd)
        {
          field.Name = "RoadShopChangeItemAdd";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          RoadShopChangeItemAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (RoadShopChangeItemRemove != null && __isset.RoadShopChangeItemRemove)
        {
          field.Name = "RoadShopChangeItemRemove";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          RoadShopChangeItemRemove.Write(op);
          op.WriteFieldEnd();
        }
        if (RoadShopChangeItemSellingState != null && __isset.RoadShopChangeItemSellingState)
        {
          field.Name = "RoadShopChangeItemSellingState";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          RoadShopChangeItemSellingState.Write(op);
          op.WriteFieldEnd();
        }
        if (RoadShopChangeNotice != null && __isset.RoadShopChangeNotice)
        {
          field.Name = "RoadShopChangeNotice";
          field.Type = TType.Struct;
          field.ID = 5;
          op.WriteFieldBegin(field);
          RoadShopChangeNotice.Write(op);
          op.WriteFieldEnd();
        }
        // Terminates the outer struct after any nested structs, each of which has already written
        // its own stop marker.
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
