// Stands in for the UniRx library: the value of an observable that carries no data.
namespace UniRx
{
    public struct Unit
    {
    }
}
