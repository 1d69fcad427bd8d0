/*
 * Sits on a trigger child of a character and makes an idle character step half a unit away from
 * objects that stay inside the trigger. Entering objects are stored in a fixed array of five
 * slots. A coroutine then waits half a second if the other character still has more than 0.5 to
 * go, and checks whether that object is still stored. A stored object means no exit arrived during
 * the wait, so its slot is cleared and the character is moved; an exit clears the slot first and
 * cancels the step. Collision callbacks only log.
 */
using UnityEngine;
using System.Collections;

public class CharacterAvoidance : MonoBehaviour
{
	private CharacterBase character;
	private bool inProcess = false;
	GameObject[] collisionTargets = new GameObject[5];

	private void Start()
	{
		// The parent must carry a CharacterBase; TryToAvoid reads it without a null check.
		character = transform.parent.GetComponent<CharacterBase>();
	}

	void OnEnable()
	{
		// Clearing on enable means objects stored before a disable cannot cause a step after
		// re-enabling.
		for(int i = 0; i < collisionTargets.Length; i++) {
			collisionTargets[i] = null;
		}
		inProcess = false;
	}
	
	void TryToAvoid(GameObject other)
	{
		// Only the two idle states step aside; any other state leaves the character's movement
		// alone.
		switch(character.GetCurrentCharacterState()) {
		case E_CHARACTER_STATE.IDLE:
		case E_CHARACTER_STATE.IDLE_LOOK_AT:
			break;
		default:
			return;
		}

		// Points from the other object to this character, e.g. this at (1,0,0) and other at
		// (0,0,0) gives (1,0,0) and a target of (1.5,0,0); equal positions give a zero vector, so
		// the target is the current position.
		Vector3 targetVector = (character.transform.position - other.transform.position).normalized;
		float angle = character.currentAngle;

		character.MoveTo(character.transform.position + targetVector * 0.5f, 0.0f, new CharacterStateTurn(angle));
	}

	IEnumerator ProcessCollisionTarget(GameObject other)
	{
		// With no wait the coroutine runs to the end inside the StartCoroutine call.
		if( other.transform.parent.GetComponent<CharacterBase>().DistanceToTarget > 0.5f ) {
			yield return new WaitForSeconds(0.5f);
		}

		// No match here means OnTriggerExit removed the object during the wait, so no step is
		// taken.
		for(int i = 0; i < collisionTargets.Length; i++) {
			if(collisionTargets[i] == other) {
				collisionTargets[i] = null;

				TryToAvoid(other);

				break;
			}
		}

		inProcess = false;
	}

	void OnTriggerEnter(Collider other)
	{
        Debug.Log( transform.parent.name + ":OnTriggerEnter " + other.transform.parent.name );

		// When all five slots are taken the object is not stored, and its coroutine then finds no
		// match and does nothing.
		for(int i = 0; i < collisionTargets.Length; i++) {
			if(collisionTargets[i] == null) {
				collisionTargets[i] = other.gameObject;
				break;
			}
		}
		
		if(!inProcess) {
			StartCoroutine(ProcessCollisionTarget(other.gameObject));
		}
	}
	
	void OnTriggerExit(Collider other)
	{
        Debug.Log(transform.parent.name + ":OnTriggerExit " + other.transform.parent.name);

        for (int i = 0; i < collisionTargets.Length; i++) {
			if(collisionTargets[i] == other.gameObject) {
				collisionTargets[i] = null;
				break;
			}
		}
	}

	private void OnCollisionEnter(Collision collision)
	{
		Debug.Log(transform.parent.name + ":OnCollisionEnter " + collision.gameObject.name);
	}

	private void OnCollisionExit(Collision collision)
	{
        Debug.Log(transform.parent.name + ":OnCollisionExit " + collision.gameObject.name);
    }

	private void OnCollisionStay(Collision collision)
	{
	}
}
