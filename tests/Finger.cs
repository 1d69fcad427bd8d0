using System;
using UnityEngine;
using Xunit;

/// <summary>The player's finger on the screen, as the engine's input hands it to the game: put down at a screen point,
/// moved and lifted over frames. A town point is taken at the screen point where the main camera shows it.</summary>
public static class Finger
{
    /// <summary>The screen point where the main camera shows a point of the town (its logic position on the ground).</summary>
    public static Vector3 At(Vector2 logicPos, bool outdoor = true)
    {
        return At(MathFunctions.GetWorldPhysicPosByLogicPos(outdoor, logicPos));
    }

    public static Vector3 At(Vector3 world)
    {
        var point = GameManager.Scene.MainCamera.WorldToScreenPoint(world);
        Assert.InRange(point.x, 0, Screen.width);
        Assert.InRange(point.y, 0, Screen.height);
        return new Vector3(point.x, point.y, 0f);
    }

    /// <summary>A tap: down at the point for a frame, then lifted.</summary>
    public static void Tap(Vector3 screenPoint)
    {
        Input.Touch(screenPoint);
        PlayerLoop.RunFrame();
        Input.Release();
        PlayerLoop.RunFrame();
    }

    /// <summary>A long press: held at the point until the condition holds, then lifted.</summary>
    public static void Press(Vector3 screenPoint, Func<bool> until)
    {
        Input.Touch(screenPoint);
        bool reached = Town.RunFrames(until);
        Input.Release();
        PlayerLoop.RunFrame();
        Assert.True(reached);
    }

    /// <summary>A drag: down at one point, moved over frames to the other, lifted there.</summary>
    public static void Drag(Vector3 from, Vector3 to, int steps = 10)
    {
        Input.Touch(from);
        PlayerLoop.RunFrame();
        for (int i = 1; i <= steps; i++)
        {
            Input.Touch(Vector3.Lerp(from, to, (float)i / steps));
            PlayerLoop.RunFrame();
        }
        Input.Release();
        PlayerLoop.RunFrame();
    }
}
