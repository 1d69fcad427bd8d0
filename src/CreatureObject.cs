using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A small animated creature on the field (construction lemurs, birds, the dragon's rider). It
/// walks or runs to a point, idles between its idle clips, plays one-shot clips, holds tools in
/// its bones, and runs one state (usually a routine) at a time.
/// </summary>
public class CreatureObject : FieldObject
{
    private class CreatureStateManager : StateManager
    {
        private CreatureObject creature;

        public CreatureStateManager(CreatureObject creature)
        {
            this.creature = creature;
        }

        protected override void OnSetupState(StateBase state, bool reset)
        {
            (state as CreatureState).Setup(creature);
        }
    }

    private CreatureStateManager states;
    private Animation anim;

    private string idleClip = string.Empty;
    private bool autoIdle;
    private List<string> extraIdleClips = new List<string>();
    private int idleIndex;
    private float nextExtraIdleAt;

    private string walkClip = string.Empty;
    private float walkSpeed = 2f;
    private string runClip = string.Empty;
    private float runSpeed;
    private float runThreshold;
    private float walkThreshold;
    private bool running;

    private float oneShotEndAt;
    private Core.Action stopHandler;
    private List<GameObject> socketItems = new List<GameObject>();

    /// <summary>
    /// 0 while the main idle clip plays, n while extra idle n plays, -1 while not idling.
    /// </summary>
    public int IdleIndex
    {
        get { return idleIndex; }
    }

    /// <summary>
    /// Made on first use, so a creature can be given a state before its first frame.
    /// </summary>
    private CreatureStateManager StateMachine
    {
        get
        {
            if (states == null)
            {
                states = new CreatureStateManager(this);
            }
            return states;
        }
    }

    /// <summary>
    /// Takes the clips of the anim set "AnimSet_{animSetName}" (of the character animation
    /// bundle) into the creature's animation.
    /// </summary>
    public void InitAnimation(int bundleNumber, string animSetName)
    {
        anim = GetComponentInChildren<Animation>();
        if (anim == null)
        {
            anim = gameObject.AddComponent<Animation>();
        }
        string setName = animSetName.StartsWith("AnimSet_") ? animSetName : "AnimSet_" + animSetName;
        GameObject animSet = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterAnimation, bundleNumber, setName);
        Animation source = animSet != null ? animSet.GetComponent<Animation>() : null;
        if (source != null)
        {
            foreach (AnimationState state in source)
            {
                anim.AddClip(state.clip, state.name);
            }
        }
    }

    /// <summary>
    /// Sets the main idle clip; with autoIdle the creature goes back to its idle clips after each
    /// one-shot clip and after each move. An empty clip stops idling.
    /// </summary>
    public void SetAnimIdle(string clipName, bool autoIdle)
    {
        this.idleClip = clipName;
        this.autoIdle = autoIdle;
        if (string.IsNullOrEmpty(clipName))
        {
            idleIndex = -1;
        }
    }

    public void SetAnimExtraIdle(string clipName)
    {
        extraIdleClips.Add(clipName);
    }

    public void SetAnimWalk(string clipName, float walkSpeed)
    {
        this.walkClip = clipName;
        this.walkSpeed = walkSpeed;
    }

    /// <summary>
    /// Moves farther than runThreshold are run; a run slows to a walk once less than
    /// walkThreshold is left.
    /// </summary>
    public void SetAnimRun(string clipName, float runSpeed, float runThreshold, float walkThreshold)
    {
        this.runClip = clipName;
        this.runSpeed = runSpeed;
        this.runThreshold = runThreshold;
        this.walkThreshold = walkThreshold;
    }

    /// <summary>
    /// Plays a clip once and returns its length (0 when the clip is missing).
    /// </summary>
    public float PlayAnimation(string clipName)
    {
        float length = Play(clipName);
        idleIndex = -1;
        oneShotEndAt = Time.time + length;
        return length;
    }

    public void MoveTo(Vector2 pos, Core.Action stopHandler)
    {
        this.stopHandler = stopHandler;
        UpdateTargetPosition(pos);
        running = !string.IsNullOrEmpty(runClip) && DistanceToStop > runThreshold;
        Play(running ? runClip : walkClip);
        idleIndex = -1;
    }

    public void ChangeState(CreatureState state)
    {
        StateMachine.ChangeState(state, true);
    }

    public void ChangeState(IEnumerator routine, int tag)
    {
        ChangeState(new CreatureState(routine, tag));
    }

    public int GetCurrentStateTag()
    {
        return StateMachine.GetCurrentStateTag();
    }

    /// <summary>
    /// Puts the prefab itemName (of the given bundle type, Prop when negative) into the bone
    /// named socketName. An empty socket or item name equips nothing.
    /// </summary>
    public void EquipSocketItem(string socketName, long bundleType, string itemName)
    {
        if (string.IsNullOrEmpty(socketName) || string.IsNullOrEmpty(itemName))
        {
            return;
        }
        Transform bone = FindBone(transform, socketName);
        if (bone == null)
        {
            return;
        }
        E_BUNDLE_TYPE type = bundleType < 0 ? E_BUNDLE_TYPE.Prop : (E_BUNDLE_TYPE)bundleType;
        GameObject item = ResourceHelper.SpawnPrefab(type, itemName, bone);
        if (item != null)
        {
            item.transform.localPosition = Vector3.zero;
            item.transform.localRotation = Quaternion.identity;
            socketItems.Add(item);
        }
    }

    public void UnequipSocketItem()
    {
        for (int i = 0; i < socketItems.Count; i++)
        {
            if (socketItems[i] != null)
            {
                Destroy(socketItems[i]);
            }
        }
        socketItems.Clear();
    }

    private void Update()
    {
        StateMachine.Update();

        if (DistanceToStop > 0.0001f)
        {
            if (running && DistanceToStop < walkThreshold)
            {
                running = false;
                Play(walkClip);
            }
            Move(running ? runSpeed : walkSpeed);
            UpdatePhysics(true);
            if (DistanceToStop <= 0.0001f)
            {
                Arrive();
            }
        }
        else if (transformChanged || heightChanged || currentAngle != targetAngle)
        {
            UpdatePhysics(true);
        }

        UpdateIdle();
    }

    private void Arrive()
    {
        running = false;
        if (autoIdle)
        {
            PlayIdle(0);
        }
        Core.Action handler = stopHandler;
        stopHandler = null;
        if (handler != null)
        {
            handler();
        }
    }

    /// <summary>
    /// Back to the main idle once a one-shot clip is over; while idling, an extra idle now and
    /// then (every 5 to 10 seconds), then the main idle again.
    /// </summary>
    private void UpdateIdle()
    {
        if (!autoIdle || string.IsNullOrEmpty(idleClip) || DistanceToStop > 0.0001f || Time.time < oneShotEndAt)
        {
            return;
        }
        if (idleIndex != 0)
        {
            PlayIdle(0);
        }
        else if (extraIdleClips.Count > 0 && Time.time >= nextExtraIdleAt)
        {
            int extra = Random.Range(0, extraIdleClips.Count);
            oneShotEndAt = Time.time + Play(extraIdleClips[extra]);
            idleIndex = extra + 1;
        }
    }

    private void PlayIdle(int index)
    {
        Play(idleClip);
        idleIndex = index;
        nextExtraIdleAt = Time.time + Random.Range(5f, 10f);
    }

    private float Play(string clipName)
    {
        if (anim == null || string.IsNullOrEmpty(clipName))
        {
            return 0f;
        }
        AnimationState state = anim[clipName];
        if (state == null)
        {
            return 0f;
        }
        anim.CrossFade(clipName, 0.2f);
        return state.length;
    }

    private static Transform FindBone(Transform parent, string boneName)
    {
        if (parent.name == boneName)
        {
            return parent;
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform found = FindBone(parent.GetChild(i), boneName);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
