/*
 * Wraps one list entry that may carry an add-all change (field 1), a remove-by-ref change (field
 * 2) and a replace change (field 3), each a nested struct. Read dispatches on field ID, creates
 * the matching object and lets it parse itself from the same protocol, so nesting depth grows by
 * one per level. Write emits each nested change that is both flagged and non-null, always in ID
 * order 1, 2, 3. Nothing limits an entry to a single change, so any mix, including none, is read
 * and written as received.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LinoleumChangeBase : TBase
  {
    private LinoleumChangeAddAll _LinoleumChangeAddAll;
    private LinoleumChangeRemoveByRef _LinoleumChangeRemoveByRef;
    private LinoleumChangeReplace _LinoleumChangeReplace;

    public LinoleumChangeAddAll LinoleumChangeAddAll
    {
      get
      {
        return _LinoleumChangeAddAll;
      }
      set
      {
        __isset.LinoleumChangeAddAll = true;
        this._LinoleumChangeAddAll = value;
      }
    }

    public LinoleumChangeRemoveByRef LinoleumChangeRemoveByRef
    {
      get
      {
        return _LinoleumChangeRemoveByRef;
      }
      set
      {
        __isset.LinoleumChangeRemoveByRef = true;
        this._LinoleumChangeRemoveByRef = value;
      }
    }

    public LinoleumChangeReplace LinoleumChangeReplace
    {
      get
      {
        return _LinoleumChangeReplace;
      }
      set
      {
        __isset.LinoleumChangeReplace = true;
        this._LinoleumChangeReplace = value;
      }
    }

    /// <summary>
    /// There is one flag per nested change; a flag set by assigning null stays true, and Write then
    /// skips that field anyway.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool LinoleumChangeAddAll;
      public bool LinoleumChangeRemoveByRef;
      public bool LinoleumChangeReplace;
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
              if (field.Type == TType.Struct)
              {
                // The fresh object is assigned before its Read runs, so the flag is set even if
                // the nested read throws partway.
                LinoleumChangeAddAll = new LinoleumChangeAddAll();
                LinoleumChangeAddAll.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                LinoleumChangeRemoveByRef = new LinoleumChangeRemoveByRef();
                LinoleumChangeRemoveByRef.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                LinoleumChangeReplace = new LinoleumChangeReplace();
                LinoleumChangeReplace.Read(ip);
              }
              else
              {
                // A field 3 that is not a struct is consumed and dropped, and
                // LinoleumChangeReplace keeps whatever it held.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // IDs beyond 3 are skipped whole, including any nested content, so unrecognized
              // change kinds are passed over without breaking the loop.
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
        TStruct struc = new TStruct("LinoleumChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The null check guards the nested Write call, which would otherwise fail on a flagged
        // null reference.
        if (LinoleumChangeAddAll != null && __isset.LinoleumChangeAddAll)
        {
          field.Name = "LinoleumChangeAddAll";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          LinoleumChangeAddAll.Write(op);
          op.WriteFieldEnd();
        }
        if (LinoleumChangeRemoveByRef != null && __isset.LinoleumChangeRemoveByRef)
        {
          field.Name = "LinoleumChangeRemoveByRef";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          LinoleumChangeRemoveByRef.Write(op);
          op.WriteFieldEnd();
        }
        if (LinoleumChangeReplace != null && __isset.LinoleumChangeReplace)
        {
          field.Name = "LinoleumChangeReplace";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          LinoleumChangeReplace.Write(op);
          op.WriteFieldEnd();
        }
        // With no nested change flagged, only the stop marker is written, and a reader gets an
        // entry with all three properties null.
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
