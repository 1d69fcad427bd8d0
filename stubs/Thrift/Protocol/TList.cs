// Stands in for the Thrift runtime: a list header.
namespace Thrift.Protocol
{
    public struct TList
    {
        public TList(TType elementType, int count) { ElementType = elementType; Count = count; }

        public TType ElementType { get; set; }
        public int Count { get; set; }
    }
}
