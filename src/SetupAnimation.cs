/*
 * Plays a chosen clip on an Animation found at start, after copying in another Animation's clips,
 * and can play a one-off clip before going back to it. Start waits one frame, then takes the
 * assigned Animation, this object's own, or one found under EquipParts.BoneParent, in that order.
 */
using System.Collections;
using UnityEngine;


public class SetupAnimation : MonoBehaviour
{
    public Animation animation;
    public Animation animSet;
    public string playClip;

    IEnumerator Start()
    {
        yield return null;

        if (animation == null)
        {
            animation = GetComponent<Animation>();
        }

        if (animation == null)
        {
            EquipParts equipParts = GetComponent<EquipParts>();
            if (equipParts != null && equipParts.BoneParent != null)
            {
                animation = GOHelper.GetComponent<Animation>(equipParts.BoneParent.gameObject);
            }
        }

        if (animation != null && animSet != null)
        {
            // Each clip is added under its state name, so playClip and PlayOnce refer to animSet's
            // state names.
            foreach (AnimationState state in animSet)
            {
                animation.AddClip(state.clip, state.name);
            }
        }

        ResetPlay();
    }

    public void ResetPlay()
    {
        if (!string.IsNullOrEmpty(playClip) && animation != null && animation.GetClip(playClip) != null)
        {
            animation.Play(playClip);
        }
    }

    public void ResetCrossFade()
    {
        if (!string.IsNullOrEmpty(playClip) && animation != null && animation.GetClip(playClip) != null)
        {
            animation.CrossFade(playClip, 0.3f);
        }
    }

    /// <summary>
    /// Missing clips are ignored; each call runs its own coroutine, which restarts playClip through
    /// ResetPlay after the one-off clip's length in seconds.
    /// </summary>
    public void PlayOnce(string anim)
    {
        if (!string.IsNullOrEmpty(anim) && animation != null && animation.GetClip(anim) != null)
        {
            StartCoroutine(PlayAndWait(anim));
        }
    }

    IEnumerator PlayAndWait(string anim)
    {
        animation.Play(anim);

        float length = animation.GetClip(anim).length;

        yield return new WaitForSeconds(length);

        ResetPlay();
    }
}
