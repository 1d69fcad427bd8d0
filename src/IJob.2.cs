using System.Collections;

public interface IJob
{
	/// <summary>
	/// Do is an iterator, so the job only advances as it is stepped.
	/// </summary>
	IEnumerator Do();
}
