/*
 * Spawns the net's effect and shares the net's animation clips across its hierarchy. PlayNetEffect
 * destroys the effect it spawned before and places a new one at the net's position and rotation,
 * so one tracked effect exists at a time. InitAnimation copies the eight named clips from the root
 * Animation to every Animation under it, the root included, and sets their speed to 1.
 */
using UnityEngine;

public class Net : MonoBehaviour
{
    /// <summary>
    /// Last effect spawned by PlayNetEffect, destroyed when the next one is spawned.
    /// </summary>
    private GameObject effect0 = null;

    void Awake()
    {
    }

    void Start()
    {
    
    }

    void Update()
    {
    
    }

    public void PlayNetEffect(bool catched)
    {
        if (effect0 != null)
        {
            Destroy(effect0);
        }

        effect0 = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, 0, "FX_butterflynetEffect0", null);
        effect0.transform.position = transform.position;
        effect0.transform.eulerAngles = transform.eulerAngles;
    }

    /// <summary>
    /// Clips the root lacks are skipped, and a root without Animation makes this do nothing.
    /// </summary>
    public void InitAnimation(GameObject itemObject)
    {
        Animation rootanim = itemObject.GetComponent<Animation>();
        if(rootanim == null) return;

        setAnimSpeed(rootanim,1.0f);

        AnimationClip clip_aim01        = rootanim.GetClip("aim01");
        AnimationClip clip_looping01    = rootanim.GetClip("looping01");
        AnimationClip clip_idle01       = rootanim.GetClip("idle01");
        AnimationClip clip_walk01       = rootanim.GetClip("walk01");
        AnimationClip clip_run01        = rootanim.GetClip("run01");
        AnimationClip clip_fire01       = rootanim.GetClip("fire01");
        AnimationClip clip_nice01       = rootanim.GetClip("nice01");
        AnimationClip clip_storage01    = rootanim.GetClip("storage01");

        Animation[] anims = itemObject.GetComponentsInChildren<Animation>();
        foreach(Animation anim in anims)
        {
            if(clip_aim01 != null)          anim.AddClip(clip_aim01       , "aim01");
            if(clip_looping01 != null)      anim.AddClip(clip_looping01   , "looping01");
            if(clip_idle01 != null)         anim.AddClip(clip_idle01      , "idle01");
            if(clip_walk01 != null)         anim.AddClip(clip_walk01      , "walk01");
            if(clip_run01 != null)          anim.AddClip(clip_run01       , "run01");
            if(clip_fire01 != null)         anim.AddClip(clip_fire01      , "fire01");
            if(clip_nice01 != null)         anim.AddClip(clip_nice01      , "nice01");
            if(clip_storage01 != null)      anim.AddClip(clip_storage01   , "storage01");

            setAnimSpeed(anim,1.0f);
        }
    }

    /// <summary>
    /// Every AnimationState on the component gets the same speed; null is ignored.
    /// </summary>
    private void setAnimSpeed(Animation animation, float speed)
    {
        if(animation == null) return;

        foreach(AnimationState state in animation)
        {
            state.speed = speed;
        }
    }
}
