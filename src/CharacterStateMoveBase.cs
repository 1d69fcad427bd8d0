/*
 * Shared base for moving states that times footstep sounds against the walk or run clip.
 * Subclasses set walkLength from the clip they start and reset walkTime when they switch clips.
 * Each frame they call PlayWalkSound or PlayRunSound, which play a surface-dependent step sound
 * when playback crosses a foot-contact time.
 */
using Core;
using UnityEngine;

public class CharacterStateMoveBase : CharacterState
{
    protected float walkTime = 0f;
    protected float walkLength = 0f;
    float lastWalkTime = 0f;

    protected CharacterStateMoveBase(E_CHARACTER_STATE state) : base(state)
    {
    }

    /// <summary>
    /// Tests num against the range [a, b) on a timeline of the given length. When b has wrapped
    /// below a, length is added to b; for example a 0.9, b 0.1 and length 1 check [0.9, 1.1).
    /// </summary>
    protected bool between(float num, float a, float b, float length)
    {
        if (b < a) b += length;
        return (a <= num) && (num < b);
    }

    /// <summary>
    /// Foot-contact times in seconds within the walk clip (time0, time1) and the run clip (time0R,
    /// time1R).
    /// </summary>
    const float time0 = 0.43333334f;
    const float time1 = 0.13333334f;
    const float time0R = 0.53333336f;
    const float time1R = 0.23333333f;

    protected void PlayWalkSound(float deltaTime, bool forced = false)
    {
        walkTime += deltaTime;
        // lastWalkTime is shared by the walk and run sounds, so a contact plays once as the clip
        // position moves past it between two frames. The forced flag plays a step regardless.
        float walkTimeST = walkTime % walkLength;
        if (forced || between(time0, lastWalkTime, walkTimeST, walkLength) || between(time1, lastWalkTime, walkTimeST, walkLength))
        {
            PlayStepSound();
        }
        lastWalkTime = walkTimeST;
    }

    protected void PlayRunSound(float deltaTime)
    {
        walkTime += deltaTime;
        float walkTimeST = walkTime % walkLength;
        if (between(time0R, lastWalkTime, walkTimeST, walkLength) || between(time1R, lastWalkTime, walkTimeST, walkLength))
        {
            PlayStepSound();
        }
        lastWalkTime = walkTimeST;
    }

    void PlayStepSound()
    {
        Grid grid = character.currentGrid;
        if (grid != null)
        {
            GridAttributes material = grid.MatrialAttribute;
            // Farm, ranch and floor-tile cells always sound like ground whatever their material,
            // and a character with no current grid plays nothing.
            if (grid.TestOccupant(GridOccupants.Farm | GridOccupants.Ranch | GridOccupants.FloorTile))
                material = GridAttributes.MatGround;
            if (material == GridAttributes.MatGrass)
                ManagerBase<SoundManager>.Instance.PlayPosition(-1, "3D-Step-Grass", 0.2f, false, character.transform.position);
            else if (material == GridAttributes.MatGround)
                ManagerBase<SoundManager>.Instance.PlayPosition(-1, "3D-Step-Ground", 0.6f, false, character.transform.position);
            else if (material == GridAttributes.MatConcreate)
                ManagerBase<SoundManager>.Instance.PlayPosition(-1, "3D-Step-Stone", 0.4f, false, character.transform.position);
            else if (material == GridAttributes.MatSand)
                ManagerBase<SoundManager>.Instance.PlayPosition(-1, "3D-Step-Sand", 0.4f, false, character.transform.position);
            else
                ManagerBase<SoundManager>.Instance.PlayPosition(-1, "3D-Walk", 0.5f, false, character.transform.position);
        }
    }
}
