/*
 * A unit of work run as an enumerator so it can span frames.
 */
using System.Collections;

public interface IJob
{
    IEnumerator Do();
}
