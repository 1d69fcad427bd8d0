/*
 * Declares combiner delegate shapes for four-source CombineLatest and for three- and four-source
 * Zip and ZipLatest. It also declares the internal callback contracts that operators' inner
 * observers use to report to their parent. Each callback passes the index of the source that
 * produced a value or finished, and Fail passes the error.
 */
using System;

namespace UniRx.Operators
{
    public delegate TR CombineLatestFunc<T1, T2, T3, T4, TR>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);

    public delegate TR ZipFunc<T1, T2, T3, TR>(T1 arg1, T2 arg2, T3 arg3);
    public delegate TR ZipFunc<T1, T2, T3, T4, TR>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);

    public delegate TR ZipLatestFunc<T1, T2, T3, TR>(T1 arg1, T2 arg2, T3 arg3);
    public delegate TR ZipLatestFunc<T1, T2, T3, T4, TR>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);

    internal interface ICombineLatestObservable
    {
        void Publish(int index);
        void Fail(Exception error);
        void Done(int index);
    }

    internal interface ISelect<TR>
    {
        /// <summary>
        /// Lets a projection be combined with a following filter predicate into a single
        /// observable.
        /// </summary>
        IObservable<TR> CombinePredicate(Func<TR, bool> predicate);
    }

    internal interface IZipLatestObservable
    {
        void Publish(int index);
        void Fail(Exception error);
        void Done(int index);
    }

    internal interface IZipObservable
    {
        void Dequeue(int index);
        void Fail(Exception error);
        void Done(int index);
    }
}
