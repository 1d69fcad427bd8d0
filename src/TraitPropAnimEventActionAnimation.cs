/*
 * Plays or stops Unity Animation components by string id, reached through the AnimationPlay and
 * AnimationStop messages that TraitPropAnimEvents sends with an event's targetID.
 */
using UnityEngine;

public class TraitPropAnimEventActionAnimation : MonoBehaviour
{
    [System.Serializable]
    public class Target
    {
        public string id;
        public Animation target;
        public string clipName;
    }

    public Target[] animations;

    void AnimationPlay(string id)
    {
        for (int i=0; i<animations.Length; i++)
        {
            var target = animations[i];
            if (target.id == id)
            {
                // Every entry whose id matches is handled, not only the first; an empty clipName
                // plays or stops the component's default clip instead of a named one.
                if (string.IsNullOrEmpty(target.clipName))
                    target.target.Play();
                else
                    target.target.Play(target.clipName);
            }
        }
    }

    void AnimationStop(string id)
    {
        for (int i=0; i<animations.Length; i++)
        {
            var target = animations[i];
            if (target.id == id)
            {
                if (string.IsNullOrEmpty(target.clipName))
                    target.target.Stop();
                else
                    target.target.Stop(target.clipName);
            }
        }
    }
}
