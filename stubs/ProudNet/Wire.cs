// Stand-in for the Nettention.Proud library: the frames that the client and server stand-ins exchange over TCP.
// A frame is an int32 length, a kind byte, then the body.
using System;
using System.IO;
using System.Net.Sockets;

namespace Nettention.Proud
{
    public enum FrameKind : byte { Hello = 1, JoinReply = 2, UserMessage = 3, Rmi = 4, MemberJoin = 5, MemberLeave = 6 }

    public static class Wire
    {
        public const int MaxFrame = 16 * 1024 * 1024;

        public static void Send(NetworkStream stream, FrameKind kind, byte[] body)
        {
            var frame = new byte[5 + body.Length];
            BitConverter.GetBytes(body.Length + 1).CopyTo(frame, 0);
            frame[4] = (byte)kind;
            body.CopyTo(frame, 5);
            lock (stream)
                stream.Write(frame, 0, frame.Length);
        }

        /// <summary>Reads one frame; null at the end of the stream.</summary>
        public static byte[] Receive(NetworkStream stream, out FrameKind kind)
        {
            kind = 0;
            var head = ReadExactly(stream, 4);
            if (head == null)
                return null;
            int length = BitConverter.ToInt32(head, 0);
            if (length < 1 || length > MaxFrame)
                throw new IOException("bad frame length " + length);
            var rest = ReadExactly(stream, length);
            if (rest == null)
                return null;
            kind = (FrameKind)rest[0];
            var body = new byte[length - 1];
            Array.Copy(rest, 1, body, 0, body.Length);
            return body;
        }

        static byte[] ReadExactly(NetworkStream stream, int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return buffer;
        }

        public static byte[] Body(Action<BinaryWriter> write)
        {
            var ms = new MemoryStream();
            using (var w = new BinaryWriter(ms))
                write(w);
            return ms.ToArray();
        }
    }
}
