// Stands in for the Thrift runtime: a transport over an input and an output stream.
using System.IO;

namespace Thrift.Transport
{
    public class TStreamTransport : TTransport
    {
        private readonly Stream input, output;

        public TStreamTransport(Stream inputStream, Stream outputStream)
        {
            input = inputStream;
            output = outputStream;
        }

        public override int Read(byte[] buf, int off, int len) { return input.Read(buf, off, len); }

        public override void Write(byte[] buf, int off, int len) { output.Write(buf, off, len); }
    }
}
