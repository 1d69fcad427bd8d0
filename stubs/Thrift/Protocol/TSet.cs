// Stands in for the Thrift runtime: a set header (sets are skipped when a reader meets one).
namespace Thrift.Protocol
{
    public struct TSet
    {
        public TSet(TType elementType, int count) { ElementType = elementType; Count = count; }

        public TType ElementType { get; set; }
        public int Count { get; set; }
    }
}
