// Stands in for the xxHashSharp library: the 32-bit xxHash (seed 0), computed by System.IO.Hashing.
using System.IO.Hashing;

namespace xxHashSharp
{
    public class xxHash
    {
        public static uint CalculateHash(byte[] buf)
        {
            return XxHash32.HashToUInt32(buf);
        }
    }
}
