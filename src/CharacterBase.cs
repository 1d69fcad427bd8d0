/*
 * Drives a character's body: one shared Animation component fed from anim-set prefabs, logic-space
 * movement with collision, gravity and Seeker path following, prop occupancy, and equipment parts
 * hung on bone sockets. Update runs each frame in a fixed order: a one-time spawn step, cleanup of
 * parked clips, the emotion and then the character state machine, speed damping, physics, and a
 * distance refresh. A part or socket item requested before its socket is loaded is stored in
 * delayedResources and registered with ResourceManager's scheduler. OnLoadScheduledResource later
 * replays it, and OnSetupPartResource finishes the loaded model. InitBones must run before
 * InitAnimation, because it rebuilds the root bone and clears humanAnim. MoveTo releases any
 * occupied prop first, then requests a path whose callback fills path for FollowPath to consume.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;
using Pathfinding;
using Core;

public abstract partial class CharacterBase : PhysicalObject, EventListener, IResourceLoadable
{
	#region override
	public NetMode NetMode { get; set; }
	public float MoveSpeed
	{
		get { return moveSpeed; }
		set { moveSpeed = value; }
	}
	public float WalkSpeed
	{
		get { return walkSpeed; }
		set { walkSpeed = value; }
	}
	public float RunSpeed
	{
		get { return runSpeed; }
		set { runSpeed = value; }
	}
	public DateTime StartSpeedTime
	{
		get { return startSpeedTime; }
		set { startSpeedTime = value; }
	}
	public int ApplyMoveSpeedMinute
	{
		get { return applyMoveSpeedMinute; }
		set { applyMoveSpeedMinute = value; }
	}
	public PhysicalObject FollowTarget
	{
		get { return followTarget; }
	}
	#endregion
	
	#region field
	/// <summary>
	/// How a waypoint list is replayed; only Loop is passed on to CalculateSimpleWaypoint as a
	/// flag, and Once also makes IsArrived wait until waypointTimer reaches the last index.
	/// </summary>
	public enum WaypointPlayMode
	{
		Loop,
		PingPong,
		Once
	}

	/// <summary>
	/// Current movement mode; Path is set by OnPathComplete and switches Move and CheckCollision to
	/// the path collision masks, while OnStopPathMove returns it to Fixed.
	/// </summary>
	public enum MoveType
	{
		Undefined,
		UserControlled,
		Fixed,
		Waypoint,
		Follow,
		Path,
		UI
	}
	
	/// <summary>
	/// Live record of what occupies one socket: the proxy GameObject, the colors used to build it,
	/// and the anim-set clips it added to humanAnim.
	/// </summary>
	public class EquipmentResource
	{
		public string name;
		public Equipment equipmentRef;
		public GameObject gameObject;
		public string animSet;
		public Color color1,color2,color3;
		public Color rimColor;
		public float rimPower;
		/// <summary>
		/// Map from full animation name to the actual clip name added to humanAnim, as returned by
		/// AddAnimSet; ChangeEquipmentAnimSet uses it to remove exactly these clips when the item
		/// goes away.
		/// </summary>
		public Dictionary<string,string> animClipNames;
		/// <summary>
		/// Count of repeated equips of the same item on a socket; ChangeSocketItem increments it
		/// and, for hand sockets, decrements it instead of unequipping while it is above 1.
		/// </summary>
		public int equipCount = 0;
		public EquipmentResource(Equipment equipmentRef)
		{
			this.name = equipmentRef.Name;
			this.equipmentRef = equipmentRef;
			this.animSet = equipmentRef.AnimSet;
		}
		public EquipmentResource(string name)
		{
			this.name = name;
		}
	}

    /// <summary>
    /// Pending request for a socket that is not loaded yet; ChangeParts and ChangeSocketItem
    /// overwrite its fields until OnLoadScheduledResource replays it.
    /// </summary>
    public class DelayedEquipment
    {
        public string name;
        public Equipment equipmentRef;
        public string animSet;
        public Color color1, color2, color3;
        public Color rimColor;
        public float rimPower;
    }

	protected float moveSpeed = 1.0f;
	/// <summary>
	/// Multiplier on movement in Move, kept between 0.5 and 1.0 by UpdateSpeedControl; climbing
	/// lowers it and it recovers by deltaTime each frame.
	/// </summary>
	private float speedControl = 1.0f;
	
	protected float followRange = 10.0f;
    /// <summary>
    /// When false, FollowPath never jumps an off-screen character forward along its path.
    /// </summary>
    private bool canWarpAlongPath = true;
	/// <summary>
	/// Maximum look-ahead along the current path segment, shrunk by the character's sideways
	/// distance from that segment in CalculateNextPathTargetPoint.
	/// </summary>
	protected float forwardLook = 1.0f;
	/// <summary>
	/// A path waypoint counts as passed once the character is closer than this to it, and
	/// StepForwardTargetAlongPath moves on to the next one.
	/// </summary>
	protected float pickNextWaypointDist = 1.0f;
	/// <summary>
	/// Remaining distance at or below which StepForwardTargetAlongPath declares the path end
	/// reached and calls OnTargetReached.
	/// </summary>
	protected float endReachedDistance = 0.005f;
	protected float minMoveScale = 0.05f;
	protected float slowdownDistance = 0.5f;
	
	public PhysicalObject followTarget;
	protected bool ignoreFollowRange;	// 캐릭터가 사거리를 벗어나는것을 무시하고 쫓아가도록.
	
	[HideInInspector]
	public bool onRiding = false;		// 누구는 승차 누구는 미승차인 경우가득(예:승마)
	
	[HideInInspector]
	public bool fixedPosition = false;	// 물리처리가 끝난 캐릭터 좌표를 조정할 수 없는 경우 true.

	/// <summary>
	/// Set to infinity in Start; nothing in this class updates it afterwards.
	/// </summary>
	[HideInInspector]
	public float DistanceToPlayer;

    private CharacterFootDust footDust;
	#endregion
	
	#region animation

	public const float CrossFadeTime = 0.3f;
    private CharacterAnimState currentAnimState;
    private const string AnimSetSuffix = "@";

	[HideInInspector]
	public string BoneName;							// Bone model

	[HideInInspector]
	public Transform RootBone;

	[HideInInspector]			
	public string currentAnimName;					// Current Animation
	
	[HideInInspector]
	public Animation humanAnim;						// Animation of Human
	
	[HideInInspector]
	public Gender Gender;							// Character Gender
	
	/// <summary>
	/// Lookup from a short or full animation name to the clip name actually registered in
	/// humanAnim; CopyAnims keys it by short name, OverwriteAnimClip by full name.
	/// </summary>
	private Dictionary<string,string> humanAnimClipNames = new Dictionary<string,string>();

    // Animations that will be stopped soon.
    private Dictionary<string, AnimationClip> busyAnimClips = new Dictionary<string, AnimationClip>();
	#endregion
	
	#region state
	/// <summary>
	/// Length of the downward ground probe in CheckCollision; because the ray starts 1 unit above
	/// the next point, ground more than 4 units below the current height is not found.
	/// </summary>
	private const float FallingHeight = 5.0f;
	protected CharacterStateManager stateManager;
	protected EmotionStateManager emotionManager;
	
	public bool debugCharacterState;
	#endregion
	
	#region moves
	public Grid currentGrid;
	
	/// <summary>
	/// Total distance moved, summed from every positive movement step in Move.
	/// </summary>
	[HideInInspector]
	public float mileage = 0.0f;

    protected float walkSpeed;
    protected float runSpeed;

	/// <summary>
	/// Start of a timed move-speed change; Update resets moveSpeed to 1.0 once applyMoveSpeedMinute
	/// whole minutes of NetworkManager time have passed since then.
	/// </summary>
	protected DateTime startSpeedTime = new DateTime();
	/// <summary>
	/// Zero means no timed speed change is active; Update clears it back to zero when the time runs
	/// out.
	/// </summary>
	protected int applyMoveSpeedMinute = 0;
	
	// Move
	public MoveType moveType;
	
	// Stand
	public Vector2 standPos;
	protected float standRange = 0.0f;
	
	// Waypoint
	[HideInInspector]
	public WaypointPlayMode waypointPlayMode;
	/// <summary>
	/// Waypoint playback position, advanced in UpdateWaypoint by deltaTime times waypointSpeed;
	/// IsArrived compares it against waypoints.Count - 1 for Once mode.
	/// </summary>
	[HideInInspector]
	public float waypointTimer;
	/// <summary>
	/// Waypoints store logic x and y with height in z, as SetFixedMoveType and UpdateWaypoint use
	/// them.
	/// </summary>
	[HideInInspector]
	public List<Vector3> waypoints;
	[HideInInspector]
	public float waypointSpeed = 1.0f;
	#endregion

    public bool ImmediatePartsLoading = false;

    /// <summary>
    /// Set by ChangeParts, even when the part is only queued; Update then runs its one-time spawn
    /// step on the next frame.
    /// </summary>
    private bool Spawned = false;
	/// <summary>
	/// True after Update has run ResetPosition and OnSpawned once; IsLoaded reports it.
	/// </summary>
	private bool Loaded = false;
    /// <summary>
    /// Bit mask of sockets whose scheduled load has come back; until a socket's bit is set, part
    /// and item changes for it are queued instead of applied.
    /// </summary>
    private Socket LoadedSockets = Socket.Undefined;
    /// <summary>
    /// Bit mask of sockets with a pending entry in delayedResources; IsPartLoadingScheduled tests
    /// it, and OnLoadScheduledResource clears a bit after replaying its entry.
    /// </summary>
    private Socket DelayedSockets = Socket.Undefined;
    private Dictionary<Socket, DelayedEquipment> delayedResources = new Dictionary<Socket, DelayedEquipment>();
	
	#region character parts
	private GameObject partsDefault = null;
    /// <summary>
    /// Every socket key is seeded with null by InitSockets, so indexer lookups here return null for
    /// an empty socket instead of throwing.
    /// </summary>
    private Dictionary<Socket, EquipmentResource> equippedResources = new Dictionary<Socket, EquipmentResource>();
    /// <summary>
    /// Bone transforms by socket, filled by InitSockets from the Bip001 hierarchy; GetSocket and
    /// part parenting read it.
    /// </summary>
    private Dictionary<Socket, Transform> sockets = new Dictionary<Socket, Transform>();
	private GameObject cachedBip = null;
	private GameObject cachedNeck = null;
	private GameObject boostFX = null;
	private TraitVisibility traitVisible;
	#endregion

	public Fishingrod fishingrod;
	public PondFishingrod pondFishingrod;

	#region animation

	// Initialize
	
	public void InitAnimation(params string[] animSets)
	{
		// Adds every gender-valid clip of each named anim-set prefab to the root bone's Animation
		// and records short names in humanAnimClipNames; RootBone must already exist, so InitBones
		// comes first. For example, animSets "base" loads the bundle entry "AnimSet_base".
		if (humanAnim == null)
		{
			humanAnim = GOHelper.GetComponent<Animation>(RootBone.gameObject);
		}
		for (int i = 0; i < animSets.Length; i++)
		{
			string bundleName = "AnimSet_" + animSets[i];
			int bundleNumber = ResourceHelper.GetBundleNumber(E_BUNDLE_TYPE.CharacterAnimation,bundleName);
            var animSet = ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterAnimation, bundleNumber, bundleName);
			CopyAnims(humanAnim, animSet.GetComponent<Animation>(), Gender, humanAnimClipNames);
		}
		// Nothing is classified yet, so GetAnimState reports None until ChangeCharacterAnimation
		// sets a state.
		currentAnimState = CharacterAnimState.None;
	}

    public CharacterAnimState GetAnimState()
    {
        return this.currentAnimState;
    }
	
	/// <summary>
	/// Registers each valid clip of srcAnim on destAnim under its own name; when clipNames is given
	/// it also maps the short name to that name, so "run" on a male character becomes key "m_run"
	/// with value "run".
	/// </summary>
	public static void CopyAnims(Animation destAnim, Animation srcAnim, Gender gender, Dictionary<string,string> clipNames = null)
	{
		if (destAnim == null) { return; }
		foreach (AnimationState a in srcAnim)
		{
			if (a != null && a.clip != null && IsValidAnimName(gender, a.name))
			{
				destAnim.AddClip(a.clip, a.name);
				if (clipNames != null)
				{
					clipNames[GetShortAnimName(gender, a.name)] = a.name;
				}
			}
		}
	}
	
	// Animation Interface
	
	private KeyValuePair<string,string> OverwriteAnimClip(AnimationClip clip, Gender gender, string animSet)
	{
		// Check for existing clips
		string id = GetFullAnimName(gender, animSet, clip.name);
		// Dropping any parked entry for the id and the new name keeps CleanUpStoppedBusyAnimClips
		// from later removing the clip about to be added under that name.
		busyAnimClips.Remove(id);
		string actualClipName;
		if (humanAnimClipNames.TryGetValue(id, out actualClipName))
		{
			AnimationState existingClip = humanAnim[actualClipName];
			if (existingClip != null)
			{
				humanAnim.RemoveClip(existingClip.clip);
			}				
		}
		
		// Add the new clip
		string addedClipName = GetActualAnimName(animSet, clip.name);
		busyAnimClips.Remove(addedClipName);
		humanAnim.AddClip(clip, addedClipName);
		humanAnimClipNames[id] = addedClipName;
		return new KeyValuePair<string,string>(id, addedClipName);
	}
	
	/// <summary>
	/// Loads an anim set prefab and overwrites matching clips on humanAnim, returning the full-name
	/// to actual-name map that ChangeEquipmentAnimSet stores on the equipment. Character-animation
	/// bundles hold the prefab as "AnimSet_human_" plus the set; other bundles keep it under
	/// "Animations/". It returns null when the prefab or its Animation is missing or has no clips.
	/// </summary>
	public Dictionary<string,string> AddAnimSet(E_BUNDLE_TYPE bundleType, int bundleNumber, string animSet)
	{
		GameObject go = null;
		if (bundleType == E_BUNDLE_TYPE.CharacterAnimation)
		{
			go = ResourceHelper.LoadPrefab(bundleType,bundleNumber,"AnimSet_human_" + animSet);
		}
		else
		{
			go = ResourceHelper.LoadPrefab(bundleType,bundleNumber,"Animations/AnimSet_human_" + animSet);
		}
		if (go == null || go.GetComponent<Animation>() == null) { return null; }
		if (go.GetComponent<Animation>().GetClipCount() > 0)
		{
			var clipNameMap = new Dictionary<string,string>();
			foreach (AnimationState clip in go.GetComponent<Animation>())
			{
				if (IsValidAnimName(this.Gender,clip.name))
				{
					var entry = OverwriteAnimClip(clip.clip, this.Gender, animSet);
					clipNameMap.Add(entry.Key, entry.Value);
				}
			}
			return clipNameMap;
		}
		return null;
	}  
	
	/// <summary>
	/// Removes every clip carrying the given anim set from humanAnim; a clip that is still playing
	/// is parked in busyAnimClips and removed later by CleanUpStoppedBusyAnimClips in Update.
	/// </summary>
	public void RemoveAnimSet(string prefix)
	{
        // expected input: "blahblah" (C@blahblah)
        string prefix_with_tilda = prefix + AnimSetSuffix;

        // Gendered clip names look like "m_set@run", so for them the set is searched with a
        // leading underscore; for example prefix "sword" searches "_sword@" there and "sword@" in
        // names without a gender marker.
        string prefix_with_male_shortprefix = "_" + prefix_with_tilda;

        var expired = new List<string>();
		foreach (AnimationState state in humanAnim)
		{
			// Index 1 holding an underscore is how the naming scheme marks a gendered clip, as in
			// IsValidAnimName; names must therefore be at least two characters long.
			if (state.name[1] != '_')
			{			
				if (state.name.Contains(prefix_with_tilda))
				{
					if (humanAnim.IsPlaying(state.name))
					{
						// Mark to remove later
						busyAnimClips.Add(state.name,state.clip);
					}
					else
					{
						expired.Add(state.name);
					}
				}
			}
			else if (state.name.Contains(prefix_with_male_shortprefix))
			{
				if (humanAnim.IsPlaying(state.name))
				{
					// Mark to remove later
					busyAnimClips.Add(state.name,state.clip);
				}
				else
				{
					expired.Add(state.name);
				}
			}
		}
		// Removal is collected first and done after the loop, because removing clips from
		// humanAnim while enumerating its states would change the collection being walked.
		for (int i = 0; i < expired.Count; i++)
		{
			humanAnim.RemoveClip(expired[i]);
			RemoveFromHumanAnimClipName(expired[i]);
		}
	}	
	
	/// <summary>
	/// Removes only the first mapping whose value is the given clip name; the loop stops right
	/// after removing, so the dictionary is not enumerated again after it changes.
	/// </summary>
	private void RemoveFromHumanAnimClipName(string actualClipName)
	{
		foreach (var pair in humanAnimClipNames)
		{
			if (pair.Value == actualClipName)
			{
				humanAnimClipNames.Remove(pair.Key);
				break;
			}
		}
	}
	
	/// <summary>
	/// Swaps the clips an item contributes: clips of the old resource are removed, or parked if
	/// playing, and the new resource's anim set is loaded from its equipment bundle. A new resource
	/// with an empty anim set adds nothing and keeps animClipNames null, which
	/// GetHighPriorityClipFullName then skips.
	/// </summary>
	private void ChangeEquipmentAnimSet(Socket socketType, EquipmentResource oldResource , EquipmentResource newResource)
	{
        if (oldResource == null && newResource == null)
        {
            return;
        }

        // Remove anim set of old resource
		if (oldResource != null && oldResource.animClipNames != null)
		{
			foreach(var pair in oldResource.animClipNames)
			{
				var actualClipName = pair.Value;
				if (humanAnim.IsPlaying(actualClipName))
				{
					// The key is the actual clip name, which the cleanup checks with IsPlaying.
					busyAnimClips.Add(actualClipName, humanAnim.GetClip(actualClipName));
				}
				else
				{
					humanAnim.RemoveClip(actualClipName);
					RemoveFromHumanAnimClipName(actualClipName);
				}
			}
		}

        // Apply anim set for new item
        if (newResource != null)
        {
            if (string.IsNullOrEmpty(newResource.animSet))
            {
                return;
            }
       
			newResource.animClipNames = AddAnimSet(E_BUNDLE_TYPE.CharacterEquipment,newResource.equipmentRef.BundleNumber,newResource.animSet);
        }
	}

    /// <summary>
    /// Hand and accessory sockets outrank body parts when GetHighPriorityClipFullName picks which
    /// equipment's version of an animation to play.
    /// </summary>
    private int GetSocketAnimationPriority(Socket socketType)
    {
        switch (socketType)
        {
            case Socket.HeadAcc:
            case Socket.BodyAcc:
            case Socket.RightHand:
            case Socket.LeftHand:
                return 1;
        }
        return 0;
    }

    /// <summary>
    /// A gendered name such as "w_walk" is valid only for the matching gender: 'm' for Male and 'w'
    /// for any other gender; names without the underscore marker are valid for everyone.
    /// </summary>
    private static bool IsValidAnimName(Gender gender,  string name)
	{
		if (name[1] == '_')
		{
            if (gender == Gender.Male)
                return name[0] == 'm';
            else
                return name[0] == 'w';
		}
		return true;
	}
	
	/// <summary>
	/// Builds the clip name to register: with set "sword", "run" becomes "sword@run" and "m_run"
	/// becomes "m_sword@run"; a name already containing "@" is returned unchanged.
	/// </summary>
	private static string GetActualAnimName(string animSet, string name)
	{
		int splitIndex = name.IndexOf("@");
		if (splitIndex >= 0) { return name; }
		string prefix = !string.IsNullOrEmpty(animSet) ? animSet + AnimSetSuffix : string.Empty;
		if (name[1] != '_')
        {
            return prefix + name;
        }
        else
        {
            return name.Substring(0, 2) + prefix + name.Substring(2);
        }
	}

    /// <summary>
    /// Builds the gendered lookup key for a clip of a given set: for a male character with set
    /// "sword", "run" and "m_run" both give "m_sword@run". A name already holding "@" without a
    /// gender marker drops its set, so "sword@run" gives "m_run".
    /// </summary>
    private static string GetFullAnimName(Gender gender, string animSet, string name)
    {
        // animSet AND gender
        // ex) mm_run
        int splitIndex = name.IndexOf(AnimSetSuffix);
        if (splitIndex >= 0)
        {
            if (name[1] != '_')
            {
                string majorPrefix = (gender == Gender.Male ? "m" : "w") + "_";
                return majorPrefix + name.Substring(splitIndex + 1);
            }
            return name;
        }

        // animSet, but not gender
        // ex) m@run
        string prefix = !string.IsNullOrEmpty(animSet) ? animSet + AnimSetSuffix : string.Empty;
        if (name[1] != '_')
        {
            string majorPrefix = (gender == Gender.Male ? "m" : "w") + "_";
            return majorPrefix + prefix + name;
        }
        else
        {
            return name.Substring(0, 2) + prefix + name.Substring(2);
        }
    }
	
    /// <summary>
    /// Produces the gendered key without a set: for a male character "run" gives "m_run", "m_run"
    /// stays, and "sword@run" gives "m_run".
    /// </summary>
    public static string GetShortAnimName(Gender gender, string name)
	{
        // animSet AND gender
        // ex) mm_run
        int splitIndex = name.IndexOf("@");
        if (splitIndex < 0)
        {
            if (name[1] != '_')
            {
                string majorPrefix = (gender == Gender.Male ? "m" : "w") + "_";
                return majorPrefix + name;
            }
            return name;
        }

        // animSet, but gender
        // ex) m@run
		if (name[1] != '_')
        {
            string majorPrefix = (gender == Gender.Male ? "m" : "w") + "_";
            return majorPrefix + name.Substring(splitIndex + 1);
        }
        else
        {
            return name.Substring(splitIndex + 1);
        }
	}

    /// <summary>
    /// With a prefix the key is built directly from it; otherwise each equipped item whose own clip
    /// map holds the name under its anim set competes by socket priority. topPriority starts at -1,
    /// so even a priority 0 match beats none, and ties keep the first one found. With no match the
    /// plain short name is used.
    /// </summary>
    private string GetHighPriorityClipFullName(Gender gender, string prefix, string shortName)
    {
        int topPriority = -1;
        string topClipName = string.Empty;

        if (!string.IsNullOrEmpty(prefix))
        {
            // Use CurrentAnimState or provided one
            return GetFullAnimName(gender, prefix, shortName);
        }
        else
        {
            // Select the higher priority clip between equipment resources
            foreach(var pair in equippedResources)
            {
                if (pair.Value == null || pair.Value.animClipNames == null) 
                    continue;

                string fullClipName = GetFullAnimName(gender, pair.Value.animSet, shortName);
                int priority = GetSocketAnimationPriority(pair.Key);
                if (pair.Value.animClipNames.ContainsKey(fullClipName) && topPriority < priority)
                {
                    topClipName = fullClipName;
                    topPriority = priority;
                }
            }
            if (string.IsNullOrEmpty(topClipName))
            {
                return GetShortAnimName(gender, shortName);
            }
            else
            {
                return topClipName;
            }
        }
    }

	/// <summary>
	/// Applies the same playback speed to the shared body animation and to every Animation found
	/// under any equipped part.
	/// </summary>
	public void SetAnimationSpeed(float speed)
	{
		// Use Shared animation
		SetAnimSpeed(humanAnim, speed);

        // Use Equipment specific animation
        Animation[] animations = null;
        foreach (var pair in equippedResources)
        {
            if (pair.Value != null && pair.Value.gameObject != null)
            {
                animations = pair.Value.gameObject.GetComponentsInChildren<Animation>();
                SetAnimSpeed(animations, speed);
            }
        }
	}
	
	private void SetAnimSpeed(Animation animation, float speed)
	{
		if (animation == null) { return; }
		foreach (AnimationState state in animation)
		{
			state.speed = speed;
		}
	}

    private void SetAnimSpeed(Animation[] animations, float speed)
    {
        if (animations == null) { return; }
        for (int i = 0; i < animations.Length; i++)
        {
            SetAnimSpeed(animations[i], speed);
        }
    }

    /// <summary>
    /// Resolves the name the same way ChangeCharacterAnimation does, so it reports whether that
    /// call would find a clip for this prefix.
    /// </summary>
    public bool HasAnimation(string prefix, string animName)
    {
        string shortName = GetShortAnimName(Gender, animName);
        string clipName = GetHighPriorityClipFullName(Gender, prefix, shortName);
		return humanAnimClipNames.ContainsKey(clipName);
    }

	/// <summary>
	/// Checks only the short gendered key, as registered by CopyAnims, without considering
	/// equipment anim sets.
	/// </summary>
	public bool HasAnimation(string animName)
	{
        return humanAnimClipNames.ContainsKey(GetShortAnimName(Gender, animName));
	}
	
	/// <summary>
	/// Deactivating and reactivating the Animation's object restarts it, and PlayAnim then starts
	/// the current clip again from the beginning.
	/// </summary>
	public void ResetAnim()
	{
        if (humanAnim == null)
            return;
        humanAnim.gameObject.SetActive(false);
        humanAnim.gameObject.SetActive(true);
        PlayAnim();
	}	

	/// <summary>
	/// Starts currentAnimName only if it maps to a registered clip that is not already playing.
	/// </summary>
	public bool PlayAnim()
	{
		if (string.IsNullOrEmpty(currentAnimName))
		{
			return false;
		}
		
		if (humanAnim == null)
		{
			return false;
		}

        string actualClipName = string.Empty;
        if (!humanAnimClipNames.TryGetValue(currentAnimName, out actualClipName))
        {
            return false;
        }

		if (humanAnim.IsPlaying(actualClipName))
		{
			return false;
		}
		
		if (humanAnim.GetClip(actualClipName) != null)
		{
			// Use AnimationState.Play to keep animation rate.
			humanAnim.Play(actualClipName, PlayMode.StopAll);
		}
		// Returns true once the mapping exists and the clip is not already playing, including when
		// GetClip found no clip and nothing started.
		return true;
	}

	public void StopAnim()
	{
		if (humanAnim == null)
		{
			return;
		}
		if (humanAnim.isPlaying == false)
		{
			return;
		}
		humanAnim.Stop();
	}

	public float ChangeCharacterAnimation(string animName, bool reset = false, bool allowSameAnim = false)
	{
		return ChangeCharacterAnimation(string.Empty, animName, reset, allowSameAnim);
	}

    /// <summary>
    /// Returns the time left until the current loop of the clip ends; with normalizedTime 1.25 and
    /// length 2 it gives (2 - 1.25) * 2 = 1.5. It also overwrites currentAnimName, and the
    /// dictionary indexer throws when the resolved name was never registered.
    /// </summary>
    public float GetRemainedPlayingLength(string prefix, string animName)
    {
        string shortClipName = GetShortAnimName(Gender, animName);
        currentAnimName = GetHighPriorityClipFullName(Gender, prefix, shortClipName);
        string actualClipName = humanAnimClipNames[currentAnimName];
        if (humanAnim.IsPlaying(actualClipName))
        {
            AnimationState state = humanAnim[actualClipName];
            return (Mathf.CeilToInt(state.normalizedTime) - state.normalizedTime) * state.length;
        }
        return 0.0f;
    }

	/// <summary>
	/// Resolves animName to a registered clip, updates currentAnimName and the coarse anim state,
	/// then plays or cross-fades it and returns how long until another animation may follow. A
	/// looping clip returns its full length; a one-shot clip returns its length minus
	/// CrossFadeTime, so a 1.2 second clip gives 0.9.
	/// </summary>
	public float ChangeCharacterAnimation(string prefix, string animName, bool reset = false, bool allowSameAnim = false)
	{
        if (!humanAnim)
        {
            return 0;
        }
        
        string prevClipName = currentAnimName;
        string shortClipName = GetShortAnimName(Gender, animName);
        currentAnimName = GetHighPriorityClipFullName(Gender, prefix, shortClipName);

        // A missing name while body or hand parts are still queued may mean their anim sets are
        // not in yet, so pending parts are loaded at once and the name is resolved again.
        if (!humanAnimClipNames.ContainsKey(currentAnimName) &&
            IsPartLoadingScheduled(Socket.Body | 
                                    Socket.RightHand |
                                    Socket.LeftHand))
        {
            ResourceManager.Instance.LoadImmediately(this);
            currentAnimName = GetHighPriorityClipFullName(Gender, prefix, shortClipName);
        }

		// The state comes from substrings of the resolved name, checked in order, so a name
		// holding both "idle" and "run" counts as Idle.
		if (currentAnimName.Contains("idle"))
		{
            currentAnimState = CharacterAnimState.Idle;
		}
		else if (currentAnimName.Contains("walk"))
		{
            currentAnimState = CharacterAnimState.Walk;
		}
		else if (currentAnimName.Contains("run"))
		{
            currentAnimState = CharacterAnimState.Run;
		}
		else
		{
            currentAnimState = CharacterAnimState.Other;
		}
	
		if (humanAnimClipNames.ContainsKey(currentAnimName))
		{
			var actualClipName = humanAnimClipNames[currentAnimName];	
			AnimationClip clip = humanAnim.GetClip(actualClipName);
			if (clip == null)
			{
				DCon.LogError(gameObject.name + " : " + currentAnimName + " is null"); 
                return 0;
			}
			// Asking again for the animation already current returns its duration without
			// restarting it unless reset or allowSameAnim is set.
			if (reset == false &&
                allowSameAnim == false &&
                prevClipName == currentAnimName)
			{
				return (clip.wrapMode == WrapMode.Loop)?(clip.length):(clip.length - CrossFadeTime);	// Animation Playing
			}
			if (reset)
			{
				humanAnim.Play(actualClipName, PlayMode.StopAll);
			}
			else if (humanAnim.isPlaying)
			{
				AnimationState state = humanAnim[actualClipName];
				// While something else plays, only a looping clip or one at time 0 gets a
				// cross-fade; a one-shot clip already in progress keeps running untouched.
				if (state.clip.wrapMode == WrapMode.Loop || state.time == 0)
				{
					humanAnim.CrossFade(actualClipName, CrossFadeTime);
				}
			}
			else
			{
				humanAnim.Play(actualClipName, PlayMode.StopAll);
			}
			return (clip.wrapMode == WrapMode.Loop)?(clip.length):(clip.length - CrossFadeTime);
		}
		return 0;
	}
	
	/// <summary>
	/// Plays a clip on the first Animation under a socket, such as an item's own animation, loading
	/// pending parts first so the item exists. Reset plays from the start and returns the full
	/// length; otherwise a cross-fade returns the length minus CrossFadeTime, and 0 means nothing
	/// was played.
	/// </summary>
	public float ChangeItemAnimation(Socket socket, string animName, bool reset = false)
	{
        if (IsPartLoadingScheduled(socket))
        {
            ResourceManager.Instance.LoadImmediately(this);
        }
		Transform xform = GetSocket(socket);
		if (xform == null)
		{
			return 0;
		}
		Animation anim = xform.GetComponentInChildren<Animation>();
		float animDuration = 0.0f;
		if (anim != null)
		{
			AnimationClip clip = anim.GetClip(animName);
			if (clip != null)
			{
                if (reset)
                {
                    anim.Play(animName, PlayMode.StopAll);
                    animDuration = clip.length;
                }
                else
                {
                    anim.CrossFade(animName, CrossFadeTime);
                    animDuration = clip.length - CrossFadeTime;
                }
			}
			else
			{
				DCon.LogError(xform.name + " : " + animName + " is null");
			}
		}
		return animDuration;
	}
	
	/// <summary>
	/// Removes parked clips once they have stopped playing, along with their name mapping; Update
	/// calls it only while the set is non-empty.
	/// </summary>
	private void CleanUpStoppedBusyAnimClips()
	{
		if (this.busyAnimClips.Count == 0) { return; }
		var toRemove = new List<string>();
		foreach (var pair in busyAnimClips)
		{
			if (!humanAnim.IsPlaying(pair.Key))
			{
				toRemove.Add(pair.Key);
			}
		}
		for (int i = 0; i < toRemove.Count; i++)
		{
			string busyClipName = toRemove[i];
			if (humanAnim[busyClipName] != null)
			{
				humanAnim.RemoveClip(busyClipName);
				RemoveFromHumanAnimClipName(busyClipName);
			}
			busyAnimClips.Remove(busyClipName);
		}
	}
	
	#endregion
	
	#region movement
	/// <summary>
	/// Creates both state managers before anything can call ChangeState, and sets fixed walk 2.0,
	/// run 5.5 and rotation 10.0 speeds.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

        stateManager = new CharacterStateManager(this);
        emotionManager = new EmotionStateManager(this);
		
		// walk, run, speed
        walkSpeed = 2.0f;
        runSpeed = 5.5f;
		rotationSpeed = 10.0f;
		
		mileage = 0.0f;
	}
	
	/// <summary>
	/// Registers for world events, which OnDestroy undoes, and builds the default body before
	/// restarting the current animation.
	/// </summary>
	protected virtual void Start()
	{
        WorldEventManager.Instance.AddEventListener(this);

		DistanceToPlayer = Mathf.Infinity;

        InitDefaultPart();

        UnoccupyProp();
        ResetAnim();
	}

    /// <summary>
    /// Releasing the prop when the object is disabled keeps the prop's socket from pointing at an
    /// inactive character.
    /// </summary>
    private void OnDisable()
    {
        this.UnoccupyProp();
    }
	
	public void ClearState()
	{
		this.stateManager.ClearState();
        this.emotionManager.ClearState();
	}

    /// <summary>
    /// Tears down everything this character loaded: pending scheduled parts are dropped from
    /// ResourceManager, each part object is freed through its proxy or ResourceHelper, and the
    /// default body is destroyed.
    /// </summary>
    public void OnFreeResource()
    {
        this.UnoccupyProp();

        // Only a character with pending sockets is registered with the scheduler, so removal is
        // needed only then.
        if (DelayedSockets != Socket.Undefined)
        {
            delayedResources.Clear();
            DelayedSockets = Socket.Undefined;
            ResourceManager.Instance.RemoveFromScheduler(this);
        }

        foreach (var pair in equippedResources)
        {
            if (pair.Value != null &&
                pair.Value.gameObject != null)
            {
                CharacterPartProxy proxy
                    = pair.Value.gameObject.GetComponent<CharacterPartProxy>();
                if (proxy != null)
                {
                    proxy.OnFreeResource();
                    Destroy(pair.Value.gameObject);
                }
                else
                {
                    ResourceHelper.DestroyCharacterPart(
                        pair.Value.equipmentRef.Name,
                        pair.Value.gameObject);
                }
            }
        }
        if (this.partsDefault != null)
        {
            ResourceHelper.DestroyDefaultCharacterPart(
                this.Gender,
                this.partsDefault);
        }
    }
	
	protected virtual void OnDestroy()
	{
		WorldEventManager.Instance.RemoveEventListener(this);
	}

    protected virtual void OnSpawned()
    {
        this.footDust = GetComponent<CharacterFootDust>();
    }
	
	public virtual void OnCollision(Vector2 targetPosition, float targetHeight)
	{
	}
	
	public virtual void ResetMove()
	{
	}
	
	public virtual void ResetPosition()
	{
	}
	
	public virtual void StandInPlace()
	{
		SetFixedMoveType();
	}
	
	/// <summary>
	/// Follows a target GameObject, which must carry a PhysicalObject for followTarget to be
	/// non-null; ignoreFollowRange lets the character chase past its range.
	/// </summary>
	public virtual void Follow(GameObject target)
	{
		moveType = MoveType.Follow;
		followTarget = target.GetComponent<PhysicalObject>();
		ignoreFollowRange = true;
	}

    /// <summary>
    /// A fixed character keeps one waypoint at its current logic position, with height in z, and
    /// has any movement stopped.
    /// </summary>
    private void SetFixedMoveType()
	{
		moveType = MoveType.Fixed;
		waypoints = new List<Vector3>();
		waypoints.Add(new Vector3(currentPosition.x, currentPosition.y, currentHeight));
		
		StopMove(false);
	}

	/// <summary>
	/// Stops in place by making the current position the target, so Move returns at once and both
	/// distances read zero. An active turn state is replaced by idle, the character can be turned
	/// to face the camera, and a foot dust step is emitted.
	/// </summary>
	public void StopMove(bool lookAtCamera = false)
	{
		targetPosition = currentPosition;
        targetPositionOrigin = currentPosition;

		distanceToStop = 0.0f;
		distanceToTarget = 0.0f;
		
		if (GetCurrentCharacterState() == E_CHARACTER_STATE.TURN)
		{
			this.ChangeState(new CharacterStateIdle(), false);
		}
		
		if (lookAtCamera)
		{
			UpdateTargetAngle(GameManager.Scene.MainCamera.transform.position);
		}

        if (this.footDust != null && this.currentGrid != null)
        {
            GenerateFootDust(this.currentGrid);
        }
	}

	/// <summary>
	/// Stops and also fires and clears any pending path cancel callback before dropping out of Path
	/// mode.
	/// </summary>
	public void StopPathMove(bool lookAtCamera = false)
	{
		StopMove(lookAtCamera);
		OnTargetCanceled();
		OnStopPathMove();
	}

	protected virtual void OnStopPathMove()
	{
		moveType = MoveType.Fixed;		
	}

	/// <summary>
	/// Reports arrival only when no path is being computed, the character is not talking, a Once
	/// waypoint run has played out, the target is within the threshold, the heading is within 1
	/// degree of the target angle, and the state is idle. Tolerant mode widens the threshold from
	/// 0.0001 to 0.05 and also accepts walking.
	/// </summary>
	public bool IsArrived(bool tolerant = false)
	{
		if (pathRequested == true)
		{
			return false;
		}

        float threshold = 0.0f;
        bool checkStateIdle = false;
        E_CHARACTER_STATE state = GetCurrentCharacterState();
		
		if (state == E_CHARACTER_STATE.TALKING)
		{
			return false;
		}
		
		if (moveType == MoveType.Waypoint &&
            waypointPlayMode == WaypointPlayMode.Once)
		{
			if (waypointTimer < waypoints.Count - 1)
			{
				return false;
			}
		}
		
		if (tolerant)
		{
			checkStateIdle = state == E_CHARACTER_STATE.IDLE       || 
                             state == E_CHARACTER_STATE.IDLE_LOOK_AT ||
                             state == E_CHARACTER_STATE.WALK;
			threshold = 0.05f;
		}
		else
		{
			checkStateIdle = state == E_CHARACTER_STATE.IDLE || 
                             state == E_CHARACTER_STATE.IDLE_LOOK_AT;
			threshold = 0.0001f;
		}

        return DistanceToTarget <= threshold && 
               Mathf.Abs(Mathf.DeltaAngle(currentAngle, targetAngle)) <= 1.0f &&
               checkStateIdle;
	}

	/// <summary>
	/// Only a character in Slave net mode is snapped to its target when it is still more than
	/// 0.0001 away.
	/// </summary>
	public void EnsureTargetDistanceZero()
	{
		if (this.NetMode == NetMode.Slave &&
		    this.distanceToTarget > 0.0001f)
		{
			SetPosition(this.targetPosition);
			SetHeight(this.targetHeight);
		}
	}

	public void SetRotateSpeed(float rotateSpeed)
	{
		this.rotationSpeed = rotateSpeed;
	}
	
	public float GetRotateSpeed()
	{
		return this.rotationSpeed;
	}

	/// <summary>
	/// Order matters here: the height is sampled before the state machines run so
	/// UpdateSpeedControl can see this frame's climb, and distances are refreshed only after
	/// physics moved the character.
	/// </summary>
	protected virtual void Update()
	{
        // One-time spawn step, run on the first frame after ChangeParts has been called.
        if (!this.Loaded && this.Spawned)
        {
            ResetPosition();
            OnSpawned();
            this.Loaded = true;
        }

		if (busyAnimClips.Count > 0)
		{
			CleanUpStoppedBusyAnimClips();
		}

		// Height before this frame's state updates, compared afterwards to slow the character on
		// climbs.
		float lastHeight = currentHeight;

        // First update the bind
		emotionManager.Update();
		
        // State machine update
        stateManager.Update();
		
		// Update speed control
		UpdateSpeedControl(lastHeight, currentHeight);

		// A timed speed change is undone to 1.0 once whole minutes since startSpeedTime reach the
		// limit. TimeSpan.TotalMinutes counts the whole span, hours included.
		if (this.applyMoveSpeedMinute != 0)
		{
			if ((ManagerBase<NetworkManager>.Instance.Now - this.startSpeedTime).TotalMinutes >= this.applyMoveSpeedMinute)
			{
				this.applyMoveSpeedMinute = 0;
				moveSpeed = 1.0f;
			}
		}
		
		// A riding or externally positioned character skips physics so its position is not
		// overwritten.
		if (fixedPosition == false && onRiding == false)
		{
			// Update Position and Rotation
            UpdatePhysics(true);
		}
		
		// In Path mode FollowPath sets both distances from the remaining path length, so only
		// other modes measure straight-line distances here.
		if (moveType != MoveType.Path)
		{
			distanceToStop   = Vector2.Distance(currentPosition, targetPosition);
			distanceToTarget = Vector2.Distance(currentPosition, targetPositionOrigin);
		}
	}


	private bool pathRequested = false;
	private bool manualSyncMove = false;
	private bool warped;

	protected Vector2 pathTargetPosition;
	protected List<Vector3> path;
	protected List<float> pathDistancesToTarget;
    protected float pathStopAtDistance;
	private GOAction pathReachedAction;
	private GOAction pathCanceledAction;
	protected int currentWaypointIndex;
	protected bool targetReached;
	protected Vector3 lastFoundWaypointPosition;
	protected float lastFoundWaypointTime;


	/// <summary>
	/// Advances the logic position toward targetPosition by one frame's step, checking collision
	/// first. A blocked step makes the current position the target, so the character stops, and
	/// ends an active path move.
	/// </summary>
	public override void Move(float speed)
	{
		if (currentPosition.x == targetPosition.x &&
            currentPosition.y == targetPosition.y)
		{
			return;
		}

		// Step length for this frame; with deltaTime 0.02, speed 5.5 and speedControl 1 the
		// character moves 0.11 units.
		float deltaMovement = Time.deltaTime * speed * speedControl;
		if (deltaMovement > 0.0f)
		{
			mileage += deltaMovement;
			Vector2 move_target_pos
				= Vector2.MoveTowards(currentPosition, targetPosition, deltaMovement);
			GridPos move_target_cell_pos
				= new GridPos(move_target_pos);

			// Path moves test against their own collision mask, matching the mask CheckCollision
			// uses for the height probe.
			int layer = moveType == MoveType.Path ?
					LayerDef.maskForMovePathCollision :
					LayerDef.maskForMoveCollision;

			currentGrid = ManagerBase<GridSystem>.Instance.GetGrid(
				this.isOutdoor,
				move_target_cell_pos);
			// CheckCollision can rewrite move_target_pos to the ground-snapped point and can move
			// currentPosition directly to a slide point when it blocks.
			if (CheckCollision(
				ref move_target_pos,
				deltaMovement,
				ref currentPosition,
				layer))
			{
				OnCollision(targetPosition, targetHeight);			
				// The target becomes the possibly adjusted current position, so the next Move call
				// returns at once instead of pushing into the obstacle again.
				targetPosition = currentPosition;
				if (moveType == MoveType.Path)
				{
					StopPathMove(false);
				}
			}
			else
			{
				// 위치를 보정한다.
				currentPosition = move_target_pos;
			}

			heightChanged = true;
			transformChanged = true;
		    if (this.footDust != null && this.currentGrid != null)
		    {
		        GenerateFootDust(this.currentGrid);
		    }
		}
	}

    /// <summary>
    /// Emits a foot step effect whose material comes from the grid only while more than 1.5 units
    /// remain to the stop point; otherwise the step uses no material. Farm, ranch and floor tile
    /// occupants force the ground material.
    /// </summary>
    private void GenerateFootDust(Grid grid)
    {
        GridAttributes matrialAttribute = GridAttributes.None;
        if (distanceToStop > 1.5f)
        {
            matrialAttribute = grid.MatrialAttribute;
            if (grid.TestOccupant(
                GridOccupants.Farm |
                GridOccupants.Ranch |
                GridOccupants.FloorTile))
            {
                matrialAttribute = GridAttributes.MatGround;
            }
        }
        this.footDust.Step(matrialAttribute);
    }
	
	/// <summary>
	/// Returns true when the step is blocked and false when it may proceed. A sphere cast from 1.2
	/// units above the current point along the step direction blocks on a hit. Otherwise a downward
	/// ray must find mountable ground under the next point, or the step also counts as blocked.
	/// </summary>
	protected override bool CheckCollision(
		ref Vector2 next_target_pos,
		float move_delta,
		ref Vector2 next_logic_pos,
		int layer_mask)
    {
        Vector3 currentWorldPhysicPos
            = MathFunctions.GetWorldPhysicPosByLogicPos( isOutdoor,
                                                                   currentPosition,
                                                                   currentHeight);

        Vector3 nextTargetWorldPhysicPos
            = MathFunctions.GetWorldPhysicPosByLogicPos( isOutdoor,
                                                                   next_target_pos,
                                                                   currentHeight);
		Vector3 forward
			= MathFunctions.GetFrontDirByPhysicPos( isOutdoor,
											   currentWorldPhysicPos,
											   nextTargetWorldPhysicPos);
		float move_distance
			= Vector3.Distance( currentWorldPhysicPos,
								nextTargetWorldPhysicPos);

		// Check 구체의 높이를 조정.
		currentWorldPhysicPos += Vector3.up * 1.2f;
        RaycastHit hitInfo;
        
		// The cast reaches one step length past the next point, so an obstacle is caught before
		// the sphere would touch it.
		if (Physics.SphereCast( currentWorldPhysicPos,
                                sphereCastRadius,
                                forward,
                                out hitInfo,
                                move_distance + move_delta,
                                layer_mask))
		{
			// 충돌처리된 location에 대한 새로운 physic pos를 얻어온다.
			Vector3 slide_dir
				= MathFunctions.GetFrontDirByPhysicPos( isOutdoor,
												   hitInfo.point,
												   hitInfo.point + hitInfo.normal);
			// The slide point is pushed out from the hit along the surface normal by the sphere
			// radius, the step length and collisionSpace.
			Vector3 hitted_loc
				= hitInfo.point
					+ slide_dir * (sphereCastRadius + move_delta + collisionSpace);

			Vector2 fitted_logic_pos
				= MathFunctions.GetLogicPosByPhysicPos( isOutdoor,
												   hitted_loc);

            // 보정된 좌표가 지붕인지 체크해서 가능하다면 choicePos를 갱신한다.
			RaycastHit roof_check;
			if (Physics.Raycast( hitted_loc + Vector3.up * 1,
                                 -Vector3.up,
                                 out roof_check,
                                 Mathf.Infinity,
                                 LayerDef.maskForAllCollision))
			{
				if ((1<<roof_check.collider.gameObject.layer & LayerDef.maskForMountableCollision) != 0)
				{
					next_logic_pos = fitted_logic_pos;
				}
			}
			// A hit always blocks the step even when the position was moved to the slide point
			// above.
			return true;
		}
		
        int layerPickHeight
            = moveType == MoveType.Path ?
                    LayerDef.maskForAllPathCollision :
                    LayerDef.maskForAllCollision;
		// The ray starts 1 unit above the next point and reaches FallingHeight downward; the hit
		// point replaces the target so the character follows the ground.
		if (Physics.Raycast( nextTargetWorldPhysicPos + Vector3.up * 1,
                             -Vector3.up,
                             out hitInfo,
                             FallingHeight * 1.0f,
                             layerPickHeight))
		{
            // Mount 가능한 Collider에서 충돌하는 경우에는 처리하지 않는다.
            // 대표적으로는 지붕(Roof), 2층 Floor 등. 나중에 추가될 수 있음.
			if ((1<<hitInfo.collider.gameObject.layer & LayerDef.maskForMountableCollision) != 0)
			{
				next_target_pos
					= MathFunctions.GetLogicPosByPhysicPos( isOutdoor,
													   nextTargetWorldPhysicPos);
                return false;
			}
		}

		// No ground, or ground on a non-mountable layer, counts as blocked.
		return true;
	}

    /// <summary>
    /// Pulls the character toward the ground height under it. A smooth fall accelerates by
    /// gravitySpeed per second, while rising to higher ground snaps immediately.
    /// </summary>
    protected override void UpdateGravity(bool smooth)
    {
        if (useGravity == false)
        {
            return;
        }

        float deltaTime = Time.deltaTime;
        targetHeight = MathFunctions.GetCharacterHeightByLogicPos(  isOutdoor,
                                                                    currentPosition,
                                                                    currentHeight,
                                                                    characterSize,
                                                                    LayerDef.maskForMountableCollision);
        // A result at or below -30 makes the code fall back: outdoors to a plain raycast height,
        // indoors to height 0.
        if (targetHeight <= -30.0f)
        {
            if (this.isOutdoor)
            {
                targetHeight 
                    = MathFunctions.GetRaycastHeightByLogicPos( isOutdoor,
                                                               currentPosition,
                                                               LayerDef.maskForMountableCollision);
            }
            else
            {
                // 실내는 이렇게 처리해버림... ㅡㅡㅋ
                targetHeight = 0.0f;
            }
        }

        // The fall speed accumulates in currentGravity, so each frame falls further than the last
        // until the target height is passed.
        if (smooth)
        {
            float gravity = deltaTime * gravitySpeed;
            if (currentHeight > targetHeight)
            {
                currentGravity = currentGravity + gravity;
                currentHeight = currentHeight - currentGravity * deltaTime;
            }

            // Overshooting below the target snaps back onto it and clears the fall speed and
            // heightChanged.
            if (currentHeight < targetHeight)
            {
                currentGravity = 0.0f;
                currentHeight = targetHeight;
                heightChanged = false;
            }
        }
        else
        {
            currentHeight = targetHeight;
            currentGravity = 0.0f;
            heightChanged = false;
        }
    }

    /// <summary>
    /// Copies the logic position and height to the world transform and rebuilds the rotation from
    /// currentAngle whenever the position moved.
    /// </summary>
    protected override void UpdatePhysicPos(bool smooth)
    {
        if (this.onRiding)
        {
            return;
        }

        transformChanged = false;

        Vector3 nextPhysicPos
            = MathFunctions.GetWorldPhysicPosByLogicPos(
                isOutdoor,
                currentPosition,
                currentHeight);

        Vector3 currentPhysicPos = cachedTransform.position;
        Vector3 finalPhysicPos;

        if (nextPhysicPos != currentPhysicPos)
        {
            if (smooth)
            {
                // 스무딩을 적용해본 코드. 게임에 좋은 느낌을 주기에는 무리가...
                float dist = Vector3.Distance(transform.position, nextPhysicPos);
                // Moves a share of the gap each frame proportional to deltaTime * 20, so at 20
                // frames per second the model reaches the target in one frame.
                finalPhysicPos
                    = Vector3.MoveTowards(
                        transform.position,
                        nextPhysicPos,
                        Time.deltaTime * dist * 20.0f);
            }
            else
            {
                finalPhysicPos = nextPhysicPos;
            }

            cachedTransform.position = finalPhysicPos;
            directionChanged = true;
        }
        else
        {
            finalPhysicPos = nextPhysicPos;
        }

        // The facing is the world forward for this logic position turned by currentAngle around
        // up, so both outdoor and indoor projections keep the logic angle.
        if (directionChanged)
        {
            Vector3 direction
                = MathFunctions.GetFrontDirByPhysicPos(
                    isOutdoor,
                    finalPhysicPos,
                    finalPhysicPos + Vector3.forward);
            Quaternion rotation = Quaternion.AngleAxis(currentAngle, Vector3.up);
            direction = (rotation * direction);
            cachedTransform.localRotation
                = Quaternion.LookRotation(direction, Vector3.up);
            directionChanged = false;
        }
    }

	/// <summary>
	/// Slows movement on climbs: speedControl first recovers by deltaTime when below 1, then loses
	/// the height gained, and is clamped to 0.5–1.0. A 0.3 rise from full speed gives 0.7, which
	/// takes about 0.3 seconds to recover.
	/// </summary>
	private void UpdateSpeedControl(float lastHeight, float currentHeight)
	{
		if (speedControl < 1)
		{
			speedControl += Time.deltaTime;
		}
		if (lastHeight < currentHeight)
		{
			float minus = currentHeight - lastHeight;
			speedControl -= minus;
		}
		speedControl = Mathf.Clamp(speedControl, 0.5f, 1.0f);
        distanceToHeight = Mathf.Abs(currentHeight - targetHeight);
	}

    #region EventListener Implementation


    /// <summary>
    /// Default event handler that consumes nothing; subclasses override it to react to world
    /// events.
    /// </summary>
    public virtual bool OnMessage(EventBase msg)
    {
        return false;
    }
    #endregion EventListener
	
	#endregion

    #region state
    
    public StateManager GetCharacterStateManager()
    {
        return stateManager;
    }

    /// <summary>
    /// INVALID means the state manager has no current state; otherwise the state's ID is read as a
    /// character state.
    /// </summary>
    public E_CHARACTER_STATE GetCurrentCharacterState()
    {
        return (stateManager.GetCurrentState() == null) ? 
            E_CHARACTER_STATE.INVALID :
            (E_CHARACTER_STATE)stateManager.GetCurrentState().ID;
    }

    public bool ChangeState(StateBase nextState)
    {
        return this.ChangeState(nextState, false);
    }

    public bool ChangeState(StateBase nextState, bool reset)
    {
        return this.stateManager.ChangeState(nextState, reset);
    }

    /// <summary>
    /// Runs onFail only when the state manager rejects the change; no reset is requested.
    /// </summary>
    public void ChangeState(StateBase nextState, Core.Action onFail)
    {
        if (!this.stateManager.ChangeState(nextState, false))
        {
            if (onFail != null)
            {
                onFail();
            }
        }
    }

	#endregion

    #region emotion
    /// <summary>
    /// Zero stands for no current emotion state.
    /// </summary>
    public E_EMOTION_STATE GetEmotionState()
    {
        StateBase state = emotionManager.GetCurrentState();
        return (E_EMOTION_STATE)((state == null) ? 0 : state.ID);
    }
    #endregion

    #region animation
    
    /// <summary>
    /// Each listed emotion starts its own one-shot emotion state; other values leave the emotion
    /// state unchanged.
    /// </summary>
    public void ExpressEmotion(E_EMOTION_STATE emotionState, FacialExpressions facialExpr)
    {
        switch (emotionState)
        {
		    // ONCE
            case E_EMOTION_STATE.SMILE:
                emotionManager.ChangeState(new EmotionStateSmile(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
		    case E_EMOTION_STATE.JOY:
		        emotionManager.ChangeState(new EmotionStateJoy(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
		        break;
            case E_EMOTION_STATE.ANGRY:
                emotionManager.ChangeState(new EmotionStateAngry(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.SAD:
                emotionManager.ChangeState(new EmotionStateSad(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.CONFUSION:
                emotionManager.ChangeState(new EmotionStateConfusion(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.QUESTION:
                emotionManager.ChangeState(new EmotionStateQuestion(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.BORING:
                emotionManager.ChangeState(new EmotionStateBoring(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.PAIN:
                emotionManager.ChangeState(new EmotionStatePain(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.LONELINESS:
                emotionManager.ChangeState(new EmotionStateLoneliness(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.YES:
                emotionManager.ChangeState(new EmotionStateYes(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.NO:
                emotionManager.ChangeState(new EmotionStateNo(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.LAUGHTER:
                emotionManager.ChangeState(new EmotionStateLaughter(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.ROLLING:
                emotionManager.ChangeState(new EmotionStateRolling(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.KISS:
                emotionManager.ChangeState(new EmotionStateKiss(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.HANDKISS:
                emotionManager.ChangeState(new EmotionStateHandKiss(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.PRETTY:
                emotionManager.ChangeState(new EmotionStatePretty(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.GREETING:
                emotionManager.ChangeState(new EmotionStateGreeting(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.BOW:
                emotionManager.ChangeState(new EmotionStateBow(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.FRUSTRATION:
                emotionManager.ChangeState(new EmotionStateFrustration(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.SHY:
                emotionManager.ChangeState(new EmotionStateShy(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.THINK:
                emotionManager.ChangeState(new EmotionStateThink(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.TEASE:
                emotionManager.ChangeState(new EmotionStateTease(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.SCARE:
                emotionManager.ChangeState(new EmotionStateScare(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.SURPRISE:
                emotionManager.ChangeState(new EmotionStateSurprise(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.APPLAUD:
                emotionManager.ChangeState(new EmotionStateApplaud(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.APOLOGY:
                emotionManager.ChangeState(new EmotionStateApology(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.LOVE:
                emotionManager.ChangeState(new EmotionStateLove(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.LIMPID:
                emotionManager.ChangeState(new EmotionStateLimpid(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.SERIOUS:
                emotionManager.ChangeState(new EmotionStateSerious(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
            case E_EMOTION_STATE.GO:
                emotionManager.ChangeState(new EmotionStateGo(E_EMOTION_LOOP_TYPE.ONCE, 0.0f));
                break;
        }

        // The face is always updated: Undefined stops any expression, any other value plays it.
        if (facialExpr == FacialExpressions.Undefined)
            StopFacialExpression();
        else
            ChangeFacialExpression(facialExpr);
    }
	#endregion
	
	#region state_interface
	
	/// <summary>
	/// Turns toward a world point. When the character's indoor or outdoor side differs from the
	/// current scene's, the angle is set directly and completeHandler runs at once without a turn
	/// state. cancelHandler is never called on that branch.
	/// </summary>
	public void TurnTo(Vector3 targetPosition, Core.Action completeHandler = null, Core.Action cancelHandler = null)
	{
		float targetAngle = MathFunctions.GetTargetAngle( this,
													 MathFunctions.GetLogicPosByPhysicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), targetPosition));
		if (this.isOutdoor != ManagerBase<DataManager>.Instance.IsOutdoor())
		{
			// 턴을 무시하고 강제 이동한다.
			UpdateTargetAngle(targetPosition);
			ForceUpdatePhysics();

			if (completeHandler != null)
			{
				completeHandler();
			}
		}
		else
		{
			TurnTo(targetAngle, completeHandler, cancelHandler);
		}
	}
	
	/// <summary>
	/// Always resets into a fresh turn state, so a turn already running is replaced.
	/// </summary>
	public void TurnTo(float angle, Core.Action completeHandler = null, Core.Action cancelHandler = null)
	{
		ChangeState(new CharacterStateTurn(angle, completeHandler, cancelHandler), true);
	}
	
	/// <summary>
	/// Hides the body and each equipped part; empty sockets hold null and are skipped.
	/// </summary>
	public void Hide()
	{
		humanAnim.gameObject.SetActive(false);
		foreach(var pair in equippedResources)
		{
			if (pair.Value != null)
			{
				pair.Value.gameObject.SetActive(false);
			}
		}
	}
	
	public void Show()
	{
		humanAnim.gameObject.SetActive(true);
		foreach(var pair in equippedResources)
		{
			if (pair.Value != null)
			{
				pair.Value.gameObject.SetActive(true);
			}
		}
	}
	
	#endregion

	/// <summary>
	/// Caches the Bip001 child on first use and falls back to the character transform when the
	/// model has none.
	/// </summary>
	public Vector3 GetModelPosition()
	{
		// Find the cached model
		if (cachedBip == null)
		{
			cachedBip = GOHelper.FindChild(this.gameObject, "Bip001", false);
		}
		if (cachedBip != null)
		{
			// 캐릭터 기준 모델의 포지션이 캐릭터 로직 포지션 기준으로 -0.49 떨어져 있음.
			// 로직 포지션에 대한 물리 월드 포지션이 cachedTransform 에 설정 되어 있음.
			// 따라서 아래 같은 연산을 수행함.
			//   (캐릭터가 있는 물리 월드 좌표) + (캐릭터로 부터의 Offset)
			return cachedBip.transform.position - Vector3.up * 0.49f;
		}

		return this.transform.position;
	}

	/// <summary>
	/// Moves the logic position to where the animated model now stands, then stops animation and
	/// snaps physics without smoothing; the model must contain Bip001.
	/// </summary>
	public void SyncToModelTransform()
	{
		// Find the cached model
		if (cachedBip == null)
		{
			cachedBip = GOHelper.FindChild(this.gameObject, "Bip001", false);
		}

		// 캐릭터 기준 모델의 포지션이 캐릭터 로직 포지션 기준으로 -0.49 떨어져 있음.
		// 로직 포지션에 대한 물리 월드 포지션이 cachedTransform 에 설정 되어 있음.
		// 따라서 아래 같은 연산을 수행함.
		//   (캐릭터가 있는 물리 월드 좌표) + (캐릭터로 부터의 Offset)
		SetPosition( MathFunctions.GetLogicPosByPhysicPos(this.isOutdoor, 
		                                                  cachedBip.transform.position));
        StopAnim();
        UpdatePhysics(false);
	}

	/// <summary>
	/// Caches the neck bone on first use and falls back to the character transform.
	/// </summary>
	public Transform GetNeckTransform()
	{
		// Find the cached neck transform
		if (cachedNeck == null)
		{
			cachedNeck = GOHelper.FindChild(this.gameObject, "Bip001 Neck", false);
		}
		if (cachedNeck != null)
		{
			return cachedNeck.transform;
		}
		
		return this.transform;
	}
	
	#region override

	public override Vector3 GetCameraLookAtPosition()
	{
		return transform.position;
	}

	/// <summary>
	/// Aims at the top of the character rather than its feet.
	/// </summary>
	public override Vector3 GetTargetLookAtPosition()
	{
		return transform.position + new Vector3(0, characterSize, 0);
	}
	
	#endregion
	
	#region prop

	/// <summary>
	/// Prop currently occupied, with its world position and rotation recorded when it was taken.
	/// </summary>
	public TraitPropActionPoint occupyingProp = null;
	public Vector3 occupyingPropPosition;
	public Vector3 occupyingPropEulerAngles;
	
	/// <summary>
	/// Records the prop's transform at occupy time so IsPropTransformChanged can later detect that
	/// the prop moved, then asks the prop for the socket.
	/// </summary>
	public bool OccupyProp(TraitPropActionPoint traitActionPoint, Transform actionPoint)
	{
		occupyingProp = traitActionPoint;
		occupyingPropPosition = traitActionPoint.transform.position;
		occupyingPropEulerAngles = traitActionPoint.transform.eulerAngles;
		
		return occupyingProp.OccupySocket(this, actionPoint);
	}

	public void UnoccupyProp()
	{
		if (occupyingProp != null)
		{
			occupyingProp.UnoccupySocket(this);
			occupyingProp = null;
		}
	}
	
	public bool IsPropTransformChanged(TraitPropActionPoint traitActionPoint)
	{
		return (traitActionPoint.transform.position != occupyingPropPosition ||
				traitActionPoint.transform.eulerAngles != occupyingPropEulerAngles);
	}

	/// <summary>
	/// Pushes the light ratio to every VFXLight on this object and the glow ratio to its VFXGlow,
	/// if present.
	/// </summary>
	public virtual void ApplyLuminance(float pointLightValue, float glowValue)
	{
		VFXLight[] vfxLights = GetComponents<VFXLight>();
		if (vfxLights != null)
		{
			for (int i=0;i<vfxLights.Length;i++)
			{
				vfxLights[i].UpdateRatio(pointLightValue);
			}
		}
		VFXGlow vfxGlow = GetComponent<VFXGlow>();
		if (vfxGlow != null)
		{
			vfxGlow.UpdateRatio(glowValue);
		}
	}
	
	#endregion

	#region navigation
	
	/// <summary>
	/// Teleports to a logic position: any path move is cancelled with its callbacks, the state
	/// becomes idle, and the height comes from a ground raycast at the target.
	/// </summary>
	public void WarpTo(Vector2 targetLogicPos)
	{
		StopPathMove(false);
		if (GetCurrentCharacterState() != E_CHARACTER_STATE.IDLE)
		{
			ChangeState(new CharacterStateIdle(), false);
		}

		float targetHeight
			= MathFunctions.GetRaycastHeightByLogicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), targetLogicPos, LayerDef.maskForGroundHeight);

		SetPosition(targetLogicPos);
		SetHeight(targetHeight);
		ForceUpdatePhysics();
	}

	public bool IsPathRequested()
	{
		return pathRequested;
	}

	public bool IsManualSyncMoveMode()
	{
		return manualSyncMove;
	}

	/// <summary>
	/// Marks the move as manually synced until OnTargetReached or a failed path clears the flag.
	/// </summary>
	public void ManualSyncMoveTo(Vector3 targetPos, float stopDistance, Core.Action actionOnTargetReached)
	{
		manualSyncMove = true;
		MoveTo(targetPos, stopDistance, false, actionOnTargetReached, null);
	}

	/// <summary>
	/// Gets off the occupied prop, if any, and then runs actionHandler. Returns false only when the
	/// character is in a prop state that cannot be left yet; with MandatoryRelease, the start
	/// states of sitting, lying and playing are cut to idle instead. Sit, lie and play props end
	/// through their end state and run the handler afterwards.
	/// </summary>
	public bool ReleasePropAndDoAction(Vector3 targetPos, Core.Action actionHandler = null, ReleasePropOptions options = ReleasePropOptions.None)
	{
		bool sendSync = ((options & ReleasePropOptions.SendSync) != 0);
		bool mandatoryRelease = ((options & ReleasePropOptions.MandatoryRelease) != 0);
		bool fallOnGround = ((options & ReleasePropOptions.FallOnGround) != 0);

		GameObject actionHost = this.gameObject;
		// Without a prop the handler runs immediately in this frame.
		if (this.occupyingProp == null)
		{
			// Nothing to release
			if (actionHandler != null)
			{
				CallAfterReleasePropHandler(GOAction.New(actionHost).OnLive(actionHandler), false, fallOnGround);
			}
			return true;
		}

		E_CHARACTER_STATE currentState = GetCurrentCharacterState();
		// A state that is not attached to a prop needs no release animation, so the handler runs
		// directly in the else branch.
		if (CharacterHelper.IsPropAttachedState(currentState))
		{
			if (!CharacterHelper.IsPropAttachedFreeState(currentState))
			{
				if (mandatoryRelease)
				{
					switch (currentState)
					{
					case E_CHARACTER_STATE.SIT_START:
					case E_CHARACTER_STATE.LIE_START:
					case E_CHARACTER_STATE.PLAY_START:
						ChangeState(new CharacterStateIdle(), false);
						if (actionHandler != null)
						{
							CallAfterReleasePropHandler(GOAction.New(actionHost).OnLive(actionHandler), false, fallOnGround);
						}
						return true;
					}
				}
				return false;
			}

			// The end socket is chosen from the prop and the move target; in co-op the unsit is
			// sent with a new sync ID before the local end state starts.
			if (this.occupyingProp is TraitPropActionPointSit)
			{
				Transform targetSocket = occupyingProp.GetEndPoint(this, targetPos);
				if (sendSync && GameManager.CurrentMode == GameMode.CoOp)
				{
					var coopActor = GetComponent<CharacterNetSync>();
					NetworkHelper.P2P.SendUnsit(
						coopActor.NextSyncID(),
						this.occupyingProp.GetDirection(targetSocket));
				}
				var endSitState = new CharacterStateSitEnd(this.occupyingProp, targetSocket, () => {
					if (actionHandler != null)
					{
						CallAfterReleasePropHandler(GOAction.New(actionHost).OnLive(actionHandler), true, fallOnGround);
					}
				});
				ChangeState(endSitState, false);
			}
			else if (this.occupyingProp is TraitPropActionPointLie)
			{
				Transform targetSocket = occupyingProp.GetEndPoint(this, targetPos);
				if (sendSync && GameManager.CurrentMode == GameMode.CoOp)
				{
					var coopActor = GetComponent<CharacterNetSync>();
					NetworkHelper.P2P.SendUnlie(
						coopActor.NextSyncID(),
						this.occupyingProp.GetDirection(targetSocket));
				}
				ChangeState(new CharacterStateLieEnd(this.occupyingProp, targetSocket, () => {
					if (actionHandler != null)
					{
						CallAfterReleasePropHandler(GOAction.New(actionHost).OnLive(actionHandler), true, fallOnGround);
					}
				}), false);
			}
			else if (this.occupyingProp is TraitPropActionPointPlay)
			{
				// Play props are driven either by a single-actor component, ended through a state,
				// or by a multi-actor component stopped directly, which is tried second.
				Transform targetSocket = occupyingProp.GetEndPoint(this, targetPos);
				{
					var fxActor = occupyingProp.GetComponent<TraitPropFXActorPlay>();
					if (fxActor != null)
					{
						if (sendSync && GameManager.CurrentMode == GameMode.CoOp)
						{
							var coopActor = GetComponent<CharacterNetSync>();
							NetworkHelper.P2P.SendUnplay(
								coopActor.NextSyncID());
						}
						ChangeState(new CharacterStatePlayEnd(fxActor, targetSocket, () => {
							if (actionHandler != null)
							{
								CallAfterReleasePropHandler(GOAction.New(actionHost).OnLive(actionHandler), true, fallOnGround);
							}
						}), false);
						return true;
					}
				}
				{
					var fxActor = occupyingProp.GetComponent<TraitPropFXNActorPlay>();
					if (fxActor != null)
					{
						// An unplay message is sent only while the multi-actor play has not
						// already ended.
						if (fxActor.GetState() != TraitPropFXNActorPlay.NPlayState.End)
						{
							if (sendSync && GameManager.CurrentMode == GameMode.CoOp)
							{
								var coopActor = GetComponent<CharacterNetSync>();
								NetworkHelper.P2P.SendUnplay(
									coopActor.NextSyncID());
							}
						}
						fxActor.Stop(this, () => {
							if (actionHandler != null)
							{
								CallAfterReleasePropHandler(GOAction.New(actionHost).OnLive(actionHandler), true, fallOnGround);
							}
						});
						return true;
					}
				}
			}
		}
		else
		{
			if (actionHandler != null)
			{
				CallAfterReleasePropHandler(GOAction.New(actionHost).OnLive(actionHandler), false, fallOnGround);
			}
		}
		return true;
	}

	/// <summary>
	/// Runs the handler after leaving a prop. When it came from an end-state callback, it waits one
	/// frame in the TraitCoroutineQ queue first. With fallOnGround, mountable colliders of the
	/// object below are disabled while the handler runs, so the forced physics update drops the
	/// character to the ground beneath it.
	/// </summary>
	private void CallAfterReleasePropHandler(GOAction actionHandler, bool viaCoroutineQ, bool fallOnGround)
	{
		if (viaCoroutineQ)
		{
			var coroutineQ = GetComponent<TraitCoroutineQ>();
			coroutineQ.EnqueueFrameDelay(1);
			if (fallOnGround)
			{
				coroutineQ.Enqueue(() => {
					var grnd = GOHelper.DetectBelowObject(this.gameObject);
					if (grnd != null)
					{
						GOHelper.DisableMoutableColliders(grnd);
					}
					actionHandler.Do();
					if (grnd != null)
					{
						ForceUpdatePhysics();
						GOHelper.EnableMoutableColliders(grnd);
					}
				});
			}
			else
			{
				coroutineQ.Enqueue(() => {
					actionHandler.Do();
				});
			}
		}
		else
		{
			if (fallOnGround)
			{
				GameObject grnd = GOHelper.DetectBelowObject(this.gameObject);
				if (grnd != null)
				{
					GOHelper.DisableMoutableColliders(grnd);
				}
				actionHandler.Do();
				if (grnd != null)
				{
					ForceUpdatePhysics();
					GOHelper.EnableMoutableColliders(grnd);
				}
			}
			else
			{
				actionHandler.Do();
			}
		}
	}

	/// <summary>
	/// Public entry for path moves: both callbacks are wrapped in GOActions bound to this object,
	/// and the path request runs only inside the prop release handler. If release is refused, the
	/// cancel callback runs at once.
	/// </summary>
	public void MoveTo(Vector3 targetPos, float stopDistance, bool showMoveTarget, Core.Action actionOnTargetReached = null, Core.Action actionOnCanceled = null)
	{
		GOAction safeActionOnTargetReached = GOAction.New(this.gameObject).OnLive(actionOnTargetReached);
		GOAction safeActionOnCanceled = GOAction.New(this.gameObject).OnLive(actionOnCanceled);
		if (!ReleasePropAndDoAction(targetPos, () => {
				InternalMoveTo(targetPos, stopDistance, showMoveTarget, safeActionOnTargetReached, safeActionOnCanceled);
			}))
		{
			if (actionOnCanceled != null)
			{
				actionOnCanceled();
			}
		}
	}

	/// <summary>
	/// Starts a path request after superseding any previous one. Its cancel callback fires first,
	/// and the new callbacks replace it. A target already within stopDistance, measured in world
	/// space, counts as reached without a request.
	/// </summary>
	protected void InternalMoveTo(Vector3 targetPos, float stopDistance, bool showMoveTarget, GOAction actionOnTargetReached, GOAction actionOnCanceled)
	{
		if (pathCanceledAction != null)
		{
			pathCanceledAction.Do();
		}

		if (this is PlayerCharacter)
		{
			ManagerBase<UIManager>.Instance.ClearMoveTarget();
		}
		pathReachedAction = actionOnTargetReached;
		pathCanceledAction = actionOnCanceled;
		path = null;
	
        if (Vector3.Distance(transform.position, targetPos) <= stopDistance)
        {
            // Already in arrival point. just ignore.
            OnTargetReached();
            return;
        }
        
		Seeker seeker = GetComponent<Seeker>();
		pathTargetPosition
			= MathFunctions.GetLogicPosByPhysicPos( isOutdoor,
											   targetPos);
		// The Seeker gets tag 1 outdoors and 2 indoors, and logic x and y are passed as world x
		// and z with y zero.
		int tag = isOutdoor ? 1 : 2;
		seeker.StartPath( new Vector3(currentPosition.x, 0, currentPosition.y),
                          new Vector3(pathTargetPosition.x, 0, pathTargetPosition.y),
                          (p) => {
                           this.OnPathComplete(pathTargetPosition, p, stopDistance, showMoveTarget);
                          },
                          tag);
		// Stays true until OnPathComplete runs, which makes IsArrived report false meanwhile;
		// warped is cleared so this path can warp once.
		pathRequested = true;
		warped = false;
	}

	public void MoveTo(Vector3 targetPos, float stopDistance, Core.Action actionOnTargetReached = null, Core.Action actionOnCanceled = null)
	{
		MoveTo(targetPos, stopDistance, false, actionOnTargetReached, actionOnCanceled);
	}

	/// <summary>
	/// Converts GOAction callbacks to plain actions; a null GOAction turns into a no-op.
	/// </summary>
	public void MoveTo(Vector3 targetPos, float stopDistance, GOAction actionOnTargetReached, GOAction actionOnCanceled = null)
	{
		Core.Action actionOnReached = () => {
			if (actionOnTargetReached != null)
			{
				actionOnTargetReached.Do();
			}
		};
		Core.Action actionOnCancled = () => {
			if (actionOnCanceled != null)
			{
				actionOnCanceled.Do();
			}
		};
		MoveTo(
			targetPos,
			stopDistance,
			false,
			actionOnReached,
			actionOnCancled);
	}

	public void MoveTo(Vector3 targetPos, float stopDistance, CharacterState state)
	{
        MoveTo(targetPos, stopDistance, false, () => {
			ChangeState(state, false);
		}, null);
	}
	
	public void MoveTo(Vector3 targetPos)
	{
        MoveTo(targetPos, 0.0f, false, null, null);
	}

	/// <summary>
	/// After arriving, turns to the socket's yaw, or the opposite yaw when turnToBackward is set; a
	/// socket at 90 degrees gives 270.
	/// </summary>
	public void MoveToTransform(Transform socket, bool turnToBackward, Core.Action actionOnTargetReached, Core.Action actionOnCanceled = null)
	{
		MoveTo(socket.position, 0.0f, false, () => {
			ChangeState(new CharacterStateTurn( turnToBackward?(180.0f + socket.eulerAngles.y):(socket.eulerAngles.y), 
            actionOnTargetReached, 
            actionOnCanceled), false);
		}, actionOnCanceled);
	}

	public void MoveToTransform(Transform socket, bool turnToBackward, GOAction actionOnTargetReached, GOAction actionOnCanceled = null)
	{
		Core.Action onReached = () => {
			if (actionOnTargetReached != null) {
				actionOnTargetReached.Do();
			}
		};
		Core.Action onCanceled = () => {
			if (actionOnCanceled != null) {
				actionOnCanceled.Do();
			}
		};
		MoveTo(socket.position, 0.0f, false, () => {
			ChangeState(new CharacterStateTurn(
				turnToBackward ? (180.0f + socket.eulerAngles.y) : (socket.eulerAngles.y), 
				onReached, 
				onCanceled),
				false);
		}, onCanceled);
	}

	/// <summary>
	/// Same as MoveToTransform but with an explicit angle instead of a socket's yaw.
	/// </summary>
	public void MoveAndTurnToward(Vector3 position, float angle, bool turnToBackward = false,
		Core.Action actionOnTargetReached = null, Core.Action actionOnCanceled = null)
	{
		MoveTo(position, 0.0f, false, () => {
			ChangeState(new CharacterStateTurn(
				turnToBackward ? (180.0f + angle) : angle, 
				actionOnTargetReached, 
				actionOnCanceled), false);
		}, actionOnCanceled);
	}

	/// <summary>
	/// In Path mode returns the path's last point, whose x and y are logic coordinates since path
	/// stores height in z; otherwise the plain target.
	/// </summary>
	public Vector2 GetPathTargetPosition()
	{
		if (moveType != CharacterBase.MoveType.Path)
		{
			return this.targetPosition;
		}
		else
		{
			if (this.path != null && this.path.Count > 0)
			{
				return this.path[this.path.Count - 1];
			}
		}
		return this.targetPosition;
	}

	/// <summary>
	/// In Path mode returns the heading of the final path segment, from the second-to-last point or
	/// from the current position for a one-point path. Otherwise it returns the direction to the
	/// target when that is more than 0.01 away, and falls back to targetAngle.
	/// </summary>
	public float GetMoveTargetAngle()
	{
		if (moveType != CharacterBase.MoveType.Path)
		{
			if (Vector2.SqrMagnitude(this.currentPosition - this.targetPosition) > 0.0001f)
			{
				return MathFunctions.GetTargetAngle(this.currentPosition, this.targetPosition);
			}
		}
		else
		{
			if (this.path != null && this.path.Count > 0)
			{
				Vector2 targetPos = this.path[this.path.Count - 1];
				Vector2 nearTargetPos
					= this.path.Count > 1 ? (Vector2)this.path[this.path.Count - 2] : this.currentPosition;
				return MathFunctions.GetTargetAngle(nearTargetPos, targetPos);
			}
		}
		return this.targetAngle;
	}

	protected virtual void OnPathNotFound(Vector2 requestedTargetPos) {}

	/// <summary>
	/// Seeker callback. A failed path clears the request and fires and clears the cancel callback.
	/// A usable one is copied into logic space with ground heights, given remaining distances to
	/// its end, and handed to FollowPath by switching to Path mode.
	/// </summary>
	private void OnPathComplete(Vector2 requestedTargetPos, Pathfinding.Path p, float stopDistance, bool showMoveTarget)
	{
		pathRequested = false;
		if (p.error)
		{
			manualSyncMove = false;
			if (showMoveTarget)
			{
				ManagerBase<UIManager>.Instance.ClearMoveTarget();
			}
			if (pathCanceledAction != null)
			{
				pathCanceledAction.Do();
			}
			pathCanceledAction = pathReachedAction = null;
            OnPathNotFound(requestedTargetPos);
			return;
		}
	
		// Get the path target position
		if (showMoveTarget)
		{
			Vector3 lastPathPos = p.vectorPath[p.vectorPath.Count - 1];
			float height
				= MathFunctions.GetRaycastHeightByLogicPos( isOutdoor,
												   new Vector2(lastPathPos.x, lastPathPos.z),
												   LayerDef.maskForTouchMove);
			ManagerBase<UIManager>.Instance.SetMoveTarget(
				new Vector3(lastPathPos.x, height, lastPathPos.z), Vector3.up);
		}
		
		// Check degenerate path cases.
		if (p.vectorPath.Count == 0)
		{
			OnTargetReached();
			return;
		}

		// A path whose first and last points are within 0.01 of each other counts as already
		// reached.
		if (p.vectorPath.Count >= 2)
		{
			if (Vector3.SqrMagnitude(p.vectorPath[0] - p.vectorPath[p.vectorPath.Count - 1]) < 0.0001f)
			{
				OnTargetReached();
				return;
			}
		}

		// Now we familiar with the target position
		moveType = CharacterBase.MoveType.Path;

		// Copy the path if the request is not canceled
		this.path = new List<Vector3>(p.vectorPath.Count);
		this.pathDistancesToTarget = new List<float>(p.vectorPath.Count);			
		this.currentWaypointIndex = 0;
		this.targetReached = false;
		
		// Fill the path.
		foreach (Vector3 v in p.vectorPath)
		{
			// Pathfinding works in world x and z, which become logic x and y here, with the ground
			// height stored in z.
			float px = v.x;
			float py = v.z;
			float height
				= MathFunctions.GetRaycastHeightByLogicPos( isOutdoor,
												   new Vector2(px, py),
												   LayerDef.maskForTouchMove);
			this.path.Add(new Vector3(px, py, height));
			this.pathDistancesToTarget.Add(0);
		}
		
		// Prepare the path
		float distanceToEnd = 0.0f;
		// Walks the path backwards summing segment lengths, so each entry holds the distance from
		// that point to the end; points (0,0), (3,0), (3,4) give 7, 4 and 0.
		Vector2 lastPos = this.path[this.path.Count - 1];
		for (int i = this.path.Count - 1; i >= 0; i--)
		{
			Vector2 currPos = this.path[i];
			distanceToEnd += Vector2.Distance(lastPos, currPos);
			this.pathDistancesToTarget[i] = distanceToEnd;
			lastPos = currPos;
		}
		
		pathStopAtDistance = stopDistance;
        // A stop distance as long as the whole path would end the move before it starts, so it is
        // reduced to the path length minus collisionSpace.
        if (pathStopAtDistance >= distanceToEnd)
        {
            pathStopAtDistance = distanceToEnd - collisionSpace;
        }

        // Aims first at the path's first point before FollowPath takes over steering.
        this.UpdateTargetPosition(new Vector2(this.path[0].x, this.path[0].y));

        // Exit first idle state to being able to move.
        E_CHARACTER_STATE currentState = this.GetCurrentCharacterState();
        if (currentState != E_CHARACTER_STATE.IDLE)
        {
            
            this.ChangeState(new CharacterStateIdle(), false);
        }
	}
	
	/// <summary>
	/// Stops, leaves Path mode, and fires the reached callback once; both callbacks are cleared so
	/// neither can run again for this move.
	/// </summary>
	protected virtual void OnTargetReached()
	{
		manualSyncMove = false;
		StopMove(false);
		OnStopPathMove();
		if (pathReachedAction != null)
		{
			pathReachedAction.Do();
		}
		pathCanceledAction = pathReachedAction = null;
	}
	
	/// <summary>
	/// Fires and clears the cancel callback; StopPathMove and WarpTo reach it through StopPathMove.
	/// </summary>
	protected virtual void OnTargetCanceled()
	{
		if (pathCanceledAction != null)
		{
			pathCanceledAction.Do();
		}
		pathCanceledAction = pathReachedAction = null;
	}

	/// <summary>
	/// Distance from the current position to the next waypoint plus that waypoint's precomputed
	/// remaining distance; 0 when there is no path.
	/// </summary>
	public float GetRemainingPathDistance()
	{
		if (path == null || path.Count == 0)
		{
			return 0.0f;
		}
		return pathDistancesToTarget[currentWaypointIndex] + Vector2.Distance(currentPosition, path[currentWaypointIndex]);
	}

	/// <summary>
	/// Per-frame path steering: picks the current waypoint, sets the look-ahead point as target,
	/// applies the stop distance, and returns the remaining distance, or 0 once the end is reached
	/// and OnTargetReached has fired once.
	/// </summary>
	private float StepForwardTargetAlongPath(Vector2 currentPosition)
	{
		if (path == null || path.Count == 0)
		{
			return 0.0f;
		}
		
		// A single-point path gets the current position inserted in front so there is a segment to
		// steer along.
		if (path.Count == 1)
		{
			path.Insert(0, currentPosition);
			pathDistancesToTarget.Insert(0, Vector3.Distance(currentPosition, path[0]));
		}

		// The index is kept between 1 and the last point so a previous point always exists for the
		// current segment.
		if (currentWaypointIndex >= path.Count)
		{
			currentWaypointIndex = path.Count - 1;
		}

		if (currentWaypointIndex < 1)
		{
			currentWaypointIndex = 1;
		}

		// Skips every waypoint already closer than pickNextWaypointDist, stopping at the last one,
		// and records where and when the last waypoint was passed.
		while (true)
		{
			if (currentWaypointIndex < path.Count - 1)
			{
				float distanceToPath = Vector2.Distance(path[currentWaypointIndex], currentPosition);
				if (distanceToPath < pickNextWaypointDist)
				{
                    lastFoundWaypointPosition = currentPosition;
					lastFoundWaypointTime = Time.time;
					currentWaypointIndex++;
				}
				else
				{
					break;
				}
			}
			else
			{
				break;
			}
		}

        bool reachEndByStopDistance = false;
		Vector2 prevPoint = path[currentWaypointIndex - 1];
		Vector2 currPoint = path[currentWaypointIndex];

		Vector2 targetPosition = CalculateNextPathTargetPoint(currentPosition,prevPoint,currPoint);

		float distanceToEnd = pathDistancesToTarget[currentWaypointIndex] + Vector2.Distance(currentPosition, targetPosition);
		// When the remaining distance falls below pathStopAtDistance, the target is pulled back
		// from the waypoint toward the character by the difference, so the character stops short
		// of the end.
		if (distanceToEnd < pathStopAtDistance)
		{
			float diff = pathStopAtDistance - distanceToEnd;
			targetPosition = (Vector2)path[currentWaypointIndex] + (currentPosition - (Vector2)path[currentWaypointIndex]).normalized * diff;
			reachEndByStopDistance = true;
		}
		
		UpdateTargetPosition(targetPosition);
		
        Vector2 targetPositionDiff = targetPosition - currentPosition;
        float distance = targetPositionDiff.magnitude;
        // The end counts as reached when the target is within endReachedDistance, either on the
        // final segment or after the stop distance pulled it back.
        if ((reachEndByStopDistance && distance <= endReachedDistance) ||
            (currentWaypointIndex == path.Count - 1 && distance <= endReachedDistance))
        {
            if (targetReached == false)
            {
                targetReached = true;
                OnTargetReached();
            }
			return 0.0f;
		}

		// Remaining distance beyond the stop distance, floored at 0; this becomes distanceToTarget
		// and distanceToStop for the frame.
		float distanceToEnd2 = Mathf.Max(pathDistancesToTarget[currentWaypointIndex] + Vector2.Distance(path[currentWaypointIndex], currentPosition) - pathStopAtDistance, 0);
		if (distanceToEnd2 <= endReachedDistance)
		{
			if (targetReached == false)
			{
				targetReached = true;
				OnTargetReached();
			}
			return 0.0f;
		}
		else
		{
			return distanceToEnd2;
		}
	}

	/// <summary>
	/// Returns a point on segment a–b ahead of p's projection. The look-ahead is forwardLook minus
	/// p's distance from the line, so drifting off the path steers back sooner. With a=(0,0),
	/// b=(4,0), a factor of 0.25 and p 0.5 off the line, the look-ahead is 0.5 and the result (1.5,
	/// 0).
	/// </summary>
	protected Vector2 CalculateNextPathTargetPoint(Vector2 p, Vector2 a, Vector2 b)
	{
		Vector2 ab = b - a;
		float magnitudeAB = ab.magnitude;
		if (magnitudeAB == 0.0f)
		{
			return a;
		}
		float p1 = Mathf.Clamp01(MathFunctions.GetNearestPointFactor(a, b, p));
		Vector2 closestPointOnPath = ab * p1 + a;
		float distanceToPath = (closestPointOnPath - p).magnitude;
		float forwardLookClamped = Mathf.Clamp(forwardLook - distanceToPath, 0, forwardLook);
		float forwardLookDistance = forwardLookClamped / magnitudeAB;
		forwardLookDistance = Mathf.Clamp(forwardLookDistance + p1 , 0, 1);
		return ab * forwardLookDistance + a;
	}

	/// <summary>
	/// Called per frame in Path mode: stops a stray move when there is no path, and steers only in
	/// walk, run, idle or train-boarding states. It returns true when it updated the path target.
	/// </summary>
	protected bool FollowPath(float deltaTime)
	{	
		if (path == null || path.Count == 0)
		{
			if (distanceToStop > 0.0001f)
			{
				StopMove(false);
			}
			return false;
		}
		
		E_CHARACTER_STATE state = GetCurrentCharacterState();
		if (state != E_CHARACTER_STATE.WALK &&
		    state != E_CHARACTER_STATE.RUN &&
		    state != E_CHARACTER_STATE.IDLE &&
		    state != E_CHARACTER_STATE.TRAIN_GET_ON)
		{
			return false;
		}

		// An off-screen character may jump ahead on its path so it reaches the visible area
		// without walking the hidden part.
		if (CanWarpAlongPath())
		{
			WarpAlongPath();
		}
		
		distanceToTarget = distanceToStop = StepForwardTargetAlongPath(currentPosition);
		return true;
	}

    /// <summary>
    /// Warping is allowed only when enabled, when the character is not visible, and when the path's
    /// end is on screen.
    /// </summary>
    private bool CanWarpAlongPath()
    {
        if (!this.canWarpAlongPath)
        {
            return false;
        }

        if (IsVisible())
        {
            return false;
        }

        Vector3 worldPhysPos = MathFunctions.GetRayCastPhysicPosByLogicPos(
            ManagerBase<DataManager>.Instance.IsOutdoor(), 
            path[path.Count - 1], 
            LayerDef.maskForGroundHeight);

        if (!GUIUtil.IsInScreen(
            ManagerBase<WidgetManager>.Instance.GetWidth(),
            ManagerBase<WidgetManager>.Instance.GetHeight(),
            worldPhysPos))
        {
            return false;
        }
        
        return true;
    }


	/// <summary>
	/// Runs at most once per path. It finds the first waypoint from the current one whose ground
	/// point is on screen and places the character at the waypoint just before it. Since
	/// CanWarpAlongPath required the end to be on screen, the search stops at the last point at the
	/// latest.
	/// </summary>
	private void WarpAlongPath()
    {
		if (warped)
		{
			return;
		}

		int indexToGo = 0;
        indexToGo = this.currentWaypointIndex;
		while (indexToGo < path.Count)
		{
			Vector3 worldPysPos
				= MathFunctions.GetRayCastPhysicPosByLogicPos( ManagerBase<DataManager>.Instance.IsOutdoor(),
													  path[indexToGo],
													  LayerDef.maskForGroundHeight);
			if (GUIUtil.IsInScreen( ManagerBase<WidgetManager>.Instance.GetWidth(),
                                    ManagerBase<WidgetManager>.Instance.GetHeight(),
									worldPysPos))
			{
				break;
			}
			indexToGo++;
		}

		// move to new one.
		if (indexToGo > 0 && 
            this.currentWaypointIndex < indexToGo)
		{
			// The character is placed on the last waypoint before the first visible one.
			this.currentWaypointIndex = indexToGo - 1;

			Vector2 next_target_pos = path[this.currentWaypointIndex];

			// 한 타일 앞으로 고정시킨다. 외부가 조건이 불충분하기 때문에 외부에만 해당되는 것은 고려하지 않는다.
			// 단 3x3 블록 3개가 연결된 알맹이 틀로 구성된 건물이라면 외곽만 외부로 취급하도록 한다.
			// 아쉽게도 타일 문제가 해결되지 않았기 때문에 타일 중앙을 기준으로 타원 충돌 체크를 했을때,(점프한 직후)
			// 이전 타일도 유효한 타일에 들어가게 되었다.

			// 1칸 open 실내
			if (this.currentWaypointIndex > 0)
			{
				Vector2 prev_target_pos
					= path[this.currentWaypointIndex - 1];

				// Midpoint between that waypoint and the previous one; it is used instead when its
				// own ground point is off screen.
				Vector2 inside_pos
					= prev_target_pos +
					((Vector2)(path[this.currentWaypointIndex]-path[this.currentWaypointIndex-1])).normalized *
					Vector2.Distance( path[this.currentWaypointIndex],
                                      path[this.currentWaypointIndex-1]) / 2;

				Vector3 worldPyPos
					= MathFunctions.GetRayCastPhysicPosByLogicPos( ManagerBase<DataManager>.Instance.IsOutdoor(),
																	inside_pos,
                                                                    LayerDef.maskForGround);

				if (!GUIUtil.IsInScreen(
                            ManagerBase<WidgetManager>.Instance.GetWidth(),
                            ManagerBase<WidgetManager>.Instance.GetHeight(),
                            worldPyPos))
				{
					next_target_pos = inside_pos;
				}
			}

			SetPosition(next_target_pos);

			float new_height
				= MathFunctions.GetRaycastHeightByLogicPos( ManagerBase<DataManager>.Instance.IsOutdoor(),
													   next_target_pos,
												   LayerDef.maskForGroundHeight);
			SetHeight(new_height);
			ForceUpdatePhysics();
		}
		warped = true;
	}

	/// <summary>
	/// Switches to waypoint movement and restarts playback from the first point.
	/// </summary>
	private void SetWaypointMoveType(List<Vector3> waypoints, float speed)
	{
		this.waypoints = waypoints;
		this.moveType = MoveType.Waypoint;
		this.waypointSpeed = speed;
		this.waypointTimer = 0;
	}

	public virtual bool HasWaypoints()
	{
		return false;
	}

	/// <summary>
	/// Returns the first waypoint, or the zero vector when no list exists.
	/// </summary>
	protected Vector3 GetStartWaypoint()
	{
		if (this.waypoints == null)
		{
			return Vector3.zero;
		}
		return this.waypoints[0];
	}

	/// <summary>
	/// Advances waypoint playback while the character is idle or moving and close to its current
	/// target. Returns true whenever waypoints exist, even when the state did not allow an update.
	/// </summary>
	public bool UpdateWaypoint(float deltaTime)
	{
		if (this.waypoints != null && this.waypoints.Count > 0)
		{
			E_CHARACTER_STATE state = GetCurrentCharacterState();
			if (state == E_CHARACTER_STATE.IDLE ||
			    state == E_CHARACTER_STATE.WALK ||
			    state == E_CHARACTER_STATE.RUN ||
			    state == E_CHARACTER_STATE.TRAIN_GET_ON)
			{
				// The timer advances only when within 4 units of the current target or stopped, so
				// playback waits for a character that falls behind.
				if (this.DistanceToTarget < 4.0f || 
                    this.DistanceToStop <= 0.0001f)
				{
					waypointTimer += deltaTime * waypointSpeed;
					Vector3 ret = MathFunctions.CalculateSimpleWaypoint(
						this.waypoints,
						this.waypoints.Count,
						waypointTimer,
						this.waypointPlayMode == WaypointPlayMode.Loop);

					float distance = Vector2.Distance(this.currentPosition, 
                                                      new Vector2(ret.x,  ret.y));
					// A sampled point more than 5 away is jumped to along with its height; more
					// than 0.5 away becomes the new move target; closer points change nothing.
					if (distance > 5.0f)
					{
						this.SetPosition(new Vector2(ret.x, ret.y)); 
						this.SetHeight(ret.z);
					}
					else if (distance > 0.5f)
					{
						this.UpdateTargetPosition(new Vector2(ret.x, ret.y));
					}
				}
			}
			return true;
		}
		return false;
	}

	#endregion

	#region resource
    /// <summary>
    /// True when any socket in the mask still has a queued load.
    /// </summary>
    private bool IsPartLoadingScheduled(Socket socket)
    {
        return (DelayedSockets & socket) != Socket.Undefined;
    }

    /// <summary>
    /// Scheduler callback with the loaded socket in userData. The socket's loaded bit is set first
    /// so the replayed ChangeParts or ChangeSocketItem applies the stored request instead of
    /// queueing it again. The delayed bit and entry are cleared only after the replay.
    /// </summary>
    public void OnLoadScheduledResource(object userData)
    {
        Socket socket = (Socket)userData;

        LoadedSockets |= socket;

        if (socket == Socket.HeadAcc)
        {
            this.ChangeSocketItem(
                Socket.HeadAcc,
                delayedResources[Socket.HeadAcc].equipmentRef,
                false);
        }
        else if (socket == Socket.BodyAcc)
        {
            this.ChangeSocketItem(
                Socket.BodyAcc,
                delayedResources[Socket.BodyAcc].equipmentRef,
                false);
        }
        else if (socket == Socket.Hair)
        {
            var part = delayedResources[Socket.Hair];
            this.ChangeParts(Socket.Hair,
                             part.equipmentRef,
                             part.color1,
                             part.color2,
                             part.color3,
                             part.rimColor,
                             part.rimPower,
                             part.animSet,
                             false, 
                             false);
        }
        else if (socket == Socket.Face)
        {
            var part = delayedResources[Socket.Face];
            this.ChangeParts(Socket.Face,
                             part.equipmentRef,
                             part.color1,
                             part.color2,
                             part.color3,
                             part.rimColor,
                             part.rimPower,
                             part.animSet, 
                             false, 
                             false);
        }
        else if (socket == Socket.Body)
        {
            var part = delayedResources[Socket.Body];
            this.ChangeParts(Socket.Body,
                             part.equipmentRef,
                             part.color1,
                             part.color2,
                             part.color3,
                             part.rimColor,
                             part.rimPower,
                             part.animSet, 
                             false, 
                             false);
        }
        else if ((socket & (Socket.RightHand | Socket.LeftHand)) != 0)
        {
            // Both hands share one callback: whichever hand arrives, every hand that still has a
            // queued item is replayed.
            if ((DelayedSockets & Socket.LeftHand) != 0)
            {
                this.ChangeSocketItem(
                    Socket.LeftHand,
                    delayedResources[Socket.LeftHand].equipmentRef,
                    false);
            }
            if ((DelayedSockets & Socket.RightHand) != 0)
            {
                this.ChangeSocketItem(
                    Socket.RightHand,
                    delayedResources[Socket.RightHand].equipmentRef,
                    false);
            }
        }
        // Remove Queue
        DelayedSockets &= ~socket;
        // A later request for this socket now goes straight through, since its loaded bit is set.
        delayedResources.Remove(socket);

		// Restores renderer-based culling, which InitDefaultPart and UnequipResource set to
		// always-animate.
		if (humanAnim != null)
		{
			humanAnim.cullingType = AnimationCullingType.BasedOnRenderers;
		}
    }

    /// <summary>
    /// Builds the default body for a male or female "human" skeleton and binds it to the shared
    /// bones. Any other bone type or gender gets none, and a loaded Body part later replaces it in
    /// OnSetupPartResource.
    /// </summary>
    private void InitDefaultPart()
    {
        if (Gender == Gender.Undefined || Gender == Gender.Both)
        {
            return;
        }

        if (BoneName != "human")
        {
            return;
        }

        partsDefault = ResourceHelper.CreateDefaultCharacterPart(Gender);
        if (partsDefault != null)
        {
            partsDefault.transform.parent = RootBone.parent;
            partsDefault.transform.localPosition = Vector3.zero;
            partsDefault.transform.localEulerAngles = Vector3.zero;
            partsDefault.transform.localScale = Vector3.one;
			
			traitVisible = partsDefault.GetComponentInChildren<TraitVisibility>();
			// Animation runs even when no renderer is visible, until a scheduled part arrives and
			// OnLoadScheduledResource restores renderer culling.
			humanAnim.cullingType = AnimationCullingType.AlwaysAnimate;
            ShareBones(partsDefault);
            ResetAnim();
        }
    }

	/// <summary>
	/// Replaces the skeleton with a fresh root named after boneName and a Bip001 copied from the
	/// "Bone_" prefab, then rebuilds sockets. The old root's and Bip001's local position and
	/// rotation are carried over so a rebuild does not move the model.
	/// </summary>
	public void InitBones(string boneName, Gender gender)
	{
		this.Gender = gender;

		// to avoid changes about local transform
		Vector3 rootLocalPosition = Vector3.zero;
		Quaternion rootLocalRotation = Quaternion.identity;

		Vector3 bipLocalPosition = Vector3.zero;
		Quaternion bipLocalRotation = Quaternion.identity;

		if (RootBone != null)
		{
			rootLocalPosition = RootBone.localPosition;
			rootLocalRotation = RootBone.localRotation;

			Transform bipTransform = RootBone.Find("Bip001");
			bipLocalPosition = bipTransform.localPosition;
			bipLocalRotation = bipTransform.localRotation;

            // Part objects are bound to the old bones, so they are destroyed with the old root.
            foreach (var pair in equippedResources)
            {
                if (pair.Value != null &&
                    pair.Value.gameObject != null)
                {
                    Destroy(pair.Value.gameObject);
                }
            }

			Destroy(RootBone.gameObject);   // destory cached root bone
		}

		GameObject rootObject = new GameObject(boneName);
		rootObject.transform.parent = this.transform;
		rootObject.transform.localPosition = rootLocalPosition;
		rootObject.transform.localRotation = rootLocalRotation;

		BoneName = boneName;
		RootBone = rootObject.transform;

		GameObject boneObject
			= ResourceHelper.LoadPrefab(E_BUNDLE_TYPE.CharacterAnimation,
										-1,
										"Bone_" + boneName);
		GameObject bip001= (GameObject)GameObject.Instantiate(boneObject.transform.Find("Bip001").gameObject);
		bip001.name = "Bip001";		
		bip001.transform.parent = RootBone;
		bip001.transform.localPosition = bipLocalPosition;
		bip001.transform.localRotation = bipLocalRotation;

		// Cleared so the next InitAnimation fetches the Animation from the new root bone.
		humanAnim = null;

		InitSockets();
	}

	/// <summary>
	/// Maps sockets to bones by name suffix under Bip001: Head and Spine1 also get colliders, the
	/// calves get colliders only, and the hands become hand sockets. Each socket must match exactly
	/// one bone, since Add throws on a repeat.
	/// </summary>
	private void InitSockets()
	{
        this.sockets.Clear();
		
		Transform[] foundTransforms = RootBone.GetComponentsInChildren<Transform>();
		foreach (Transform t in foundTransforms)
		{
			if (!t.name.StartsWith("Bip001 "))
				continue;
			
			if (t.name.EndsWith("Head"))
			{
				this.sockets.Add(Socket.HeadAcc, t);
				CharacterHelper.AddSphereCollider(t,
                                                  new Vector3(-0.34f, 0.0f, 0.0f),
                                                  sphereCastRadius);
			}
			else if (t.name.EndsWith("Spine1"))
			{
				this.sockets.Add(Socket.BodyAcc, t);
				CharacterHelper.AddCapsuleCollider(t, 0.35f, 1.0f, 0);
			}
			else if (t.name.EndsWith("Calf"))
			{
				CharacterHelper.AddSphereCollider(t, Vector3.zero, 0.15f);
			}
			else if (t.name.EndsWith("L Hand"))
			{
				this.sockets.Add(Socket.LeftHand, t);
			}
			else if (t.name.EndsWith("R Hand"))
			{
				this.sockets.Add(Socket.RightHand, t);
			}
		}

        // Every socket starts empty so later indexer reads return null rather than throwing.
        this.equippedResources.Clear();

        this.equippedResources.Add(Socket.Hair, null);
        this.equippedResources.Add(Socket.Face, null);
        this.equippedResources.Add(Socket.Body, null);
        this.equippedResources.Add(Socket.HeadAcc, null);
        this.equippedResources.Add(Socket.BodyAcc, null);
        this.equippedResources.Add(Socket.LeftHand, null);
        this.equippedResources.Add(Socket.RightHand, null);
	}

	/// <summary>
	/// Rebinds every skinned mesh in the part to the character's own bones by name, so the part
	/// follows the shared skeleton animation. It uses the renderer's own bone list for generic
	/// models and the SkinnedMeshBones name list when present. A missing bone leaves a null slot
	/// and a warning.
	/// </summary>
	public void ShareBones(GameObject part)
	{
		SkinnedMeshRenderer[] renderers = part.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		
		if (renderers == null)
		{
			UnityEngine.Debug.LogWarning("No Skinned Mesh Renderer");
			return;
		}
		
		for (int i = 0; i < renderers.Length; i++)
		{
			SkinnedMeshRenderer renderer = renderers[i];
			
			// reference the local bones
			SkinnedMeshBones map 
				= renderer.GetComponent(typeof(SkinnedMeshBones)) as SkinnedMeshBones;
			
			Transform[] newBones = null;
			if (map == null)  // generic exported model    
			{
				Transform[] bones = renderer.bones;
				newBones = new Transform[bones.Length];
				for (int j = 0; j < bones.Length; j++)
				{
					if (bones[j] == null)
						continue;
					
					GameObject theBone
						= GOHelper.FindChild(RootBone.gameObject, bones[j].name, false);
					if (theBone == null)
					{
						DCon.LogWarning("Cannot found bone: {0} @{1}", bones[j].name, gameObject.name);
					}
					else
					{
						newBones[j] = theBone.transform;
					}
				}
				
				// animation only used for bone sharing
				Animation anim = part.GetComponent<Animation>();
				// The part's own Animation is disabled so it does not fight the shared skeleton.
				anim.enabled = false;
			}
			else  // optimized bone map
			{
				renderer.rootBone
					= GOHelper.FindChild(RootBone.gameObject, map.rootBone, false).transform;
				
				newBones = new Transform[map.bones.Length];
				
				for (int k = 0; k < map.bones.Length; k++)
				{
					string bone = map.bones[k];
					
					GameObject theBone = GOHelper.FindChild(RootBone.gameObject, bone, false);
					if (theBone == null)
					{
						DCon.LogWarning("Cannot found bone: {0} @{1}", bone, gameObject.name);
					}					
					else
					{
						newBones[k] = theBone.transform;
					}
				}
			}
			
			// assign the shared bones    
			renderer.bones = newBones;
			
			// also set the root bone - we really need to do this better
			if (renderer.rootBone != null)
			{
				// The root bone is remapped by name to the character's copy.
				renderer.rootBone = GOHelper.FindChild(
                    RootBone.gameObject,
                    renderer.rootBone.name,
                    false).transform;
			}
			else
			{
				DCon.LogWarning("rootBone is null: " + name);
			}
		}
	}

	public TraitVisibility GetVisibility()
	{
		return this.traitVisible;
	}

	/// <summary>
	/// The dictionary indexer throws for a socket InitSockets did not find.
	/// </summary>
	public Transform GetSocket(Socket socketType)
	{
        return this.sockets[socketType];
    }

	/// <summary>
	/// Equips or clears an item on a bone socket. Until the socket is loaded, the request is
	/// queued; afterwards the old item is freed, a proxy is created under the socket and loaded,
	/// and the anim sets are swapped. Re-equipping the same item only raises equipCount. A hand
	/// with equipCount 2 unequipped once keeps the item at count 1.
	/// </summary>
	public void ChangeSocketItem(
        Socket socketType,
        Equipment equipmentRef,
        bool playAnim)
	{
        // A socket already pending only has its queued request overwritten, so only the latest
        // request is applied on load.
        if ((LoadedSockets & socketType) == 0)
        {
            bool onceDelayed = (DelayedSockets & socketType) != 0;
            if (onceDelayed)
            {
                var part = delayedResources[socketType];
                part.equipmentRef = equipmentRef;
                part.animSet = (equipmentRef != null) ?
                                    equipmentRef.AnimSet :
                                    string.Empty;
            }
            else
            {
                DelayedSockets |= socketType;
                delayedResources.Add(socketType, new DelayedEquipment {
                    equipmentRef = equipmentRef,
                    animSet = (equipmentRef != null) ?
                                equipmentRef.AnimSet :
                                string.Empty,
                });
                ResourceManager.Instance.AddToScheduler(this,
                                                        this.gameObject,
                                                        this.traitVisible,
                                                        socketType,
                                                        this.ImmediatePartsLoading ?
                                                        ResourceManager.SchedulePolicy.None :
                                                        ResourceManager.SchedulePolicy.Default);
            }
            return;
        }

		if (equipmentRef != null &&
            equippedResources[socketType] != null &&
            equippedResources[socketType].name == equipmentRef.Name)
		{
            equippedResources[socketType].equipCount++;
		}
		else
		{
            // Remove legacy equipment resource
            EquipmentResource oldResource = equippedResources[socketType];
            if (oldResource != null)
            {
                if (socketType == Socket.LeftHand ||
                    socketType == Socket.RightHand)
                {
                    if (equippedResources[socketType] != null &&
                        equippedResources[socketType].equipCount > 1)
                    {
                        equippedResources[socketType].equipCount--;
                        return;
                    }
                }
                this.UnequipResource(oldResource);
                equippedResources[socketType] = null;
            }

            GameObject resourceProxy = null;
            EquipmentResource newResource = null;
            if (equipmentRef != null)
			{
				resourceProxy = new GameObject("ItemProxy");
				resourceProxy.transform.parent = this.sockets[socketType].transform;
				resourceProxy.transform.ResetLocal();

                newResource = new EquipmentResource(equipmentRef) {
                    gameObject = resourceProxy
                };
				this.SetEquipmentResource(socketType, newResource);

                // Items whose ID is listed are loaded without tinting.
                bool decideTinted = true;
                switch (equipmentRef.ID)
                {
                // fiser dog already has it's color
                case 21014:
                case 21015:
                case 21016:
                case 21017:
                case 21018:
                case 21019:

                // non-biped character already has it's color
                case 21001:
                case 21002:
                case 22002:
                	decideTinted = false;
                	break;
				}
				GOHelper.GetComponent<CharacterPartProxy>(resourceProxy).Load(
                    equipmentRef,
                    decideTinted);
			}

            // Removing head wear can change which hair variant fits, so the hair is checked again.
            if (socketType == Socket.HeadAcc && equipmentRef == null)
            {
                this.CheckHairType();
            }

            // Change animset for equipment
            this.ChangeEquipmentAnimSet(
                socketType,
                oldResource,
                newResource);

            // Hand changes play an equip or release state depending on whether an item was placed;
            // other sockets play the part-change state.
            if (playAnim)
            {
                if (socketType == Socket.LeftHand ||
                    socketType == Socket.RightHand)
                {
                    if (resourceProxy != null)
                    {
                        stateManager.ChangeState(new CharacterStateEquip(), false);
                    }
                    else
                    {
                        stateManager.ChangeState(new CharacterStateEquipRelease(), false);
                    }
                }
                else
                {
                    stateManager.ChangeState(new CharacterStateChangePart(), false);
                }
            }
		}
	}

	/// <summary>
	/// Replaces a body part such as hair, face or body with new colors. It queues the change like
	/// ChangeSocketItem until the socket is loaded, and skips an identical part unless forceReload
	/// is set. CheckHairType uses forceReload to rebuild hair with the same name and colors.
	/// </summary>
	public void ChangeParts(Socket socketType, Equipment equipmentRef,
                            Color color1, Color color2, Color color3,
                            Color rimColor, float rimPower,
							string animSet, bool playAnim,
							bool forceReload = false)
	{
        // Set even when only queueing, so Update runs the one-time spawn step.
        Spawned = true;
        if ((LoadedSockets & socketType) == 0)
        {
            bool onceDelayed = (DelayedSockets & socketType) != 0;
            if (onceDelayed)
            {
                var part = delayedResources[socketType];
                part.equipmentRef = equipmentRef;
                part.animSet = animSet;
                part.color1 = color1;
                part.color2 = color2;
                part.color3 = color3;
                part.rimColor = rimColor;
                part.rimPower = rimPower;
            }
            else
            {
                DelayedSockets |= socketType;
                delayedResources.Add(socketType, new DelayedEquipment {
                    equipmentRef = equipmentRef,
                    animSet = animSet,
                    color1 = color1,
                    color2 = color2,
                    color3 = color3,
                    rimColor = rimColor,
                    rimPower = rimPower,
                });
                ResourceManager.Instance.AddToScheduler(this,
                                                        this.gameObject,
                                                        this.traitVisible,
                                                        socketType,
                                                        this.ImmediatePartsLoading ?
                                                        ResourceManager.SchedulePolicy.None :
                                                        ResourceManager.SchedulePolicy.Default);
            }
            return;
        }

		if (this.RootBone == null)
		{
			return;
		}

        // Sockets must have been seeded by InitSockets before a loaded part can be applied.
        if (equippedResources == null || equippedResources.Count == 0)
        {
            return;
        }
		
        EquipmentResource oldResource = equippedResources[socketType];
		if (equipmentRef != null &&
			!forceReload &&
			oldResource != null &&
			oldResource.name == equipmentRef.Name &&
			oldResource.color1 == color1 &&
			oldResource.color2 == color2 &&
			oldResource.color3 == color3 &&
			oldResource.rimColor == rimColor &&
			oldResource.rimPower == rimPower)
		{
			return;
		}

        // Remove legacy equipment resource
        if (oldResource != null)
		{
            UnequipResource(oldResource);
            equippedResources[socketType] = null;
		}
		
        GameObject resourceProxy = null;
        EquipmentResource newResource = null;
        if (equipmentRef != null)
		{
			resourceProxy = new GameObject("PartProxy");
			// The face is parented to the head bone, while other parts sit under the character and
			// follow the skeleton through ShareBones.
			if (socketType == Socket.Face)
			{
				resourceProxy.transform.parent = sockets[Socket.HeadAcc];
			}
			else
			{
				resourceProxy.transform.parent = transform;
			}

            resourceProxy.transform.ResetLocal();

            newResource = new EquipmentResource(equipmentRef) {
                gameObject = resourceProxy,
                animSet = animSet,
                color1 = color1,
                color2 = color2,
                color3 = color3,
                rimColor = rimColor,
                rimPower = rimPower,
            };
            this.SetEquipmentResource(socketType, newResource);

            GOHelper.GetComponent<CharacterPartProxy>(resourceProxy).Load(equipmentRef, true);
		}

        // Change animset for equipment
        this.ChangeEquipmentAnimSet(
            socketType,
            oldResource,
            newResource);

        if (playAnim)
        {
            stateManager.ChangeState(new CharacterStateChangePart(), false);
        }
    }

    /// <summary>
    /// Stores the resource and starts its equip count at 1; the resource must not be null.
    /// </summary>
    public void SetEquipmentResource(Socket socketType, EquipmentResource resource)
    {
        this.equippedResources[socketType] = resource;
        this.equippedResources[socketType].equipCount = 1;
    }

    /// <summary>
    /// Finishes a socket whose part model is available, using the proxy's model or the resource
    /// object itself, and returns early when neither exists. Each socket gets its setup: face
    /// registration and skin color, hair bones and color, body visibility and bones, accessory
    /// placement, or hand offsets. Animation is then reset, and fishing rods are wired to this
    /// actor.
    /// </summary>
    public void OnSetupPartResource(Socket socketType)
    {
        EquipmentResource resource = equippedResources[socketType];
        Equipment equipment = resource.equipmentRef;

        CharacterPartProxy proxy
            = resource.gameObject.GetComponent<CharacterPartProxy>();
        GameObject partObject = 
            (proxy != null) ? proxy.GetModelObject() : resource.gameObject;

        if (partObject == null)
        {
            return;
        }
        
        if (socketType == Socket.Face)
        {
            var characterFace
                = GOHelper.GetComponent<CharacterFace>(gameObject);
            characterFace.SetFacePart(
                                partObject,
                                equipment.BundleNumber,
                                equipment.Name);

            CharacterHelper.SetFaceSkinColor(resource.gameObject,
                                     resource.color1,
                                     resource.rimColor,
                                     resource.rimPower);
        }
        else if(socketType==Socket.Hair)
        {
            ShareBones(partObject);

            CheckHairType();
            
            CharacterHelper.SetHairColor(resource.gameObject,
                                         resource.color1,
                                         resource.color2,
                                         resource.color3,
                                         resource.rimColor,
                                         resource.rimPower);
        }
        else if(socketType==Socket.Body)
        {
            SkinnedMeshRenderer bodyRender = resource.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();

            if (bodyRender != null)
            {
                traitVisible = GOHelper.GetComponent<TraitVisibility>(bodyRender.gameObject);
            }

            // A real body replaces the default body built by InitDefaultPart.
            if (partsDefault != null)
            {
                ResourceHelper.DestroyDefaultCharacterPart(Gender, partsDefault);
                partsDefault = null;
            }

            ShareBones(partObject);

            // Body 가 마지막에 입혀짐.
            EquipmentResource bodyAccResource = this.equippedResources[Socket.BodyAcc];
            if (bodyAccResource != null && bodyAccResource.gameObject != null)
            {
                ResetBodyAcc();
            }            

            CharacterHelper.SetBodySkinColor(resource.gameObject,
                                             resource.color1,
                                             resource.rimPower);
        }
        else if (socketType == Socket.HeadAcc)
        {
            CheckHairType();
        }
        else if (socketType == Socket.BodyAcc)
        {
            ResetBodyAcc();
        }
        else if (socketType == Socket.RightHand)
        {
            // A hand item without its own Animation gets a fixed local offset; the left hand is
            // also turned 180 degrees.
            if (partObject.GetComponent<Animation>() == null)
            {
                resource.gameObject.transform.localPosition = new Vector3( -0.075f, 0.0f, 0.0f);
            }
        }
        else if (socketType == Socket.LeftHand)
        {
            if (partObject.GetComponent<Animation>() == null)
            {
                resource.gameObject.transform.localPosition = new Vector3( -0.075f, 0.0f, 0.0f);
                resource.gameObject.transform.localRotation = Quaternion.Euler(0, 180, 0);
            }
        }

		ResetAnim();

		// Items of the "fishrod" anim set get a rod component; the one named "fishrod2" gets the
		// pond variant.
		if (resource.equipmentRef.AnimSet == "fishrod")
		{
			if (resource.equipmentRef.Name == "fishrod2")
			{
				pondFishingrod = GOHelper.GetComponent<PondFishingrod>(resource.gameObject);
				pondFishingrod.actor = this;
			}
			else
			{
				fishingrod = GOHelper.GetComponent<Fishingrod>(resource.gameObject);
				fishingrod.actor = this;
			}
		}
	}
	
    /// <summary>
    /// Frees a part's object through its proxy or ResourceHelper and drops fishing rod references.
    /// Animation is forced to run during the removal and put back to renderer-based culling
    /// afterwards.
    /// </summary>
    private void UnequipResource(EquipmentResource resource)
    {
        if (resource.gameObject != null)
		{
			if (humanAnim != null)
			{
				humanAnim.cullingType = AnimationCullingType.AlwaysAnimate;
			}

            CharacterPartProxy proxy
                = resource.gameObject.GetComponent<CharacterPartProxy>();
            if (proxy != null)
            {
                proxy.OnFreeResource();
                Destroy(resource.gameObject);
            }
            else
            {
                ResourceHelper.DestroyCharacterPart(
                    resource.equipmentRef.Name,
                    resource.gameObject);
            }

			if (humanAnim != null)
			{
				humanAnim.cullingType = AnimationCullingType.BasedOnRenderers;
			}
		}

		if (resource.equipmentRef != null && resource.equipmentRef.AnimSet == "fishrod")
		{
			fishingrod = null;
			pondFishingrod = null;
		}
    }
        
	/// <summary>
	/// Reads skin colors from a queued face request first, then from the equipped face. With
	/// neither it returns false and magenta colors.
	/// </summary>
	public bool GetSkin(out Color skinTintColor, out Color skinSpecularColor, out Color skinShininess,
              out Color rimColor, out float rimPower)
	{
        DelayedEquipment delayedResource;
        delayedResources.TryGetValue(Socket.Face, out delayedResource);
        if (delayedResource != null)
        { 
            skinTintColor = delayedResource.color1;
            skinSpecularColor = delayedResource.color2;
            skinShininess = delayedResource.color3;
            rimColor = delayedResource.rimColor;
            rimPower = delayedResource.rimPower;
            return true;
        }

        EquipmentResource resource;
        resource = equippedResources[Socket.Face];
        if (resource != null)
		{ 
			skinTintColor = resource.color1;
            skinSpecularColor = resource.color2;
            skinShininess = resource.color3;
			rimColor = resource.rimColor;
			rimPower = resource.rimPower;
			return true;
		}

		skinTintColor = Color.magenta;
		skinSpecularColor = Color.magenta;
		skinShininess = Color.magenta;
		rimColor = Color.magenta;
		rimPower = 0.0f;
		return false;
	}

	/// <summary>
	/// Returns 0 when no head accessory is equipped.
	/// </summary>
	public int GetLinkedHairType()
	{	
        if (equippedResources[Socket.HeadAcc] != null)
        {
            return equippedResources[Socket.HeadAcc].equipmentRef.LinkedHairType;
        }
				
		return 0;
	}

	/// <summary>
	/// Reloads the hair with forceReload when its loaded hair type differs from the type the
	/// current head accessory asks for.
	/// </summary>
	private void CheckHairType()
	{
		if (equippedResources[Socket.Hair] == null)
		{
			return;
		}
		
		EquipmentResource hair = equippedResources[Socket.Hair];
		CharacterPartProxy proxy = hair.gameObject.GetComponent<CharacterPartProxy>();
        int linkedHairType = GetLinkedHairType();
		if (proxy.GetHairType() != linkedHairType)
		{
			ChangeParts(  Socket.Hair,
						  hair.equipmentRef,
                          hair.color1, hair.color2, hair.color3,
                          hair.rimColor, hair.rimPower,
						  hair.animSet, false, true);
		}
	}

	/// <summary>
	/// Moves the body accessory to the bone its attachment trait names and places it at the body
	/// model's accessory offset, or at zero when the body has none. The Body socket must hold a
	/// resource.
	/// </summary>
	private void ResetBodyAcc()
	{
		GameObject bodyModel = equippedResources[Socket.Body].gameObject;
		if (bodyModel == null)
		{
			return;
		}
		
		GameObject bodyAccModel = this.equippedResources[Socket.BodyAcc].gameObject;
		if (bodyAccModel == null)
		{
			return;
		}
		
		GameObject bodyAcc = bodyAccModel.GetComponent<CharacterPartProxy>().GetModelObject();
		if (bodyAcc == null)
		{
			return;
		}
		
		TraitCharacterAttachment targetTrait = bodyAcc.GetComponent<TraitCharacterAttachment>();
		if (targetTrait != null)
		{
			// Undefined leaves the accessory on its current parent.
			if (targetTrait.socket != Socket.Undefined)
			{
				bodyAccModel.transform.parent = sockets[targetTrait.socket];
			}
		}
		
		GameObject body = bodyModel.GetComponent<CharacterPartProxy>().GetModelObject();
		if (body == null)
		{
			return;
		}
		
		TraitCharacterAccSocket accTrait = body.GetComponent<TraitCharacterAccSocket>();
		if (accTrait != null)
		{
			bodyAccModel.transform.localPosition = accTrait.offset;
			bodyAccModel.transform.localEulerAngles = accTrait.eulerAngle;
		}
		else
		{
			bodyAccModel.transform.localPosition = Vector3.zero;
			bodyAccModel.transform.localEulerAngles = Vector3.zero;
		}
	}

    /// <summary>
    /// Stores the colors on the hair resource so later reloads, such as from CheckHairType, keep
    /// them, then applies them; hair must be equipped.
    /// </summary>
    public void ChangeHairColor(Color color1, Color color2, Color color3,
                                Color rimColor, float rimPower)
	{
        EquipmentResource hair = equippedResources[Socket.Hair];
        hair.color1 = color1;
        hair.color2 = color2;
        hair.color3 = color3;

        hair.rimColor = rimColor;
        hair.rimPower = rimPower;

        CharacterHelper.SetHairColor(
            equippedResources[Socket.Hair].gameObject,
            color1, color2, color3, rimColor, rimPower);
	}

    public void ChangeFacialExpression(FacialExpressions expr)
	{
		CharacterFace face = GetComponent<CharacterFace>();
		if (face)
		{
			face.Express(expr);
		}
	}

	public void StopFacialExpression()
	{
		CharacterFace face = GetComponent<CharacterFace>();
		if (face)
		{
			face.StopExpression();
		}
	}
	
	#endregion

	#region assistant member

	/// <summary>
	/// A character without a visibility trait counts as not visible, which lets CanWarpAlongPath
	/// warp it.
	/// </summary>
	public bool IsVisible()
	{
		return traitVisible != null ? traitVisible.isVisible : false;
	}

	public bool IsLoaded()
	{
		return Loaded;
	}

    /// <summary>
    /// Loads any pending parts first so the returned entry reflects the most recent request.
    /// </summary>
    public CharacterBase.EquipmentResource GetEquipment(Socket socket)
    {
        if (IsPartLoadingScheduled(socket))
        {
            ResourceManager.Instance.LoadImmediately(this);
        }

        return equippedResources[socket];
    }

    public EquipmentResource GetEquippedTool()
    {
        if (IsPartLoadingScheduled(Socket.LeftHand))
        {
            ResourceManager.Instance.LoadImmediately(this);
        }
        if (IsPartLoadingScheduled(Socket.RightHand))
        {
            ResourceManager.Instance.LoadImmediately(this);
        }

        // The left hand's item wins when both hands hold one.
        if (equippedResources[Socket.LeftHand] != null)
        {
            return equippedResources[Socket.LeftHand];
        }
        else
        {
            return equippedResources[Socket.RightHand];
        }
    }

    /// <summary>
    /// Forces every pending part of this character to load now.
    /// </summary>
    public void EnsurePartsLoaded()
    {
        if (IsPartLoadingScheduled(
            Socket.Hair |
            Socket.Face |
            Socket.Body |
            Socket.HeadAcc |
            Socket.BodyAcc |
            Socket.RightHand |
            Socket.LeftHand))
        {
            ResourceManager.Instance.LoadImmediately(this);
        }
    }

	/// <summary>
	/// Replaces the boost effect: the previous one is destroyed, and a new one is attached to the
	/// body accessory bone with a reset local transform; null just removes it.
	/// </summary>
	public void SetBoostFX(GameObject fx)
	{
		if (boostFX != null)
		{
			Destroy(boostFX);
		}
		boostFX = fx;
		if (boostFX != null)
		{
			boostFX.transform.parent = sockets[Socket.BodyAcc];
			boostFX.transform.ResetLocal();
		}
	}

	#endregion
}
