/*
 * Sets up a thin, translucent reddish two-point line on this object, which Update keeps hidden
 * every frame. InitAnimation copies a set of named clips from an item's root Animation to every
 * Animation under it and runs them at normal speed.
 */
using UnityEngine;

public class SlingShot : MonoBehaviour
{
    private LineRenderer targetLine;
    public CharacterBase character;

    void Awake()
    {
        this.targetLine = this.gameObject.AddComponent<LineRenderer>();
        this.targetLine.material = new Material(Shader.Find("Particles/Additive"));
        this.targetLine.numPositions = 2;
        this.targetLine.startWidth = 0.02f;
        this.targetLine.endWidth = 0.02f;
        this.targetLine.startColor = new Color(1f, 0.5f, 0.5f, 0.5f);
        this.targetLine.endColor = new Color(1f, 0.5f, 0.5f, 0.5f);
    }
    
    void Start()
    {
    }

    void Update()
    {
        // Because the renderer is hidden every frame, any code that enables it is undone by the
        // next Update.
        this.targetLine.GetComponent<Renderer>().enabled = false;
    }

    public void InitAnimation(GameObject itemObject)
    {
        Animation anim = itemObject.GetComponent<Animation>();
        if (anim == null)
        {
            return;
        }

        setAnimSpeed(anim, 1.0f);

        AnimationClip idle = anim.GetClip("idle01");
        AnimationClip aim = anim.GetClip("aim01");
        AnimationClip fire = anim.GetClip("fire01");
        AnimationClip fire2 = anim.GetClip("fire");
        AnimationClip looping = anim.GetClip("looping01");

        // GetComponentsInChildren includes the root itself, so the root re-adds its own clips too.
        // Clips missing on the root are skipped, and each Animation receives the rest under the
        // same names.
        Animation[] anims = itemObject.GetComponentsInChildren<Animation>();
        foreach (Animation a in anims)
        {
            if (idle != null)
            {
                a.AddClip(idle, "idle01");
            }
            if (aim != null)
            {
                a.AddClip(aim, "aim01");
            }
            if (fire != null)
            {
                a.AddClip(fire, "fire01");
            }
            if (fire2 != null)
            {
                a.AddClip(fire2, "fire");
            }
            if (looping != null)
            {
                a.AddClip(looping, "looping01");
            }

            // The speed is set again after the clips are added, so the states of the newly added
            // clips also run at 1.
            setAnimSpeed(a, 1.0f);
        }
    }

    private void setAnimSpeed(Animation animation, float speed)
    {
        if (animation == null)
        {
            return;
        }

        foreach (AnimationState s in animation)
        {
            s.speed = speed;
        }
    }
}
