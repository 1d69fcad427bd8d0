// Stand-in for the Nettention.Proud client library: messages and their marshaling.
using System;
using System.IO;

namespace Nettention.Proud
{
    /// <summary>A growable buffer that is written in order and read from ReadOffset.</summary>
    public class Message
    {
        MemoryStream stream;

        public bool SimplePacketMode;
        public int ReadOffset;

        public Message() { stream = new MemoryStream(); }

        public Message(byte[] data, int count)
        {
            stream = new MemoryStream();
            stream.Write(data, 0, count);
        }

        public int Length { get { return (int)stream.Length; } }

        public byte[] ToArray() { return stream.ToArray(); }

        public void Write(int value)
        {
            stream.Position = stream.Length;
            stream.Write(BitConverter.GetBytes(value), 0, 4);
        }

        public void Write(RmiID value) { Write((int)value); }

        public void Write(byte[] data, int count)
        {
            stream.Position = stream.Length;
            stream.Write(data, 0, count);
        }

        public bool Read(out int value)
        {
            value = 0;
            if (ReadOffset + 4 > stream.Length)
                return false;
            value = BitConverter.ToInt32(stream.GetBuffer(), ReadOffset);
            ReadOffset += 4;
            return true;
        }

        public bool Read(out RmiID value)
        {
            int v;
            bool ok = Read(out v);
            value = (RmiID)v;
            return ok;
        }

        public bool Read(int count, out byte[] data)
        {
            data = null;
            if (count < 0 || ReadOffset + count > stream.Length)
                return false;
            data = new byte[count];
            Array.Copy(stream.GetBuffer(), ReadOffset, data, 0, count);
            ReadOffset += count;
            return true;
        }
    }

    public class Marshaler
    {
        public static void Write(Message msg, ByteArray value)
        {
            msg.Write(value.Count);
            msg.Write(value.data, value.Count);
        }

        public static bool Read(Message msg, out ByteArray value)
        {
            value = new ByteArray();
            int count;
            byte[] data;
            if (!msg.Read(out count) || !msg.Read(count, out data))
                return false;
            value = new ByteArray(data, count);
            return true;
        }
    }

    public class ReceivedMessage
    {
        public HostID RemoteHostID;
        public bool IsRelayed;
        public EncryptMode EncryptMode;
        public CompressMode CompressMode;
        public Message ReadOnlyMessage;
    }
}
