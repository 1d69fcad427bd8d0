using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a movie prefab: the clips of its Animation, one after the other when multiPlay is set,
/// otherwise its default clip only. onFinish runs when the last clip has ended.
/// </summary>
public class MovieController : MonoBehaviour
{
    public bool multiPlay;
    public GOAction onFinish;

    public IEnumerator PlayMovies()
    {
        Animation movie = GetComponentInChildren<Animation>();
        if (movie != null)
        {
            List<string> clips = new List<string>();
            if (multiPlay)
            {
                foreach (AnimationState state in movie)
                {
                    clips.Add(state.name);
                }
            }
            else if (movie.clip != null)
            {
                clips.Add(movie.clip.name);
            }

            foreach (string clip in clips)
            {
                movie.Play(clip);
                while (movie.isPlaying)
                {
                    yield return null;
                }
            }
        }

        if (onFinish != null)
        {
            onFinish.Do();
        }
    }
}
