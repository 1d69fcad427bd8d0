/*
 * Declares UniRx's own reactive interfaces, delegates and small enums, which stand in for the
 * System observer types inside this namespace. Because names in an enclosing namespace take
 * precedence over names imported by a using directive, every IObservable<T>, IObserver<T> and
 * IProgress<T> written under UniRx binds to the declarations here, not to System's.
 * Implementations and callers must therefore use these types for their subscriptions and observers
 * to match.
 */
using System;

namespace UniRx {
    public interface IAsyncMessagePublisher {
        IObservable<Unit> PublishAsync<T>(T message);
    }

    public interface IMessagePublisher {
        void Publish<T>(T message);
    }

    public interface IAsyncMessageReceiver {
        IDisposable Subscribe<T>(Func<T, IObservable<Unit>> asyncMessageReceiver);
    }

    public interface IMessageReceiver {
        IObservable<T> Receive<T>();
    }

    /// <summary>
    /// Redeclares Value with a setter using new, hiding the read-only Value of
    /// IReadOnlyReactiveProperty&lt;T&gt;; a single public property with get and set implicitly
    /// satisfies both members.
    /// </summary>
    public interface IReactiveProperty<T> : IReadOnlyReactiveProperty<T>, IObservable<T> {
        new T Value { get; set; }
    }

    public interface IReadOnlyReactiveProperty<T>  : IObservable<T> {
        T Value { get; }
        bool HasValue { get; }
    }

    public interface IScheduler {
        DateTimeOffset Now { get; }
        IDisposable Schedule(Action action);
        IDisposable Schedule(TimeSpan dueTime, Action action);
    }

    public interface ISchedulerLongRunning {
        IDisposable ScheduleLongRunning(Action<ICancelable> action);
    }

    public interface ISchedulerPeriodic {
        IDisposable SchedulePeriodic(TimeSpan period, Action action);
    }

    public interface ISchedulerQueueing {
        void ScheduleQueueing<T>(ICancelable cancel, T state, Action<T> action);
    }

    public interface IGroupedObservable<TKey, TElement> : IObservable<TElement> {
        TKey Key { get; }
    }

    public interface IObserver<T> {
        void OnCompleted();
        void OnError(Exception error);
        void OnNext(T value);
    }
    
    public interface IProgress<T> {
        void Report(T value);
    }
    
    public interface IReactiveCommand<T> : IObservable<T> {
        IReadOnlyReactiveProperty<bool> CanExecute { get; }
        bool Execute(T parameter);
    }
    
    public interface IObservable<T> {
        IDisposable Subscribe(IObserver<T> observer);
    }
    
    public interface IOptimizedObservable<T> : IObservable<T> {
        bool IsRequiredSubscribeOnCurrentThread();
    }
    
    /// <summary>
    /// Adds IsDisposed to IDisposable, so a long-running or queued action that receives one can
    /// poll whether it has been cancelled.
    /// </summary>
    public interface ICancelable : IDisposable {
        bool IsDisposed { get; }
    }
    
    public interface IConnectableObservable<T> : IObservable<T> {
        IDisposable Connect();
    }
    
    public interface IEventPattern<TSender, TEventArgs> {
        TSender Sender { get; }
        TEventArgs EventArgs { get; }
    }
    
    public interface IAsyncReactiveCommand<T> {
        IReadOnlyReactiveProperty<bool> CanExecute { get; }
        IDisposable Execute(T parameter);
        IDisposable Subscribe(Func<T, IObservable<Unit>> asyncAction);
    }
    
    /// <summary>
    /// Shadows System.Collections.IStructuralComparable inside UniRx; the comparer parameter is
    /// written fully qualified because System.Collections isn't imported.
    /// </summary>
    public interface IStructuralComparable {
        int CompareTo(object other, System.Collections.IComparer comparer);
    }

    public enum NotificationKind {
        OnNext,
        OnError,
        OnCompleted
    }
    
    internal interface ICustomYieldInstructionErrorHandler {
        bool HasError { get; }
        Exception Error { get; }
        bool IsReThrowOnError { get; }
        void ForceDisableRethrowOnError();
        void ForceEnableRethrowOnError();
    }
    
    public enum FrameCountType {
        Update = 0,
        FixedUpdate = 1,
        EndOfFrame = 2,
    }
    public enum CountChangedStatus {
        Increment,
        Decrement,
        Empty,
        Max
    }
    
    public enum MainThreadDispatchType {
        Update,
        FixedUpdate,
        EndOfFrame,
        GameObjectUpdate,
        LateUpdate,
        /// <summary>
        /// Referencing AfterUpdate compiles with an obsolete warning, not an error, since the
        /// attribute carries no error flag.
        /// </summary>
        [Obsolete]
        AfterUpdate
    }
    
    internal interface ITuple {
        string ToString();
    }
}

namespace UniRx.Operators
{
    public delegate TR CombineLatestFunc<T1,T2,T3,TR>(T1 arg1, T2 arg2, T3 arg3);
}
