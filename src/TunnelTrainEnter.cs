/*
 * When a train enters this trigger, turns its smoke on if the train is arriving and off if it is
 * departing.
 */
using UnityEngine;

public class TunnelTrainEnter : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
		Train train = other.GetComponentInParent<Train>();
		if(train != null)
		{
			if(train.trainState == Train.E_TRAIN_STATE.ARRIVAL)
			{
				train.EnableSmoke();
			}
			else if(train.trainState == Train.E_TRAIN_STATE.DEPARTURE)
			{
				train.DisableSmoke();
			}
		}
	}
}
