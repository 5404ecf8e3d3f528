// Stands in for Unity: its vectors, colours, camera, colliders, sound, sprites, particles and UI text.
// Sound and particles print a line each, in place of speakers and screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f, 1f);

        /// <summary>
        /// t is clamped to 0..1.
        /// </summary>
        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t,
                from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        /// <summary>
        /// Whether the point lies in the box as seen by the camera, whatever its depth.
        /// </summary>
        internal bool Holds(Vector3 point)
        {
            return Math.Abs(point.x - center.x) <= extents.x && Math.Abs(point.y - center.y) <= extents.y;
        }
    }

    /// <summary>
    /// The one camera: at z -10 looking along z, 100 pixels a world unit, the world's origin at the
    /// centre of an 800 x 600 screen whose origin is its bottom left corner. Screen z is depth.
    /// </summary>
    public class Camera
    {
        public static Camera main = new Camera();

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(400 + position.x * 100, 300 + position.y * 100, position.z + 10);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3((position.x - 400) / 100, (position.y - 300) / 100, position.z - 10);
        }
    }

    public abstract class Collider2D : Component
    {
        public Bounds bounds => new Bounds { center = transform.position, extents = halfSize };
        internal abstract Vector3 halfSize { get; }
    }

    /// <summary>
    /// Size in world units; z is unused.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector3 size = new Vector3(1, 1, 0);
        internal override Vector3 halfSize => new Vector3(size.x / 2, size.y / 2, 0);
    }

    /// <summary>
    /// A blank placeholder clip: a name and a length in seconds.
    /// </summary>
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool mute;
        public bool playOnAwake;
        long? playedAt;
        /// <summary>
        /// What the frame started, heard at its end with each source's mute as it then stands.
        /// </summary>
        static List<(AudioSource source, string sound)> started = new List<(AudioSource, string)>();

        /// <summary>
        /// True while the clip's length has not run out, in real time, since Play.
        /// </summary>
        public bool isPlaying => playedAt != null && Environment.TickCount64 - playedAt < clip.length * 1000;

        void Awake()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        public void Play()
        {
            playedAt = Environment.TickCount64;
            started.Add((this, clip.name));
        }

        public void PlayOneShot(AudioClip clip, float volume)
        {
            started.Add((this, $"{clip.name} at {volume}"));
        }

        internal static void Output()
        {
            started.ForEach(s => Console.WriteLine("sound " + s.sound + (s.source.mute ? " (muted)" : "")));
            started.Clear();
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Console.WriteLine("particles " + gameObject.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
