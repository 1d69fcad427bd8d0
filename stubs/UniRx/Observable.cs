// Stands in for the UniRx library: the observables the game builds (Create, Empty, Defer, Concat, FromCoroutine).
using System;
using System.Collections;

namespace UniRx
{
    public static class Observable
    {
        // Nothing reaches the observer after OnError or OnCompleted.
        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe)
        {
            return new CreateObservable<T>(subscribe);
        }

        public static IObservable<T> Empty<T>()
        {
            return Create<T>(observer =>
            {
                observer.OnCompleted();
                return Disposable.Empty;
            });
        }

        // Makes the observable only when it is subscribed to.
        public static IObservable<T> Defer<T>(Func<IObservable<T>> observableFactory)
        {
            // Here an exception thrown by the factory escapes from Subscribe. UniRx, like Rx,
            // catches it and delivers it to the observer's OnError.
            return Create<T>(observer => observableFactory().Subscribe(observer));
        }

        // Subscribes to each source once the one before it has completed; an error ends the whole.
        public static IObservable<T> Concat<T>(params IObservable<T>[] sources)
        {
            return Create<T>(observer =>
            {
                Cancel subscription = new Cancel();
                int index = 0;
                Action next = null;
                next = () =>
                {
                    if (subscription.IsDisposed)
                        return;
                    if (index == sources.Length)
                    {
                        observer.OnCompleted();
                        return;
                    }
                    int at = ++index;
                    IDisposable inner = sources[at - 1].Subscribe(new Relay<T>(observer.OnNext, observer.OnError, () => next()));
                    if (index == at)
                        subscription.Inner = inner;
                };
                next();
                return subscription;
            });
        }

        // Runs the coroutine on the engine's frames; disposing the subscription raises the token.
        public static IObservable<T> FromCoroutine<T>(Func<IObserver<T>, CancellationToken, IEnumerator> coroutine)
        {
            return Create<T>(observer =>
            {
                Cancel cancel = new Cancel();
                MainThreadDispatcher.SendStartCoroutine(coroutine(observer, new CancellationToken(cancel)));
                return cancel;
            });
        }

        private sealed class CreateObservable<T> : IObservable<T>
        {
            private readonly Func<IObserver<T>, IDisposable> subscribe;

            public CreateObservable(Func<IObserver<T>, IDisposable> subscribe) { this.subscribe = subscribe; }

            public IDisposable Subscribe(IObserver<T> observer)
            {
                return subscribe(new Relay<T>(observer.OnNext, observer.OnError, observer.OnCompleted)) ?? Disposable.Empty;
            }
        }

        private sealed class Relay<T> : IObserver<T>
        {
            private readonly Action<T> onNext;
            private readonly Action<Exception> onError;
            private readonly Action onCompleted;
            private bool done;

            public Relay(Action<T> onNext, Action<Exception> onError, Action onCompleted)
            {
                this.onNext = onNext;
                this.onError = onError;
                this.onCompleted = onCompleted;
            }

            public void OnNext(T value)
            {
                if (!done)
                    onNext(value);
            }

            public void OnError(Exception error)
            {
                if (done)
                    return;
                done = true;
                onError(error);
            }

            public void OnCompleted()
            {
                if (done)
                    return;
                done = true;
                onCompleted();
            }
        }

        private sealed class Cancel : ICancelable
        {
            public IDisposable Inner;

            public bool IsDisposed { get; private set; }

            public void Dispose()
            {
                if (IsDisposed)
                    return;
                IsDisposed = true;
                if (Inner != null)
                    Inner.Dispose();
            }
        }
    }
}
