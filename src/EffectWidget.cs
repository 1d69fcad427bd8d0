/*
 * Hides itself on any frame its sprite animation is not playing.
 */
using UnityEngine;

public class EffectWidget : WidgetBase 
{
    public UISpriteAnimation anim;

    protected override void Update()
    {
        base.Update();

        if (!anim.isPlaying)
        {
            Hide();
        }
    }
}
