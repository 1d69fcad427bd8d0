using System.Collections;

/// <summary>
/// A unit of queued work; Do is stepped one MoveNext per frame by the job manager.
/// </summary>
public interface IJob
{
    IEnumerator Do();
}
