/*
 * A timer with an ID and an end time; Run takes an ITimer argument.
 */
using System;

public interface ITimer
{
	int ID { get; }
	DateTime EndTime { get; }

	void Run(ITimer timer);
}
