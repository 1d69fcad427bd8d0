/*
 * Holds a two-dimensional grid of on/off cells as a Thrift struct, with helpers that address
 * single bits. Width and Height travel as I32 fields 1 and 2, and the packed bytes as binary field
 * 3. Each property setter marks its field in __isset, and Write emits only marked fields, skipping
 * Data when it is null. Read takes fields in any order and skips unknown IDs or wrong types. It
 * never checks that Data covers Width times Height, which is why Get tolerates a short block and
 * Set grows it.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace CData
{
  /// <summary>
  /// Thrift struct: a width by height grid of flags, packed eight cells to a byte in row-major
  /// order (cell x,y is bit (y * Width + x) of the data).
  /// </summary>
  public class GridBitData : TBase
  {
    private int _Width;
    private int _Height;
    private byte[] _Data;

    public int Width
    {
      get
      {
        return _Width;
      }
      set
      {
        __isset.Width = true;
        this._Width = value;
      }
    }

    public int Height
    {
      get
      {
        return _Height;
      }
      set
      {
        __isset.Height = true;
        this._Height = value;
      }
    }

    public byte[] Data
    {
      get
      {
        return _Data;
      }
      set
      {
        __isset.Data = true;
        this._Data = value;
      }
    }


    /// <summary>
    /// Records which properties have been assigned, by Read or by callers, so Write can tell an
    /// unset field from a zero value.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Width;
      public bool Height;
      public bool Data;
    }

    /// <summary>
    /// Clears the grid to width by height unset cells.
    /// </summary>
    public void Initialize(int width, int height)
    {
      Width = width;
      Height = height;
      // Rounds up to whole bytes: 10 by 3 makes 30 cells, (30 + 7) / 8 = 4 bytes, and the last 2
      // bits go unused.
      Data = new byte[(width * height + 7) / 8];
    }

    /// <summary>
    /// Cells outside the grid, or missing from a short data block, read as unset.
    /// </summary>
    public bool Get(int x, int y)
    {
      if (x < 0 || y < 0 || x >= Width || y >= Height || Data == null) { return false; }
      // Row-major index: with Width 10, cell (3, 2) is bit 23, which is byte 23 >> 3 = 2, bit 23 &
      // 7 = 7, mask 0x80.
      int bit = y * Width + x;
      // The byte index is checked so that a Data block shorter than the grid reads as unset
      // instead of throwing.
      return (bit >> 3) < Data.Length && (Data[bit >> 3] & (1 << (bit & 7))) != 0;
    }

    /// <summary>
    /// Writes outside the grid are ignored.
    /// </summary>
    public void Set(int x, int y, bool value)
    {
      if (x < 0 || y < 0 || x >= Width || y >= Height) { return; }
      int bit = y * Width + x;
      // Data is missing or too short, for instance after a Read with few bytes or an enlarged
      // Width. Data is reallocated at full size, existing bytes are kept, and the Data setter
      // marks it as set.
      if (Data == null || (bit >> 3) >= Data.Length)
      {
        byte[] grown = new byte[(Width * Height + 7) / 8];
        if (Data != null) { Array.Copy(Data, grown, Math.Min(Data.Length, grown.Length)); }
        Data = grown;
      }
      // OR sets the single bit and AND with the inverted mask clears it, leaving the other seven
      // cells in the byte untouched.
      if (value) { Data[bit >> 3] |= (byte)(1 << (bit & 7)); }
      else { Data[bit >> 3] &= (byte)~(1 << (bit & 7)); }
    }

    public void Read (TProtocol iprot)
    {
      // The depth raised here is lowered in finally, so a read that throws does not leave it
      // raised.
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A field whose wire type differs from the expected type is skipped and the property
              // keeps its previous value.
              if (field.Type == TType.I32) {
                Width = iprot.ReadI32();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                Height = iprot.ReadI32();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.String) {
                // Thrift carries binary data under the String wire type, hence the type test
                // above.
                Data = iprot.ReadBinary();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              // Unknown field IDs are skipped, so data carrying extra fields still reads.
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

    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("GridBitData");
        oprot.WriteStructBegin(struc);
        // One TField is reused; each block overwrites its name, type and ID before writing.
        TField field = new TField();
        // A Width never assigned is left out, so a reader keeps its own default instead of
        // receiving 0.
        if (__isset.Width) {
          field.Name = "Width";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Width);
          oprot.WriteFieldEnd();
        }
        if (__isset.Height) {
          field.Name = "Height";
          field.Type = TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Height);
          oprot.WriteFieldEnd();
        }
        if (Data != null && __isset.Data) {
          field.Name = "Data";
          field.Type = TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteBinary(Data);
          oprot.WriteFieldEnd();
        }
        // The stop marker ends the struct; Read's loop depends on it to finish.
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
