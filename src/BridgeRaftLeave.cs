/*
 * When the head of a raft fleet enters this trigger, the bridge is closed. Closing plays "end01",
 * waits for the clip's length, then disables the prop fixture and hides the character stop zones.
 * CheckUntilAcrossBridge, called by BridgeRaftEnter, polls the raft record each frame and closes
 * once the raft is no longer departing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class BridgeRaftLeave : MonoBehaviour 
{
    public Animation bridgeAnim;
    public TraitPropFixture bridgePropFixture;

    public List<BridgeCharacterEnter> characterStopZones = new List<BridgeCharacterEnter>();

    void OnTriggerEnter(Collider other)
    {
        RaftFleet raft = other.GetComponentInParent<RaftFleet>();
        if(raft != null && raft.fleetHead.transform == other.transform.parent)
        {
            Debug.Log("OnTriggerEnter");

            // Stops this component's own coroutines, including a running across-bridge poll or an
            // earlier close wait. This keeps the close sequence from running twice.
            StopAllCoroutines();

            CloseBridge();
        }
    }

    public void CloseBridge()
    {
        // The clip length is read before Play, so the wait below matches one full playback of
        // "end01".
        float length = bridgeAnim["end01"].length;
        bridgeAnim.Play("end01");

        StartCoroutine(WaitUntilBridgeClose(length));
    }

    IEnumerator WaitUntilBridgeClose(float length)
    {
        yield return new WaitForSeconds(length);

        bridgePropFixture.enabled = false;
        for (int i = 0; i < characterStopZones.Count; ++i)
        {
            characterStopZones[i].gameObject.SetActive(false);
        }
    }

    public void CheckUntilAcrossBridge()
    {
        StartCoroutine(WaitUntilAcrossBridge());
    }

    IEnumerator WaitUntilAcrossBridge()
    {
        while(true)
        {
            RaftData raftData = ManagerBase<DataManager>.Instance.GetRaft();
            // Polled once per frame, so the bridge closes on the first frame the state is no
            // longer Departing.
            if(raftData.RaftState != RaftState.Departing)
            {
                CloseBridge();
                break;
            }

            yield return null;
        }
    }
}
