// Stand-in for the Unity engine's math, Transform, UI and scene API, which can't be had here: only the
// members the game's scripts call. Nothing is drawn, animated, lit or played; scenes come from the host.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Degrees, applied about z, then x, then y, as in Unity.
        public static Quaternion Euler(float x, float y, float z) => Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(Vector3.forward, z);

        static Quaternion Axis(Vector3 a, float degrees)
        {
            float s = MathF.Sin(degrees * MathF.PI / 360);
            return new Quaternion(a.x * s, a.y * s, a.z * s, MathF.Cos(degrees * MathF.PI / 360));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var p = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(p.x, p.y, p.z);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 forward => rotation * Vector3.forward;

        // Along the object's own axes.
        public void Translate(Vector3 v) => position += rotation * v;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(float x, float y, float z) => rotation *= Quaternion.Euler(x, y, z);

        // Turns forward (+z) to the point, keeping no roll.
        public void LookAt(Vector3 point)
        {
            var d = point - position;
            rotation = Quaternion.Euler(-MathF.Asin(d.y / d.magnitude) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
        }
    }

    public class Sprite : Object { }

    public class Light : Behaviour { }

    public class Animator : Behaviour
    {
        public string trigger;
        public void SetTrigger(string name) => trigger = name;
    }

    public class Animation : Behaviour
    {
        public string clip;
        public void Play(string animation) => clip = animation;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public readonly GameObject gameObject;
        public readonly ContactPoint[] contacts;

        // The host's collision with another object; the contact point is that object's position.
        public Collision(GameObject other)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint { point = other.transform.position } };
        }
    }

    public class AsyncOperation
    {
        public float progress;
    }
}

namespace UnityEngine.SceneManagement
{
    // A load happens at the end of the frame: the scene's objects are destroyed and its builder runs.
    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.pending = name;

        public static AsyncOperation LoadSceneAsync(string name)
        {
            LoadScene(name);
            // Loaded, and waiting for the frame's end to activate, as 0.9 means in Unity.
            return new AsyncOperation { progress = 0.9f };
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float current;
        public float maxValue = 1;
        public float value { get => current; set => current = Math.Clamp(value, 0, maxValue); }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour { }
}
