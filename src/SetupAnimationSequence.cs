/*
 * Loops forever over a list of clips on an Animation, cross-fading into each and waiting before
 * the next, either in order or at random. The Animation is resolved one frame after start, as in
 * SetupAnimation, and animSet's clips are copied in by state name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SetupAnimationSequence : MonoBehaviour
{
    [Serializable]
    public class ClipInfo
    {
        public string clipName;
        /// <summary>
        /// Minimum in x and maximum in y, in seconds, of how long a clip that is not Once plays
        /// before the next one.
        /// </summary>
        public Vector2 time;
    }

    public Animation animation;
    public Animation animSet;
    public List<ClipInfo> playClips;
    public bool random;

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
            foreach (AnimationState state in animSet)
            {
                animation.AddClip(state.clip, state.name);
            }
        }

        if (playClips != null && playClips.Count > 0)
        {
            int index = 0;
            while (true)
            {
                if (random)
                {
                    index = UnityEngine.Random.Range(0, playClips.Count);
                }
                else
                {
                    // The index advances before each play, so in order mode the first clip played
                    // is the second entry: with three clips the order is 1, 2, 0, 1 and so on.
                    index++;

                    if (index >= playClips.Count)
                    {
                        index = 0;
                    }
                }

                yield return StartCoroutine(PlayClip(playClips[index]));
            }
        }
    }

    IEnumerator PlayClip(ClipInfo info)
    {
        // A clip missing from the Animation produces no wait.
        if (animation != null && animation.GetClip(info.clipName) != null)
        {
            animation.CrossFade(info.clipName, 0.3f);

            // A Once clip waits its length minus the 0.3 second fade, so a 2 second clip hands
            // over at 1.7 seconds; other wrap modes wait a random time between time.x and time.y.
            if (animation[info.clipName].wrapMode == WrapMode.Once)
            {
                yield return new WaitForSeconds(animation[info.clipName].length - 0.3f);
            }
            else
            {
                yield return new WaitForSeconds(UnityEngine.Random.Range(info.time.x, info.time.y));
            }
        }
    }
}
