/*
 * Spawns a bird creature at a nest point as an on-screen marker, keeps it cycling through random
 * idle animations, and lets it fly off and fade out when dismissed. Each behaviour runs as a
 * controller state tagged with one of the Tag constants, and Update checks every five seconds
 * whether an idle bird should play its alarm because the player stands close in front of it.
 * currentBird is the single live bird; it is cleared as soon as the bird is dismissed or its
 * object is gone.
 */
using UnityEngine;
using System.Collections;

public class CueBirdNest : MonoBehaviour
{
    private CreatureController currentBird;

    /// <summary>
    /// Tags passed with ChangeState so Update can tell whether the bird is idling.
    /// </summary>
    private const int TagIdle = 1;
    private const int TagAlarm = 2;
    private const int TagFlyout = 3;

    /// <summary>
    /// RealTime timestamp of the last proximity check.
    /// </summary>
    private float lastWatchdAt = 0f;

    private PlayerCharacter playerCharacter;

    public void AppearBird(Transform nestPoint)
    {
        SpawnBird(nestPoint);
    }

    public void DisappearBird()
    {
        if (null == currentBird)
        {
            return;
        }

        // 이미 파괴되어있다면
        if (currentBird.CreatureObject == null)
        {
            currentBird = null;
            return;
        }

        // The controller keeps running the fly-out state and is destroyed at its end; clearing
        // currentBird right away makes HasBird false during the fly-out.
        currentBird.ChangeState(BirdFlyOut(currentBird), TagFlyout);
        currentBird = null;
    }

    public bool HasBird()
    {
        return currentBird != null && currentBird.CreatureObject != null;
    }

    private void SpawnBird(Transform nestPoint)
    {
        // 이펙트
        ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_Gonzales01_Appear", nestPoint);

        // 모델링
        var ctrl = ManagerBase<CreatureManager>.Instance.CreateController();
        // Spawned without physics at the nest transform.
        ctrl.SpawnNonPhysics(-1, "Gonzales", string.Empty, true, nestPoint, true);
        ctrl.CreatureObject.SetAnimIdle("idle01", true);

        // 대기
        ctrl.ChangeState(BirdIdle(ctrl), TagIdle);

        GOHelper.DisableAlpha(ctrl.CreatureObject.gameObject);
        currentBird = ctrl;
    }

    IEnumerator BirdFlyOut(CreatureController ctrl)
    {
        float length = ctrl.CreatureObject.PlayAnimation("flyout");
        // Example: a 3 second fly-out waits 2 seconds, then fades alpha from 1 to 0 over about the
        // last second before the controller is destroyed.
        yield return new StateWaitForSeconds(length - 1f);

        var target = ctrl.CreatureObject.gameObject;
        GOHelper.EnableAlpha(target, 0);
        GOHelper.SetAlpha(target, 1f);
        float time = 0;
        while (time < 1f)
        {
            time += Time.deltaTime;
            GOHelper.SetAlpha(target, 1f - time);
            yield return null;
        }
        GOHelper.SetAlpha(target, 0);

        ManagerBase<CreatureManager>.Instance.DestroyController(ctrl.ID);
    }

    IEnumerator BirdIdle(CreatureController ctrl)
    {
        while (true)
        {
            // Waits 5 to 15 seconds, then picks one of two random idles (the integer Range
            // excludes 2) and waits for its length.
            yield return new StateWaitForSeconds(Random.Range(5f, 15f));

            int index = Random.Range(0, 2);
            float length = ctrl.CreatureObject.PlayAnimation(index == 0 ? "idle02_random" : "idle03_random");
            yield return new StateWaitForSeconds(length);
        }
    }

    IEnumerator BirdAlarm(CreatureController ctrl)
    {
        float length = ctrl.CreatureObject.PlayAnimation("alarm01");
        yield return new StateWaitForSeconds(length);
        // After the alarm the idle loop resumes.
        ctrl.ChangeState(BirdIdle(ctrl), 0);
    }

    private void Update()
    {
        if (null == currentBird)
            return;

        // 이미 파괴되어있다면
        if (currentBird.CreatureObject == null)
        {
            currentBird = null;
            return;
        }

        // Runs at most once per five seconds of RealTime.
        if (RealTime.time - lastWatchdAt > 5)
        {
            lastWatchdAt = RealTime.time;

            if (TagIdle != currentBird.CreatureObject.GetCurrentStateTag())
            {
                return;
            }

            if (playerCharacter == null)
            {
                playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
            }

            var creature = currentBird.CreatureObject;
            float distSqr = (creature.currentPosition - playerCharacter.currentPosition).sqrMagnitude;
            // A squared distance under 25 means within 5 units. The dot product uses the
            // unnormalized offset, so a dot above 0.3 means the player is more than 0.3 units
            // ahead along the bird's forward axis.
            if (distSqr < 25f)
            {
                // dot > 0 == front
                float dot = Vector3.Dot(creature.transform.forward,
                    playerCharacter.transform.position - creature.transform.position);
                if (dot > 0.3f)
                {
                    currentBird.ChangeState(BirdAlarm(currentBird), TagAlarm);
                }
            }
        }
    }
}
