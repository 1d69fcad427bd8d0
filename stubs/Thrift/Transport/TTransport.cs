// Stands in for the Thrift runtime: the byte channel a protocol reads and writes.
namespace Thrift.Transport
{
    public abstract class TTransport
    {
        public abstract int Read(byte[] buf, int off, int len);

        public abstract void Write(byte[] buf, int off, int len);

        public void Write(byte[] buf) { Write(buf, 0, buf.Length); }

        public int ReadAll(byte[] buf, int off, int len)
        {
            for (int got = 0; got < len; )
            {
                int n = Read(buf, off + got, len - got);
                if (n <= 0)
                    throw new TException("Cannot read, remote side has closed");
                got += n;
            }
            return len;
        }
    }
}
