/*
 * Once Enter is called, checks every 0.5 s of real time for an active avatar character inside this
 * zone's collider. It switches the first one found in the IDLE state to a one-shot "dance01" clip,
 * loading the "dance" set first if needed. tryCount is both the retry budget and the running
 * marker: 0 means no coroutine. Enter during a run only refills the budget. Disabling stops the
 * search and resets the count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TraitPropZone : MonoBehaviour 
{
    int tryCount;
    int MaxTry = 5;

    public void Enter()
    {
        if (tryCount == 0)
        {
            tryCount = MaxTry;
            StartCoroutine(TryIdleToAction());
        }
        else
        {
            tryCount = MaxTry;
        }
    }

    IEnumerator TryIdleToAction()
    {
        // Counting from 5 down to 0 gives six attempts, about 3 s, before giving up.
        while (tryCount >= 0)
        {
            yield return new WaitForSecondsRealtime(0.5f);
            if (IdleToAction())
            {
                break;
            }
            tryCount--;
        }
        tryCount = 0;
    }

    bool IdleToAction()
    {
        Collider zoneCollider = GetComponent<Collider>();
        foreach (var item in ManagerBase<AvatarManager>.Instance.GetAvatarList())
        {
            RaycastHit hitInfo;
            if (item.Value.Character != null && item.Value.Character.isActiveAndEnabled &&
                zoneCollider.Raycast(new Ray(item.Value.Character.transform.position - Vector3.up * 0.5f, Vector3.up), out hitInfo, 1f))
            {
                CharacterBase curCharacter = item.Value.Character;
                if (curCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE)
                {
                    string setName = "dance";
                    string clipName = "dance01";
                    if (!curCharacter.HasAnimation(setName, clipName))
                    {
                        curCharacter.AddAnimSet(E_BUNDLE_TYPE.CharacterAnimation, 0, setName);
                    }

                    curCharacter.ChangeState(new CharacterStatePlayAnim(setName, clipName, false));
                    return true;
                }
            }
        }
        return false;
    }

    public void Exit()
    {
    }

    void OnDisable()
    {
        StopAllCoroutines();
        tryCount = 0;
    }
}
