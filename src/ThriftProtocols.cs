/// <summary>
/// Protocol choices numbered in order: Compact 0, Binary 1, Json 2.
/// </summary>
public enum ThriftProtocols
{
	Compact,
	Binary,
	Json,
}
