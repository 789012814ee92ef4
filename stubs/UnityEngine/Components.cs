// Stand-in for the Unity engine's built-in components: camera and ray casts, colliders and collisions,
// rigid bodies, audio, particles and the animator. Nothing is simulated or rendered: they hold their state,
// and the start hands the physics events in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        /// <summary>Screen point (x, y) looks at world point (x, y): the ray starts at the camera's depth and runs along +z.</summary>
        public Ray ScreenPointToRay(Vector3 point) => new Ray(new Vector3(point.x, point.y, transform.position.z), new Vector3(0, 0, 1));
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest live collider whose box the ray crosses within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            foreach (var c in Engine.Live<Collider>())
            {
                Vector3 low = c.transform.position + c.center - c.size * 0.5f, high = low + c.size;
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i];
                    if (d == 0)
                    {
                        if (o < low[i] || o > high[i]) near = float.PositiveInfinity;
                        continue;
                    }
                    float t1 = (low[i] - o) / d, t2 = (high[i] - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far)
                {
                    hit = new RaycastHit { collider = c };
                    maxDistance = near;
                }
            }
            return hit.collider != null;
        }
    }

    /// <summary>A box around the object's position.</summary>
    public class Collider : Behaviour
    {
        public Vector3 center, size = Vector3.one;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public RigidbodyConstraints constraints;
        public bool sleeping;

        public void Sleep()
        {
            sleeping = true;
            velocity = angularVelocity = Vector3.zero;
        }

        public void WakeUp() => sleeping = false;
    }

    public sealed class AudioClip : Object
    {
        public float length = 1;
    }

    /// <summary>Plays nothing aloud: it keeps time, so isPlaying is true while a clip would sound (unscaled time, as audio runs).</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true, loop, mute;
        public float volume = 1;
        double until;

        public bool isPlaying => Engine.clock < until;
        public void Play() => until = loop ? double.MaxValue : Engine.clock + (clip ? clip.length : 0);
        public void Stop() => until = 0;
        public void PlayOneShot(AudioClip sound) => until = Math.Max(until, Engine.clock + sound.length);
    }

    public sealed class ParticleSystem : Component
    {
        public float startSpeed;
    }

    public sealed class Animator : Behaviour
    {
        public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => parameters[name] = value;
    }
}
