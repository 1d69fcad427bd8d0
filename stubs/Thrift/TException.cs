// Stands in for the Thrift runtime: the error a protocol raises on bad data.
using System;

namespace Thrift
{
    public class TException : Exception
    {
        public TException(string message) : base(message) { }
    }
}
