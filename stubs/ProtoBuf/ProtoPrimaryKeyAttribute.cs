// Stands in for the protobuf library's attribute that marks the key member of a table record
// (the L10N records carry it on their ID). It has no behaviour.
namespace ProtoBuf
{
    [System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field)]
    public class ProtoPrimaryKeyAttribute : System.Attribute
    {
    }
}
