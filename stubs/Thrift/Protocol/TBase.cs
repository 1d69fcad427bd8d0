// Stands in for the Thrift runtime: a generated struct, which reads and writes itself.
namespace Thrift.Protocol
{
    public interface TBase : TAbstractBase
    {
        void Read(TProtocol iprot);
    }
}
