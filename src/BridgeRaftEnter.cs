/*
 * When the head of a raft fleet enters this trigger, any online friend standing on the bridge is
 * warped to the nearest safe zone, and then the local player is handled. If the player is on the
 * bridge, a coroutine waits until nothing blocks the opening, pausing the raft fleet meanwhile,
 * then walks or warps the player to the nearest safe zone before opening. Otherwise the bridge
 * opens at once. Opening enables the prop fixture, plays "start01" and activates the character
 * stop zones. When the animation ends, control passes to raftLeave, which either closes the bridge
 * now or waits for the raft to stop departing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/* This class is trigger when Raft is entered to bridge raft enter area trigger. 
 * When the raft is entered to this area, trigger bridge start animation. 
 * This script could work only on raft
 * 
 * 
 */
public class BridgeRaftEnter : MonoBehaviour 
{
    public Animation bridgeAnim;
    public TraitPropFixture bridgePropFixture;

    public BridgeRaftLeave raftLeave;

    /* Character entered to this zone could be warped to safe area. Depend on distance */
    public List<Transform> safeZones = new List<Transform>();

    /* Character entered to this area could be stopped moving for seconds */
    public List<BridgeCharacterEnter> characterStopZones = new List<BridgeCharacterEnter>();

    RaycastHit[] hits = new RaycastHit[20];
    /// <summary>
    /// Casts a ray from one unit above the character's feet straight down for two units, so it
    /// reaches one unit below them, and keeps up to 20 hits. A hit counts only if its object name
    /// contains "Bridge" and its nearest parent Animation is this trigger's bridgeAnim, so other
    /// bridges in the scene are ignored.
    /// </summary>
    private bool IsOnBridge(CharacterBase character)
    {
        int m_RayCount = Physics.RaycastNonAlloc(new Ray(character.transform.position + Vector3.up, Vector3.down), hits, 2f, LayerDef.maskForMountableCollision);
        for (int i = 0; i < m_RayCount; ++i)
        {
            RaycastHit hitinfo = hits[i];
            
            if (hitinfo.transform != null && hitinfo.transform.name.Contains("Bridge") && hitinfo.transform.GetComponentInParent<Animation>() == bridgeAnim)
            {
                return true;
            }
        }

        return false;
    }

	/// <summary>
	/// Polled once per frame by WaitForOpenReady. It refuses while the player holds a fishing rod,
	/// while the fishing rod or quest reward widget is open, or while the UI is in float-throw,
	/// fishing-result or dialog state.
	/// </summary>
	private bool CanOpenBridge(PlayerCharacter playerCharacter)
	{
        if(playerCharacter.fishingrod != null)
            return false;

        if(ManagerBase<WidgetManager>.Instance.GetWidget<WidgetBase>("Fishing Rod Widget") != null)
            return false;

        if (ManagerBase<WidgetManager>.Instance.GetWidget<WidgetBase>("Quest Reward Widget") != null)
            return false;

        switch(ManagerBase<UIManager>.Instance.GetCurrentState())
        {
        case UIState.FishingFloatThrow:
        case UIState.FishingResult:
        case UIState.Dialog:
            return false;
        }

		return true;
	}

    void OnTriggerEnter(Collider other)
    {
        RaftFleet raft = other.GetComponentInParent<RaftFleet>();
        // The fleet has several colliders, but only the one whose parent is the fleet head's
        // transform starts the sequence, so other raft pieces passing through do not trigger it
        // again.
        if(raft != null && raft.fleetHead.transform == other.transform.parent)
        {
            Debug.Log("OnTriggerEnter");
            // find all onlineFriend
            List<AvatarData> onlineFriends = ManagerBase<AvatarManager>.Instance.GetOnlineFriends();
            for(int i=0; i<onlineFriends.Count; ++i)
            {
                var avatarData = onlineFriends[i];
                // Friends with no character, an inactive character or a character that is not
                // outdoors are skipped.
                if (avatarData.Character == null || !avatarData.Character.isActiveAndEnabled || !avatarData.Character.isOutdoor) continue;

                if(IsOnBridge(avatarData.Character))
                {
                    Transform nearestPoint = null;
                    float nearest = float.MaxValue;
                    for(int j=0; j<safeZones.Count; ++j)
                    {
                        var safeZone = safeZones[j];
                        var distance = Vector3.Distance(avatarData.Character.transform.position, safeZone.position);
                        // The comparison is strict, so when two safe zones are equally close the
                        // one listed first wins.
                        if (nearest > distance)
                        {
                            nearestPoint = safeZone;
                            nearest = distance;
                        }
                    }

                    // Friends are warped straight away on the ground plane (x and z only), without
                    // waiting and without opening the bridge.
                    avatarData.Character.WarpTo(new Vector2(nearestPoint.position.x, nearestPoint.position.z));
                }
            }

            // player's position is more important. Should move
            PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
            if(IsOnBridge(playerCharacter))
            {
                Transform nearestPoint = null;
                float nearest = float.MaxValue;
                for (int j = 0; j < safeZones.Count; ++j)
                {
                    var safeZone = safeZones[j];
                    var distance = Vector3.Distance(playerCharacter.transform.position, safeZone.position);
                    if (nearest > distance)
                    {
                        nearestPoint = safeZone;
                        nearest = distance;
                    }
                }

                // The player is not moved here. The coroutine decides later whether to walk or
                // warp, once nothing blocks the opening.
                StartCoroutine(WaitForOpenReady(playerCharacter, nearestPoint));
            }
            else
            {
                OpenBridge();
            }
        }
    }

    IEnumerator WaitForOpenReady(PlayerCharacter playerCharacter, Transform target)
    {
        // Becomes true if any frame found the opening blocked. After a wait the player is always
        // warped rather than walked, even if the UI has returned to normal.
        bool isBlocked = false;
		while(true)
		{
			if(CanOpenBridge(playerCharacter))
			{
                Ground ground = GameManager.Scene.Ground.GetComponent<Ground>();
                // Resume runs when the opening is allowed, which undoes the Pause called on each
                // blocked frame below. raftFleet is spawned in Ground.Awake only when the map type
                // is above zero.
                ground.raftFleet.Resume();


                if(isBlocked == false && ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal)
                {
                    // Cinematic mode stays on until the walk finishes and its callback has opened
                    // the bridge.
                    ManagerBase<UIManager>.Instance.SetCinematicMode(true);
                    playerCharacter.MoveTo(target.position, 0, delegate ()
    				{
                        OpenBridge();
                        ManagerBase<UIManager>.Instance.SetCinematicMode(false);
    				});
                }
                else
                {
                    playerCharacter.WarpTo(new Vector2(target.position.x, target.position.z));
                    OpenBridge();
                }

				break;
			}
            else
            {
                isBlocked = true;
                Ground ground = GameManager.Scene.Ground.GetComponent<Ground>();
                ground.raftFleet.Pause();
            }

            yield return null;
		}
    }

    void OpenBridge()
    {
        bridgePropFixture.enabled = true;
        bridgeAnim.Play("start01");

        for(int i=0; i<characterStopZones.Count; ++i)
        {
            characterStopZones[i].gameObject.SetActive(true);
        }

        StartCoroutine(WaitForOpeningBridge());
    }

    IEnumerator WaitForOpeningBridge()
    {
        // Polls every frame until "start01" stops playing, so the hand-off to raftLeave happens
        // after the bridge is fully open.
        while(bridgeAnim.isPlaying)
        {
            yield return null;
        }

        RaftData raftData = ManagerBase<DataManager>.Instance.GetRaft();
        // A missing raft record, or a raft in any state other than Departing, closes the bridge
        // right away. A departing raft is watched until its state changes.
        if (raftData == null || raftData.RaftState != RaftState.Departing)
        {
            raftLeave.CloseBridge();
        }
        else
        {
            raftLeave.CheckUntilAcrossBridge();
        }
    }
}
