/*
 * An acknowledgement carrying a LaboratoryResult code and a list of LaboratoryChangeBase entries
 * as Thrift fields 1 and 2. Setters flag each field as present, and Write emits flagged fields in
 * id order, dropping a flagged list that is null. Read dispatches on the field id until Stop,
 * checking wire types and skipping anything unexpected. The list is read by creating one
 * LaboratoryChangeBase per announced element and calling its Read.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LaboratoryMoveAck : AckBase, TBase
  {
    private LaboratoryResult _Result;
    private List<LaboratoryChangeBase> _LaboratoryChangeList;

    public LaboratoryResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<LaboratoryChangeBase> LaboratoryChangeList
    {
      get
      {
        return _LaboratoryChangeList;
      }
      set
      {
        __isset.LaboratoryChangeList = true;
        this._LaboratoryChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool LaboratoryChangeList;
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
              if (field.Type == TType.I32)
              {
                // Cast without validation, so unknown result codes pass through as numeric enum
                // values.
                Result = (LaboratoryResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // If field 2 arrives with another wire type, it is skipped whole, and
              // LaboratoryChangeList stays null and unflagged.
              if (field.Type == TType.List)
              {
                {
                  LaboratoryChangeList = new List<LaboratoryChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // For example, a header announcing 3 elements runs this loop three times, and
                  // each pass consumes one nested struct from the stream.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    LaboratoryChangeBase _elem1 = new LaboratoryChangeBase();
                    _elem1.Read(ip);
                    LaboratoryChangeList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("LaboratoryMoveAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Setting the property to null still raises the flag, so the null check keeps Write from
        // dereferencing it when counting.
        if (LaboratoryChangeList != null && __isset.LaboratoryChangeList)
        {
          field.Name = "LaboratoryChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, LaboratoryChangeList.Count));
            foreach (LaboratoryChangeBase _iter2 in LaboratoryChangeList)
            {
              _iter2.Write(op);
            }
            // The list end and field end must follow the elements in this order to close the
            // nesting opened above.
            op.WriteListEnd();
          }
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
