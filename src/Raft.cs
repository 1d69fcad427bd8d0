/*
 * Moves one raft along splines according to its RaftState: Anchored parks it at the end of the
 * enter path, Arriving and Departing advance an iterator each frame, and None hides it. SetState
 * also spawns a sailor at sailorPos and starts or stops the oar animation. Only rafts with a
 * sailorPos ask the shared raft data for the next state once their path ends. Pause and Resume
 * freeze and continue movement, and every SetState resumes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using QuavaRix;
using Vector3 = UnityEngine.Vector3;

public class Raft : MonoBehaviour
{
    public UniSplineComponent enterPath;
    public BezierSplineComponent leavePath;
    public List<GameObject> fullBoxes;
    public List<GameObject> emptyBoxes;
    public Animation bodyAnim;
    public Animation oarAnim;
    public Transform sailorPos;

    /// <summary>
    /// Added to every spline position, keeping the raft 0.9 below the path.
    /// </summary>
    private const float OffsetY = -0.9f;

    private RaftState state;
    private bool paused;
    /// <summary>
    /// Set by Departing and Arriving and advanced by Update; Anchored uses its own iterator.
    /// </summary>
    private BaseSpline.SplineIterator iterator;

    public RaftState GetState()
    {
        return state;
    }

    public void Pause()
    {
        this.paused = true;
    }

    public void Resume()
    {
        this.paused = false;
    }
    
    public void SetState(RaftState state)
    {
        this.state = state;
        switch (state)
        {
            case RaftState.None:
                this.gameObject.SetActive(false);
                break;
            case RaftState.Anchored:
                BaseSpline.SplineIterator splineIterator = enterPath.Spline.GetIterator();
                // Advancing by the full length lands on the path's end.
                splineIterator.Iterate(enterPath.Spline.Length);
                transform.position = splineIterator.GetPosition() + new Vector3(0, OffsetY, 0);
                this.SetRaftActive();
                if (sailorPos != null)
                {
                    ManagerBase<NPCManager>.Instance.SpawnSailor(sailorPos, new SailorStateIdle());
                    StopOarAnimation();
                }
                break;
            case RaftState.Departing:
                this.SetRaftActive();
                this.iterator = leavePath.Spline.GetIterator();
                
                if (sailorPos != null)
                {
                    ManagerBase<NPCManager>.Instance.SpawnSailor(sailorPos, new SailorStateRowing());
                    PlayOarAnimation();
                    ManagerBase<SoundManager>.Instance.PlayGameObject(0, "3D-Ship-Depart", 0.7f, false, this.gameObject);

                }
                break;
            case RaftState.Arriving:
                this.SetRaftActive();
                this.iterator = enterPath.Spline.GetIterator();

                if (sailorPos != null)
                {
                    ManagerBase<NPCManager>.Instance.SpawnSailor(sailorPos, new SailorStateRowing());
                    PlayOarAnimation();
                }
                break;
        }

        // Any state change also clears a pause.
        this.Resume();
    }
    
    private void SetRaftActive()
    {
        this.gameObject.SetActive(true);
        // Faces -90 yaw; once moving, Update turns it to the path tangent instead.
        this.gameObject.transform.localEulerAngles = new Vector3(0, -90, 0);

        AnimationState bodyState = bodyAnim["Ani_raft"];
        // Starting the body clip at a random point up to 0.8 keeps rafts bobbing out of step.
        bodyState.normalizedTime = UnityEngine.Random.Range(0f, 0.8f);
        bodyAnim.Play("Ani_raft");
    }

    public void SetBoxState(int boxIndex, bool full)
    {
        // boxIndex addresses both lists in parallel, so each box shows exactly one of its two
        // versions.
        fullBoxes[boxIndex].SetActive(full);
        emptyBoxes[boxIndex].SetActive(!full);
    }

    public void PlayOarAnimation()
    {
        if (oarAnim != null)
            oarAnim.Play("Ani_raft_oar");
    }

    public void StopOarAnimation()
    {
        if (oarAnim != null)
            oarAnim.Stop();
    }

    void Update()
    {
        if (GameManager.CurrentScene != SceneType.Outdoor)
            return;
        
        if (GameManager.IsTownActive() == false)
            return;

		// 이동 및 위치 보정
		float speed = 1;

        // States without a case here, such as the timeout ones, leave the raft still.
        if(state == RaftState.Departing || state == RaftState.Arriving)
        {
            if (!paused)
            {
                // Moves one unit of spline length per second.
                this.iterator.Iterate(speed * Time.deltaTime);
                transform.position = this.iterator.GetPosition() + new Vector3(0, OffsetY, 0);
                // After the path end the last rotation is kept; aiming at the reversed tangent
                // turns the model's forward away from the direction of travel.
                if (!this.iterator.IsOnceOut())
                    transform.rotation = Quaternion.LookRotation(-this.iterator.GetTangent(), Vector3.up);
            }

            // Runs every frame after the path end, even while paused, until the state changes.
            if (sailorPos != null && iterator.IsOnceOut())
            {
                ManagerBase<DataManager>.Instance.GetRaft().SetNextRaftState(state);
            }
        }
	}
}
