// Stand-in for the game engine's (UnityEngine) particles, audio, lights, line renderer and 3D/GUI text:
// components that hold the values set on them and play nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPaused { get; private set; }
        public bool loop { get; set; }
        public int maxParticles { get; set; } = 1000;
        public bool enableEmission { get; set; } = true;
        public EmissionModule emission => new EmissionModule(this);
        public MainModule main => new MainModule(this);

        public void Play() => Play(true);
        public void Play(bool withChildren) { isPaused = false; if (withChildren) ForChildren(p => p.Play(false)); }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { if (withChildren) ForChildren(p => p.Stop(false)); }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { isPaused = true; if (withChildren) ForChildren(p => p.Pause(false)); }
        /// <summary>
        /// Does nothing; the engine's Clear removes every particle the system holds.
        /// </summary>
        public void Clear() { }
        void ForChildren(System.Action<ParticleSystem> action)
        {
            foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) action(p);
        }

        public struct EmissionModule
        {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }
            public bool enabled { get => m_System.enableEmission; set => m_System.enableEmission = value; }
        }

        public struct MainModule
        {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }
            public bool loop { get => m_System.loop; set => m_System.loop = value; }
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
        public float minEmission { get; set; }
        public float maxEmission { get; set; }
        public Vector3 localVelocity { get; set; }
        public void ClearParticles() { }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        float m_StartTime = -1f;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public float spatialBlend { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public bool bypassEffects { get; set; }
        public bool bypassListenerEffects { get; set; }
        public bool bypassReverbZones { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        /// <summary>
        /// Setting time here also marks the source as playing from that offset (set to 2 at
        /// Time.time 10, the start is 8, so isPlaying holds while 2 is under clip.length); the
        /// engine's time setter only seeks and does not start playback.
        /// </summary>
        public float time { get => m_StartTime >= 0f ? Time.time - m_StartTime : 0f; set => m_StartTime = Time.time - value; }
        public bool isPlaying => m_StartTime >= 0f && (loop || (clip != null && time < clip.length));
        public void Play() => m_StartTime = Time.time;
        public void Stop() => m_StartTime = -1f;
    }

    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

    public class AudioListener : Behaviour
    {
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[2];
        public int positionCount { get => m_Positions.Length; set => System.Array.Resize(ref m_Positions, value); }
        public int numPositions { get => positionCount; set => positionCount = value; }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public float characterSize { get; set; } = 1f;
    }

    public class GUIText : Behaviour
    {
        public string text { get; set; } = "";
        public Vector2 pixelOffset { get; set; }
        public Rect GetScreenRect() => new Rect(pixelOffset.x + transform.position.x * Screen.width, pixelOffset.y + transform.position.y * Screen.height, 0f, 0f);
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        /// <summary>
        /// These draw nothing; the engine draws gizmos in the editor's scene view.
        /// </summary>
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
