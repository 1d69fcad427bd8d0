/*
 * Creates Thrift serializers: compact protocol by default, binary for NPC town data.
 */
using Core.Utility;

public static class ProtocolSerializerFactory
{
    public static ISerializer Create()
    {

        return new ThriftSerializer(ThriftProtocols.Compact);
    }

    public static ISerializer CreateForNpcTownData()
    {
        return new ThriftSerializer(ThriftProtocols.Binary);
    }

}
