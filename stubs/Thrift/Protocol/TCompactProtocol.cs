// Stands in for the Thrift runtime: the compact protocol (zigzag varints, field id deltas in the
// field header, bools folded into the field header, small list sizes in the list header).
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using Thrift.Transport;

namespace Thrift.Protocol
{
    public class TCompactProtocol : TProtocol
    {
        // compact type ids, indexed by TType; and TType by compact type id
        private static readonly byte[] compactOf = { 0, 0, 1, 3, 7, 0, 4, 0, 5, 0, 6, 8, 12, 11, 10, 9 };
        private static readonly TType[] ttypeOf = {
            TType.Stop, TType.Bool, TType.Bool, TType.Byte, TType.I16, TType.I32, TType.I64, TType.Double,
            TType.String, TType.List, TType.Set, TType.Map, TType.Struct };

        private readonly Stack<short> lastFields = new Stack<short>();
        private short lastFieldId;
        private TField? boolField;
        private bool? boolValue;
        private readonly byte[] buf = new byte[10];

        public TCompactProtocol(TTransport trans) : base(trans) { }

        public override void WriteStructBegin(TStruct struc)
        {
            lastFields.Push(lastFieldId);
            lastFieldId = 0;
        }

        public override void WriteStructEnd() { lastFieldId = lastFields.Pop(); }

        public override void WriteFieldBegin(TField field)
        {
            if (field.Type == TType.Bool)
                boolField = field;
            else
                WriteFieldHeader(field, compactOf[(int)field.Type]);
        }

        private void WriteFieldHeader(TField field, byte type)
        {
            if (field.ID > lastFieldId && field.ID - lastFieldId <= 15)
                WriteRaw((byte)((field.ID - lastFieldId) << 4 | type));
            else
            {
                WriteRaw(type);
                WriteI16(field.ID);
            }
            lastFieldId = field.ID;
        }

        public override void WriteFieldEnd() { }
        public override void WriteFieldStop() { WriteRaw(0); }

        public override void WriteMapBegin(TMap map)
        {
            if (map.Count == 0)
                WriteRaw(0);
            else
            {
                WriteVarint((uint)map.Count);
                WriteRaw((byte)(compactOf[(int)map.KeyType] << 4 | compactOf[(int)map.ValueType]));
            }
        }

        public override void WriteMapEnd() { }
        public override void WriteListBegin(TList list) { WriteCollectionBegin(list.ElementType, list.Count); }
        public override void WriteListEnd() { }
        public override void WriteSetBegin(TSet set) { WriteCollectionBegin(set.ElementType, set.Count); }
        public override void WriteSetEnd() { }

        private void WriteCollectionBegin(TType elemType, int size)
        {
            if (size <= 14)
                WriteRaw((byte)(size << 4 | compactOf[(int)elemType]));
            else
            {
                WriteRaw((byte)(0xF0 | compactOf[(int)elemType]));
                WriteVarint((uint)size);
            }
        }

        public override void WriteBool(bool b)
        {
            byte type = b ? (byte)1 : (byte)2;
            if (boolField.HasValue)
            {
                WriteFieldHeader(boolField.Value, type);
                boolField = null;
            }
            else
                WriteRaw(type);
        }

        public override void WriteByte(sbyte b) { WriteRaw((byte)b); }
        public override void WriteI16(short i16) { WriteVarint((uint)(i16 << 1 ^ i16 >> 31)); }
        public override void WriteI32(int i32) { WriteVarint((uint)(i32 << 1 ^ i32 >> 31)); }
        public override void WriteI64(long i64) { WriteVarint((ulong)(i64 << 1 ^ i64 >> 63)); }

        public override void WriteDouble(double d)
        {
            BinaryPrimitives.WriteDoubleLittleEndian(buf, d);
            trans.Write(buf, 0, 8);
        }

        public override void WriteBinary(byte[] b)
        {
            WriteVarint((uint)b.Length);
            trans.Write(b);
        }

        private void WriteRaw(byte b)
        {
            buf[0] = b;
            trans.Write(buf, 0, 1);
        }

        private void WriteVarint(ulong n)
        {
            int i = 0;
            for (; n >= 0x80; n >>= 7)
                buf[i++] = (byte)(n | 0x80);
            buf[i++] = (byte)n;
            trans.Write(buf, 0, i);
        }

        public override TStruct ReadStructBegin()
        {
            lastFields.Push(lastFieldId);
            lastFieldId = 0;
            return new TStruct();
        }

        public override void ReadStructEnd() { lastFieldId = lastFields.Pop(); }

        public override TField ReadFieldBegin()
        {
            byte type = ReadRaw();
            if (type == 0)
                return new TField { Type = TType.Stop };
            int delta = type >> 4;
            short id = delta == 0 ? ReadI16() : (short)(lastFieldId + delta);
            TField field = new TField { Type = ToTType(type & 0x0F), ID = id };
            if (field.Type == TType.Bool)
                boolValue = (type & 0x0F) == 1;
            lastFieldId = id;
            return field;
        }

        public override void ReadFieldEnd() { }

        public override TMap ReadMapBegin()
        {
            int size = ReadSize();
            byte kv = size == 0 ? (byte)0 : ReadRaw();
            return new TMap(ToTType(kv >> 4), ToTType(kv & 0x0F), size);
        }

        public override void ReadMapEnd() { }

        public override TList ReadListBegin()
        {
            byte header = ReadRaw();
            int size = header >> 4;
            if (size == 15)
                size = ReadSize();
            return new TList(ToTType(header & 0x0F), size);
        }

        public override void ReadListEnd() { }

        public override TSet ReadSetBegin()
        {
            TList list = ReadListBegin();
            return new TSet(list.ElementType, list.Count);
        }

        public override void ReadSetEnd() { }

        public override bool ReadBool()
        {
            if (boolValue.HasValue)
            {
                bool b = boolValue.Value;
                boolValue = null;
                return b;
            }
            return ReadRaw() == 1;
        }

        public override sbyte ReadByte() { return (sbyte)ReadRaw(); }
        public override short ReadI16() { return (short)ReadI32(); }

        public override int ReadI32()
        {
            uint n = (uint)ReadVarint();
            return (int)(n >> 1) ^ -(int)(n & 1);
        }

        public override long ReadI64()
        {
            ulong n = ReadVarint();
            return (long)(n >> 1) ^ -(long)(n & 1);
        }

        public override double ReadDouble()
        {
            trans.ReadAll(buf, 0, 8);
            return BinaryPrimitives.ReadDoubleLittleEndian(buf);
        }

        public override byte[] ReadBinary()
        {
            byte[] b = new byte[ReadSize()];
            trans.ReadAll(b, 0, b.Length);
            return b;
        }

        private int ReadSize()
        {
            ulong size = ReadVarint();
            if (size > int.MaxValue)
                throw new TException("Negative length: " + (int)size);
            return (int)size;
        }

        private byte ReadRaw()
        {
            trans.ReadAll(buf, 0, 1);
            return buf[0];
        }

        private ulong ReadVarint()
        {
            ulong n = 0;
            for (int shift = 0; shift < 64; shift += 7)
            {
                byte b = ReadRaw();
                n |= (ulong)(b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                    return n;
            }
            throw new TException("Varint too long");
        }

        private static TType ToTType(int compact)
        {
            if (compact >= ttypeOf.Length)
                throw new TException("Unknown compact type " + compact);
            return ttypeOf[compact];
        }
    }
}
