// Stands in for the Thrift runtime: the set type of Thrift.Collections, which the generated files import.
using System.Collections.Generic;

namespace Thrift.Collections
{
    public class THashSet<T> : HashSet<T> { }
}
