// Stands in for the Thrift runtime: the JSON protocol. A struct is an object keyed by field id, each
// value an object {"<type>": value}; a list is ["<type>", count, ...]; a map is
// ["<key type>", "<value type>", count, {...}]; bools are 1/0, binary is base64.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Thrift.Transport;

namespace Thrift.Protocol
{
    public class TJSONProtocol : TProtocol
    {
        private static readonly string[] names = {
            null, null, "tf", "i8", "dbl", null, "i16", null, "i32", null, "i64", "str", "rec", "map", "set", "lst" };

        // a list context puts ',' between values; a pair context alternates ':' and ',', and numbers
        // written in key position (Colon after the separator) are quoted
        private class Context
        {
            public bool Pair, First = true, Colon = true;
            public bool EscapeNumbers { get { return Pair && Colon; } }
        }

        private readonly Stack<Context> contexts = new Stack<Context>();
        private Context context = new Context();
        private readonly byte[] one = new byte[1];
        private bool hasPeek;

        public TJSONProtocol(TTransport trans) : base(trans) { }

        private static TType TypeOf(string name)
        {
            int i = Array.IndexOf(names, name);
            // This stub throws a plain TException for an unknown type name or an unexpected
            // character. The Thrift runtime throws a TProtocolException in both cases.
            if (i < 0)
                throw new TException("Unrecognized type " + name);
            return (TType)i;
        }

        // separators and nesting
        private void Separate(bool reading)
        {
            Context c = context;
            if (c.First)
            {
                c.First = false;
                return;
            }
            if (c.Pair)
            {
                byte sep = c.Colon ? (byte)':' : (byte)',';
                c.Colon = !c.Colon;
                if (reading) Expect(sep); else Raw(sep);
            }
            else if (reading) Expect((byte)','); else Raw((byte)',');
        }

        private void Push(bool pair)
        {
            contexts.Push(context);
            context = new Context { Pair = pair };
        }

        private void Pop() { context = contexts.Pop(); }

        private void Open(char c, bool pair)
        {
            Separate(false);
            Raw((byte)c);
            Push(pair);
        }

        private void Close(char c)
        {
            Pop();
            Raw((byte)c);
        }

        private void Enter(char c, bool pair)
        {
            Separate(true);
            Expect((byte)c);
            Push(pair);
        }

        private void Leave(char c)
        {
            Pop();
            Expect((byte)c);
        }

        // writing
        private void Raw(byte b)
        {
            one[0] = b;
            trans.Write(one, 0, 1);
        }

        private void RawText(string s) { trans.Write(Encoding.UTF8.GetBytes(s)); }

        private void WriteNumber(string digits)
        {
            Separate(false);
            RawText(context.EscapeNumbers ? "\"" + digits + "\"" : digits);
        }

        private void WriteJSONString(string s)
        {
            Separate(false);
            StringBuilder sb = new StringBuilder("\"");
            foreach (char ch in s)
            {
                if (ch == '"' || ch == '\\') sb.Append('\\').Append(ch);
                else if (ch == '\n') sb.Append("\\n");
                else if (ch == '\r') sb.Append("\\r");
                else if (ch == '\t') sb.Append("\\t");
                else if (ch < 0x20) sb.Append("\\u").Append(((int)ch).ToString("x4"));
                else sb.Append(ch);
            }
            RawText(sb.Append('"').ToString());
        }

        public override void WriteStructBegin(TStruct struc) { Open('{', true); }
        public override void WriteStructEnd() { Close('}'); }

        public override void WriteFieldBegin(TField field)
        {
            WriteNumber(field.ID.ToString(CultureInfo.InvariantCulture));
            Open('{', true);
            WriteJSONString(names[(int)field.Type]);
        }

        public override void WriteFieldEnd() { Close('}'); }
        public override void WriteFieldStop() { }

        public override void WriteMapBegin(TMap map)
        {
            Open('[', false);
            WriteJSONString(names[(int)map.KeyType]);
            WriteJSONString(names[(int)map.ValueType]);
            WriteI32(map.Count);
            Open('{', true);
        }

        public override void WriteMapEnd()
        {
            Close('}');
            Close(']');
        }

        public override void WriteListBegin(TList list)
        {
            Open('[', false);
            WriteJSONString(names[(int)list.ElementType]);
            WriteI32(list.Count);
        }

        public override void WriteListEnd() { Close(']'); }

        public override void WriteSetBegin(TSet set)
        {
            Open('[', false);
            WriteJSONString(names[(int)set.ElementType]);
            WriteI32(set.Count);
        }

        public override void WriteSetEnd() { Close(']'); }
        public override void WriteBool(bool b) { WriteI64(b ? 1 : 0); }
        public override void WriteByte(sbyte b) { WriteI64(b); }
        public override void WriteI16(short i16) { WriteI64(i16); }
        public override void WriteI32(int i32) { WriteI64(i32); }
        public override void WriteI64(long i64) { WriteNumber(i64.ToString(CultureInfo.InvariantCulture)); }

        public override void WriteDouble(double d)
        {
            if (double.IsNaN(d) || double.IsInfinity(d))
                WriteJSONString(double.IsNaN(d) ? "NaN" : d > 0 ? "Infinity" : "-Infinity");
            else
                WriteNumber(d.ToString("R", CultureInfo.InvariantCulture));
        }

        public override void WriteBinary(byte[] b) { WriteJSONString(Convert.ToBase64String(b)); }
        public override void WriteString(string s) { WriteJSONString(s); }

        // reading, with one byte of look-ahead
        private byte Peek()
        {
            if (!hasPeek)
            {
                trans.ReadAll(one, 0, 1);
                hasPeek = true;
            }
            return one[0];
        }

        private byte Next()
        {
            byte b = Peek();
            hasPeek = false;
            return b;
        }

        private void Expect(byte b)
        {
            byte got = Next();
            if (got != b)
                throw new TException("Unexpected character '" + (char)got + "', expected '" + (char)b + "'");
        }

        private string ReadNumber()
        {
            Separate(true);
            // Unlike the Thrift runtime, this stub accepts a quoted number in any position. The
            // runtime takes quotes around an integer only where a number is a map key, and
            // elsewhere it fails on them.
            if (context.EscapeNumbers || Peek() == '"')
                return ReadRawString();
            StringBuilder sb = new StringBuilder();
            while ("+-.0123456789Ee".IndexOf((char)Peek()) >= 0)
                sb.Append((char)Next());
            return sb.ToString();
        }

        private string ReadJSONString()
        {
            Separate(true);
            return ReadRawString();
        }

        private string ReadRawString()
        {
            Expect((byte)'"');
            StringBuilder sb = new StringBuilder();
            List<byte> utf8 = new List<byte>();
            while (true)
            {
                byte b = Next();
                if (b != '"' && b != '\\')
                {
                    utf8.Add(b);
                    continue;
                }
                sb.Append(Encoding.UTF8.GetString(utf8.ToArray()));
                utf8.Clear();
                if (b == '"')
                    return sb.ToString();
                char e = (char)Next();
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        string hex = "" + (char)Next() + (char)Next() + (char)Next() + (char)Next();
                        sb.Append((char)int.Parse(hex, NumberStyles.HexNumber));
                        break;
                    // This stub keeps any other escaped character as it stands. The Thrift runtime
                    // accepts only the JSON escapes (quote, backslash, slash, b, f, n, r, t, u)
                    // and throws on any other.
                    default: sb.Append(e); break;
                }
            }
        }

        public override TStruct ReadStructBegin()
        {
            Enter('{', true);
            return new TStruct();
        }

        public override void ReadStructEnd() { Leave('}'); }

        public override TField ReadFieldBegin()
        {
            if (Peek() == '}')
                return new TField { Type = TType.Stop };
            short id = short.Parse(ReadNumber(), CultureInfo.InvariantCulture);
            Enter('{', true);
            return new TField { ID = id, Type = TypeOf(ReadJSONString()) };
        }

        public override void ReadFieldEnd() { Leave('}'); }

        public override TMap ReadMapBegin()
        {
            Enter('[', false);
            TType k = TypeOf(ReadJSONString()), v = TypeOf(ReadJSONString());
            int count = ReadI32();
            Enter('{', true);
            return new TMap(k, v, count);
        }

        public override void ReadMapEnd()
        {
            Leave('}');
            Leave(']');
        }

        public override TList ReadListBegin()
        {
            Enter('[', false);
            TType e = TypeOf(ReadJSONString());
            return new TList(e, ReadI32());
        }

        public override void ReadListEnd() { Leave(']'); }

        public override TSet ReadSetBegin()
        {
            TList list = ReadListBegin();
            return new TSet(list.ElementType, list.Count);
        }

        public override void ReadSetEnd() { Leave(']'); }
        public override bool ReadBool() { return ReadI64() != 0; }
        public override sbyte ReadByte() { return (sbyte)ReadI64(); }
        public override short ReadI16() { return (short)ReadI64(); }
        public override int ReadI32() { return (int)ReadI64(); }
        /// <summary>
        /// Here bad digits throw a FormatException straight from long.Parse. The Thrift runtime
        /// catches that and throws a TProtocolException for invalid data instead.
        /// </summary>
        public override long ReadI64() { return long.Parse(ReadNumber(), CultureInfo.InvariantCulture); }

        public override double ReadDouble()
        {
            string s = ReadNumber();
            if (s == "NaN") return double.NaN;
            if (s == "Infinity") return double.PositiveInfinity;
            if (s == "-Infinity") return double.NegativeInfinity;
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        public override byte[] ReadBinary() { return Convert.FromBase64String(ReadJSONString()); }
        public override string ReadString() { return ReadJSONString(); }
    }
}
