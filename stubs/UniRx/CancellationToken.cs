// Stands in for the UniRx library: tells a coroutine of Observable.FromCoroutine that its subscription was disposed.
namespace UniRx
{
    public struct CancellationToken
    {
        private readonly ICancelable source;

        public CancellationToken(ICancelable source) { this.source = source; }

        public bool IsCancellationRequested { get { return source != null && source.IsDisposed; } }
    }
}
