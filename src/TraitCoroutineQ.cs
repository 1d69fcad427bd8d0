/*
 * Runs queued coroutines one after another on this component, with pause and resume. Enqueue,
 * Resume and OnEnable start a single ConsumeQueue runner only when none is active. Pausing makes
 * the runner exit while keeping the half-run routine in current, and the next runner finishes that
 * routine before dequeuing more. Disabling stops the runner but keeps the queue, so re-enabling
 * continues where it left off.
 */
using System.Collections.Generic ;
using System.Collections ;
using UnityEngine ;


public class TraitCoroutineQ: PoolableComponent {
	bool active = false ;
	bool paused = false ;

	Queue<IEnumerator> routines = new Queue<IEnumerator>() ;
	IEnumerator current ;

	public bool HasRoutines(){
		return current != null || routines.Count > 0 ;
	}

	public void Pause(){
		paused = true ;
	}

	public void Resume(){
		paused = false ;
		TryToStartConsume() ;
	}

	protected override void OnEnable(){
		base.OnEnable() ;
		TryToStartConsume() ;
	}

	void OnDisable(){ // 꺼질때 멈출 수 있도록 StopAllCoroutine 을 호출한다.
		StopAllCoroutines() ;
		active = false ;
	}

	void TryToStartConsume(){
		if( paused == false && active == false && ((current != null) || routines.Count > 0)){
			// Unity cannot start a coroutine on an inactive object, so pending work waits for
			// OnEnable.
			if( gameObject.activeInHierarchy)
				StartCoroutine(ConsumeQueue()) ;
		}
	}

	public void Enqueue(IEnumerator routine){
		routines.Enqueue(routine) ;
		TryToStartConsume() ;
	}

	/// <summary>
	/// The action runs when its turn comes, and the queue moves on to the next routine in the same
	/// frame.
	/// </summary>
	public void Enqueue(Core.Action routine){
		Enqueue(CallAction(routine)) ;
	}

	IEnumerator CallAction(Core.Action action){
		action.Invoke() ;
		yield break ;
	}

	IEnumerator ConsumeQueue(){
		active = true ;

		if( paused){
			active = false ;
			yield break ;
		}

		// 이전에 남겨진 것 일단 다 proceed
		if( current != null){
			// Re-yields the step that was pending when the runner stopped, so its wait is not
			// skipped.
			if( current.Current != null)
				yield return current.Current ;

			if( paused){
				active = false ;
				yield break ;
			}

			// Proceed Remainder
			while(current.MoveNext()){
				yield return current.Current ;

				if( paused){
					active = false ;
					yield break ;
				}
			}

			if( paused){
				active = false ;
				yield break ;
			}
		}



		while(routines.Count > 0 ){
			current = routines.Dequeue() ;
			while(current != null) {
				if( current.MoveNext()) // 다음을 진행한다. FALSE 가 나오면 끝난 것
				{
					yield return current.Current ;

					if( paused){
						active = false ;
						yield break ;
					}
				}else
					break ;
			}
		}
	
		current = null ;
		active = false ;
	}

	public void StopAll(){
		StopAllCoroutines() ;

		current = null ;
		routines.Clear() ;
		active = false ;
		paused = false ;
	}

	protected override void OnFreePool() {
		StopAll() ;
	}

	/// <summary>
	/// Queues a wait of the given number of frames; zero or a negative count adds no wait.
	/// </summary>
	public void EnqueueFrameDelay(int frames) {
		this.Enqueue(DelayFrames(frames)) ;
	}
	
	IEnumerator DelayFrames(int frames) {
		for(int i = 0; i < frames; i++)
			yield return null ;
	}
}
