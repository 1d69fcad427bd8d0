/*
 * Schedules callbacks for a given time on the network manager's clock, and holds them in a
 * priority queue ordered by end time. RunAfter and RunAt wrap a callback in a timer with an
 * increasing ID, and Update runs every timer that is due, in order of end time. A conditional
 * timer that is due but whose condition fails moves its end time later and queues itself again. No
 * timer is accepted unless GameManager reports that town jobs are ready.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DelayedJobTimer : ITimer {
	protected Core.Action<ITimer> handler;

	// Timer interface
	public int ID { get; private set; }
	public DateTime EndTime { get; protected set; }
	/// <summary>
	/// The argument is ignored, and the handler always receives this timer.
	/// </summary>
	public virtual void Run(ITimer timerID) {
		this.handler(this);
	}

	public DelayedJobTimer(int timerID, DateTime endServerTime, Core.Action<ITimer> handler) {
		ID = timerID;
		EndTime = endServerTime;
		this.handler = handler;
	}
}

public class ConditionalDelayedJobTimer : DelayedJobTimer {
	private float nextInterval;
	private Core.Func<bool> condition;

	public ConditionalDelayedJobTimer(int timerID, DateTime endTime, float nextInterval, Core.Func<bool> condition, Core.Action<ITimer> handler) : base(timerID, endTime, handler) {
		this.nextInterval = nextInterval;
		this.condition = condition;
	}

	public override void Run(ITimer timer) {
		if (condition()) {
			handler(timer);
		} else {
			// For example, with nextInterval 2 an end time of 10:00:00 becomes 10:00:02. Update
			// has already dequeued this timer, so queueing it again does not create a duplicate
			// entry.
			EndTime += TimeSpan.FromSeconds(nextInterval);
			ManagerBase<TimerManager>.Instance.Add(this);
		}
	}
}

public class TimerManager : ManagerBase<TimerManager>, IUpdatable {
	private int timerID = 0;
	private PriorityQueue<DateTime, ITimer> timerQueue = new PriorityQueue<DateTime, ITimer>();

	///
	/// @Mark Initialize
	///
	
	public TimerManager() : base() {
	}

	// タウンシーンから離れた時
	public override void UnloadTown() {
		// Pending timers are discarded without running.
		this.timerQueue.Clear();
	}

	public void Add(ITimer timer) {
		if (!GameManager.IsTownJobReady()) { return; }

		this.timerQueue.Enqueue(timer.EndTime, timer);
	}

	/// <summary>
	/// IDs start at 1, so a return value of 0 means the timer was rejected.
	/// </summary>
	public int RunAfter(float sec, Core.Action<ITimer> action) {
		if (!GameManager.IsTownJobReady()) { return 0; }

		this.timerID ++;
		this.Add(new DelayedJobTimer(this.timerID, ManagerBase<NetworkManager>.Instance.Now + TimeSpan.FromSeconds(sec), action));
		return this.timerID;
	}

	public int RunAfter(float sec, GOAction<ITimer> action) {
		return this.RunAfter(sec, (ITimer a) => {
			action.Do(a);
		});
	}

	public int RunAt(DateTime time, Core.Action<ITimer> action) {
		if (!GameManager.IsTownJobReady()) { return 0; }

		this.timerID ++;
		this.Add(new DelayedJobTimer(this.timerID, time, action));
		return this.timerID;
	}

	public int RunAt(DateTime time, GOAction<ITimer> action) {
		return this.RunAt(time, (ITimer a) => {
			action.Do(a);
		});
	}

	///
	/// @Mark Updates
	///

	public void Update() {
		// No timers run during the first second after the application regains focus.
		if((DateTime.Now-GameManager.applicationFocusedAt).TotalSeconds < 1) {
			return;
		}
		if (!this.timerQueue.IsEmpty()) {
			ITimer timer = this.timerQueue.Peek();
			// Every timer that is already due runs in this pass, including one that a handler has
			// just added.
			while (timer.EndTime <= ManagerBase<NetworkManager>.Instance.Now) {
				// The timer is dequeued before it runs, so a timer its handler adds, even an
				// earlier one, stays queued.
				this.timerQueue.Dequeue();
				timer.Run(timer);

				if (this.timerQueue.IsEmpty()) {
					break;
				} else {
					timer = this.timerQueue.Peek();
				}
			}
		}
	}
}
