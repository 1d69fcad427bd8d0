// Stands in for the Thrift runtime: the binary protocol (big-endian fixed-size values, type byte and
// 16-bit id per field, lengths as 32-bit ints).
using System;
using System.Buffers.Binary;
using Thrift.Transport;

namespace Thrift.Protocol
{
    public class TBinaryProtocol : TProtocol
    {
        private readonly byte[] buf = new byte[8];

        public TBinaryProtocol(TTransport trans) : base(trans) { }

        public override void WriteStructBegin(TStruct struc) { }
        public override void WriteStructEnd() { }

        public override void WriteFieldBegin(TField field)
        {
            WriteByte((sbyte)field.Type);
            WriteI16(field.ID);
        }

        public override void WriteFieldEnd() { }
        public override void WriteFieldStop() { WriteByte((sbyte)TType.Stop); }

        public override void WriteMapBegin(TMap map)
        {
            WriteByte((sbyte)map.KeyType);
            WriteByte((sbyte)map.ValueType);
            WriteI32(map.Count);
        }

        public override void WriteMapEnd() { }

        public override void WriteListBegin(TList list)
        {
            WriteByte((sbyte)list.ElementType);
            WriteI32(list.Count);
        }

        public override void WriteListEnd() { }

        public override void WriteSetBegin(TSet set)
        {
            WriteByte((sbyte)set.ElementType);
            WriteI32(set.Count);
        }

        public override void WriteSetEnd() { }
        public override void WriteBool(bool b) { WriteByte(b ? (sbyte)1 : (sbyte)0); }

        public override void WriteByte(sbyte b)
        {
            buf[0] = (byte)b;
            trans.Write(buf, 0, 1);
        }

        public override void WriteI16(short i16)
        {
            BinaryPrimitives.WriteInt16BigEndian(buf, i16);
            trans.Write(buf, 0, 2);
        }

        public override void WriteI32(int i32)
        {
            BinaryPrimitives.WriteInt32BigEndian(buf, i32);
            trans.Write(buf, 0, 4);
        }

        public override void WriteI64(long i64)
        {
            BinaryPrimitives.WriteInt64BigEndian(buf, i64);
            trans.Write(buf, 0, 8);
        }

        public override void WriteDouble(double d) { WriteI64(BitConverter.DoubleToInt64Bits(d)); }

        public override void WriteBinary(byte[] b)
        {
            WriteI32(b.Length);
            trans.Write(b);
        }

        public override TStruct ReadStructBegin() { return new TStruct(); }
        public override void ReadStructEnd() { }

        public override TField ReadFieldBegin()
        {
            TField field = new TField { Type = (TType)ReadByte() };
            if (field.Type != TType.Stop)
                field.ID = ReadI16();
            return field;
        }

        public override void ReadFieldEnd() { }

        public override TMap ReadMapBegin()
        {
            TType k = (TType)ReadByte(), v = (TType)ReadByte();
            return new TMap(k, v, ReadI32());
        }

        public override void ReadMapEnd() { }

        public override TList ReadListBegin()
        {
            TType e = (TType)ReadByte();
            return new TList(e, ReadI32());
        }

        public override void ReadListEnd() { }

        public override TSet ReadSetBegin()
        {
            TType e = (TType)ReadByte();
            return new TSet(e, ReadI32());
        }

        public override void ReadSetEnd() { }
        public override bool ReadBool() { return ReadByte() == 1; }
        public override sbyte ReadByte() { return (sbyte)Fill(1)[0]; }
        public override short ReadI16() { return BinaryPrimitives.ReadInt16BigEndian(Fill(2)); }
        public override int ReadI32() { return BinaryPrimitives.ReadInt32BigEndian(Fill(4)); }
        public override long ReadI64() { return BinaryPrimitives.ReadInt64BigEndian(Fill(8)); }
        public override double ReadDouble() { return BitConverter.Int64BitsToDouble(ReadI64()); }

        public override byte[] ReadBinary()
        {
            int size = ReadI32();
            if (size < 0)
                throw new TException("Negative length: " + size);
            byte[] b = new byte[size];
            trans.ReadAll(b, 0, size);
            return b;
        }

        private byte[] Fill(int len)
        {
            trans.ReadAll(buf, 0, len);
            return buf;
        }
    }
}
