/*
 * Runs the train through arrival, stop and departure, using animation clip lengths as timers, and
 * moves the character on or off. Awake registers the train on GameManager.Scene and OnDestroy
 * clears it; OnEnable begins arrival. After the arrive clip the train stops, and a character in
 * TRAIN_RUN gets off and marks it inbound. A stopped train departs on bypass or once that
 * character is IDLE. After the start clip it destroys itself, first opening the town-server
 * session when outbound with context from VisitTown. SetCharacter must be called before arrival
 * ends.
 */
using UnityEngine;
using QuavaRix;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class Train : MonoBehaviour
{
	public enum E_TRAIN_STATE
	{
		NONE,
		ARRIVAL,
		STOP,
		DEPARTURE,
	}

	public E_TRAIN_STATE	trainState;
	public GameObject		socketObject;
	public ParticleEmitter	smokeEmitter;

	AuthCtxVisitTown authCtx = null;
	Animation trainAnim;
	/// <summary>
	/// Reset by every ChangeState and compared with stateLength, which only ARRIVAL and DEPARTURE
	/// set.
	/// </summary>
	float stateTimer;
	float stateLength;
	/// <summary>
	/// Set once the character has got off here; while it is true, departure ends without opening a
	/// town-server session.
	/// </summary>
	bool inbound;
	bool bypassStation;
	CharacterBase character;

	void Awake ()
	{
		this.trainState = E_TRAIN_STATE.NONE;

		GameManager.Scene.Train = this;
	}
	
	void OnDestroy ()
	{
		GameManager.Scene.Train = null;
	}
	
	void OnEnable()
	{
		this.trainState = E_TRAIN_STATE.ARRIVAL;

		this.stateTimer = 0.0f;
		this.inbound = false;

		this.trainAnim = this.GetComponentInChildren<Animation>();

		this.ChangeState(E_TRAIN_STATE.ARRIVAL);
	}

	public void ApplyLuminance(float pointLightValue, float glowValue)
	{
		VFXLight light = this.GetComponent<VFXLight>();
		if (light != null)
		{
			light.UpdateRatio(pointLightValue);
		}

		VFXGlow glow = this.GetComponent<VFXGlow>();
		if (glow != null)
		{
			glow.UpdateRatio(glowValue);
		}
	}
	
	void Update ()
	{
		if (GameManager.IsTownScene() == false)
			return;

		if (ManagerBase<DataManager>.Instance.IsOutdoor() == false)
			return;

		this.stateTimer += Time.deltaTime;

		switch (this.trainState)
		{
		case E_TRAIN_STATE.ARRIVAL:
			{
				if (this.stateTimer >= this.stateLength)
				{
					this.ChangeState(E_TRAIN_STATE.STOP);

					// This reads character, so SetCharacter must already have been called.
					if (this.character.GetCurrentCharacterState() == E_CHARACTER_STATE.TRAIN_RUN)
					{
						this.character.ChangeState(new CharacterStateTrainGetOff(this));
						this.inbound = true;
					}
				}
			}
			break;

		case E_TRAIN_STATE.DEPARTURE:
			{
				if (this.stateTimer > this.stateLength)
				{
					if (this.inbound == false && this.authCtx != null)
					{
						ManagerBase<NetworkManager>.Instance.BeginTSAuthSession(this.authCtx.townServerIp, this.authCtx.townServerPort, this.authCtx);
						GameManager.Scene.CameraController.ReleaseLookAtTarget();
						this.character.ChangeState(new CharacterStateTrainDestroyed(), false);
					}

					GameObject.Destroy(this.gameObject);
				}
				else
				{
					// 출발 애니메이션이 끝나기 전에 화면 전환이 시작되면 열차 오브젝트를 삭제한다
					if (ManagerBase<UIManager>.Instance.GetCurrentState () == UIState.Transition)
					{
						GameObject.Destroy(this.gameObject);
					}
				}
			}
			break;

		case E_TRAIN_STATE.STOP:
			{
				// Without bypass, the train waits here until a character that got off reaches
				// IDLE; if nobody got off, it stays until VisitTown forces departure.
				if (this.bypassStation == true)
				{
					this.ChangeState(E_TRAIN_STATE.DEPARTURE);
				}
				else
				{
					if (this.inbound == true && this.character.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE)
					{
						this.ChangeState(E_TRAIN_STATE.DEPARTURE);
					}
				}
			}
			break;
		}
	}

	public void ChangeState(E_TRAIN_STATE state)
	{
		this.trainState = state;
		this.stateTimer = 0.0f;

		switch (state)
		{
		case E_TRAIN_STATE.ARRIVAL:
			{
				// Arrival keeps the smoke off but still sets the emitter velocity, and takes its
				// duration from the arrive clip.
				this.smokeEmitter.localVelocity = new Vector3(0.0f, 9.62f, 0.0f);

				this.DisableSmoke();

				this.trainAnim.Play("arrive");
				this.stateLength = this.trainAnim.GetClip("arrive").length;

				ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Train-Arrive", 0.7f, false, this.gameObject);
			}
			break;

		case E_TRAIN_STATE.STOP:
			{
				this.DisableSmoke();

				this.trainAnim.Play("idle");
			}
			break;

		case E_TRAIN_STATE.DEPARTURE:
			{
				this.smokeEmitter.localVelocity = new Vector3(0.0f, 9.62f, 0.0f);

				this.EnableSmoke();

				this.trainAnim.Play("start");
				this.stateLength = this.trainAnim.GetClip("start").length;

				ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Train-Depart", 0.8f, false, this.gameObject);
			}
			break;
		}
	}

	public void EnableSmoke()
	{
		this.smokeEmitter.emit = true;
	}

	public void DisableSmoke()
	{
		this.smokeEmitter.emit = false;
	}

	public Transform GetTrainSocket()
	{
		return this.socketObject.transform;
	}

	public Vector2 GetPassengerLogicPos()
	{
		return MathFunctions.GetLogicPosByPhysicPos(true, this.socketObject.transform.position);
	}

	public Vector3 GetPassengerPhysicPos()
	{
		return this.socketObject.transform.position;
	}

	public float GetPassengerHeight()
	{
		return MathFunctions.GetCharacterHeightByPhysicPos(true, this.socketObject.transform.position, 1.0f, LayerDef.maskForTouchMove);
	}

	public Vector2 GetBoardingLogicPos()
	{
		Vector2 ret = this.GetPassengerLogicPos();
		// The boarding spot is two logic units along y from the passenger socket, so socket (10,
		// 4) boards at (10, 6).
		return new Vector2(ret.x, ret.y + 2);
	}

	public Vector3 GetBoardingPhysicPos()
	{
		return MathFunctions.GetRayCastPhysicPosByLogicPos(true, this.GetBoardingLogicPos(), LayerDef.maskForGround);
	}

	public void VisitTown(AuthCtxVisitTown authCtx)
	{
		// The context stored here is used only when the departure timer runs out while inbound is
		// false.
		this.authCtx = authCtx;
		this.character.ChangeState(new CharacterStateTrainRun(this));
		this.ChangeState(E_TRAIN_STATE.DEPARTURE);
	}

	public void BypassStation()
	{
		this.bypassStation = true;
	}

	public void SetCharacter(CharacterBase character)
	{
		this.character = character;
	}
}
