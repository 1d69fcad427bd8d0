/*
 * Wraps a single optional Laboratory struct as field 1 and passes its reading and writing through
 * to Laboratory's own Read and Write.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;


namespace QuavaRix
{
  public class LaboratoryChangeAdd : TBase
  {
    private Laboratory _NewLaboratory;
    /// <summary>
    /// Its one flag starts false, so an instance with nothing assigned writes only the stop marker.
    /// </summary>
    private LaboratoryChangeAdd.Isset __isset;

    public Laboratory NewLaboratory
    {
      get
      {
        return this._NewLaboratory;
      }
      set
      {
        this.__isset.NewLaboratory = true;
        this._NewLaboratory = value;
      }
    }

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
              // Field 1 is accepted only as a struct; any other wire type is skipped and
              // NewLaboratory stays as it was.
              if (tfield.Type == TType.Struct)
              {
                // The new Laboratory is assigned before it is read, so a failing Read leaves a
                // partly filled object in place.
                this.NewLaboratory = new Laboratory();
                this.NewLaboratory.Read(ip);
              }
              else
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
        TStruct tstruct = new TStruct(nameof (LaboratoryChangeAdd));
        op.WriteStructBegin(tstruct);
        // Assigning null raises the flag, but the null check keeps field 1 out of the output.
        if (this.__isset.NewLaboratory && this.NewLaboratory != null)
        {
          TField tfield = new TField();
          tfield.Name = nameof (NewLaboratory);
          tfield.Type = TType.Struct;
          tfield.ID = (short) 1;
          op.WriteFieldBegin(tfield);
          this.NewLaboratory.Write(op);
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

    private struct Isset
    {
      public bool NewLaboratory;
    }
  }
}
