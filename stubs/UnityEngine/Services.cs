// Stand-in for the Unity engine, not Unity's code: vectors, input, log, saved prefs, 2D physics, sprites and sound.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine;

public record struct Vector2(float x, float y)
{
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
}

// The scripts' world is flat: z is left out.
public record struct Vector3(float x, float y)
{
    public static Vector3 up => new Vector3(0f, 1f);
    public float magnitude => MathF.Sqrt(x * x + y * y);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
}

// A rotation about z only, which is all the scripts use.
public record struct Quaternion(float zDegrees)
{
    public static Quaternion identity => default;
    /// <summary>
    /// x and y are dropped; Unity rotates about them too.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z) => new Quaternion(z);

    public static Vector3 operator *(Quaternion rotation, Vector3 v)
    {
        float radians = rotation.zDegrees * Mathf.PI / 180f, cos = MathF.Cos(radians), sin = MathF.Sin(radians);
        return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos);
    }
}

public record struct Color(float r, float g, float b)
{
    public static Color red => new Color(1f, 0f, 0f);
}

public static class Mathf
{
    public const float PI = MathF.PI;

    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
}

public static class Random
{
    public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
}

public enum KeyCode
{
    F,
    G,
    Q
}

public static class Input
{
    // The keys the host pressed in this frame.
    public static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    public static void DrawRay(Vector3 start, Vector3 direction, Color color, float duration)
    {
    }
}

public static class Application
{
    // Set by Quit: the host ends its loop.
    public static bool quit;
    public static void Quit() => quit = true;
}

// Kept in a text file at path, written at each change; every number is kept as a float.
public static class PlayerPrefs
{
    public static string path = "PlayerPrefs.txt";
    static (string path, Dictionary<string, float> values) loaded;

    static Dictionary<string, float> Values => (loaded = loaded.path == path ? loaded : (path, File.Exists(path)
        ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
        : new())).values;

    /// <summary>
    /// A value set with SetFloat comes back truncated; Unity keeps ints and floats apart and would
    /// return the default.
    /// </summary>
    public static int GetInt(string key, int defaultValue = 0) => (int)GetFloat(key, defaultValue);
    public static float GetFloat(string key, float defaultValue = 0f) => Values.GetValueOrDefault(key, defaultValue);
    public static bool HasKey(string key) => Values.ContainsKey(key);
    public static void SetInt(string key, int value) => SetFloat(key, value);
    public static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value.ToString(CultureInfo.InvariantCulture)));

    public static void SetFloat(string key, float value)
    {
        Values[key] = value;
        Save();
    }

    public static void DeleteKey(string key)
    {
        Values.Remove(key);
        Save();
    }
}

// Every collider is a circle.
public class Collider2D : Behaviour
{
    public float radius = 0.5f;
}

public struct LayerMask
{
    public int value;
}

public struct RaycastHit2D
{
    public Collider2D collider;
}

public static class Physics2D
{
    // The nearest collider on the mask's layers that the ray meets within the distance.
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, LayerMask layerMask)
    {
        var hit = new RaycastHit2D();
        Vector3 way = direction * (1f / ((Vector3)direction).magnitude);
        foreach (var collider in Engine.Live().Where(o => (layerMask.value & 1 << o.layer) != 0).SelectMany(o => o.GetComponents<Collider2D>()))
        {
            Vector3 from = (Vector3)origin - collider.transform.position;
            float along = from.x * way.x + from.y * way.y;
            float outside = from.x * from.x + from.y * from.y - collider.radius * collider.radius;
            float at = Math.Max(0f, -along - MathF.Sqrt(along * along - outside));
            if (along * along >= outside && (outside <= 0f || along <= 0f) && at <= distance)
            {
                distance = at;
                hit.collider = collider;
            }
        }
        return hit;
    }
}

// Keeps its colour and whether it is shown; nothing is drawn.
public class SpriteRenderer : Component
{
    public Color color;
    public bool enabled = true;
}

public class AudioClip : Object
{
}

// Keeps the clips played; no sound device.
public class AudioSource : Behaviour
{
    public readonly List<AudioClip> played = new List<AudioClip>();
    public void PlayOneShot(AudioClip clip) => played.Add(clip);
}
