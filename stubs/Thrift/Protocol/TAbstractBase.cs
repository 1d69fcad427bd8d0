// Stands in for the Thrift runtime: what can write itself.
namespace Thrift.Protocol
{
    public interface TAbstractBase
    {
        void Write(TProtocol oprot);
    }
}
