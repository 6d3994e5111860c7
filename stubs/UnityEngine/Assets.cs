// A stand-in for the Unity engine: assets (clips, sprites, text, scriptable objects) and plain built-in components.
using System;
using System.Text;

namespace UnityEngine;

public sealed class AudioClip : Object
{
    private float clipLength;

    private AudioClip()
    {
    }

    public float length => clipLength;

    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
    {
        return new AudioClip { name = name, clipLength = (float)lengthSamples / frequency };
    }
}

/// <summary>No sound device: a playing source stays playing for its clip's length of game time.</summary>
public sealed class AudioSource : Behaviour
{
    private float remaining;

    [field: SerializeField]
    public bool playOnAwake { get; set; } = true;

    [field: SerializeField]
    public AudioClip clip { get; set; }

    public bool isPlaying => remaining > 0f;

    public void Play()
    {
        if (clip != null)
        {
            remaining = clip.length;
            Track();
        }
    }

    public void Stop()
    {
        remaining = 0f;
        EngineHost.playingSources.Remove(this);
    }

    public void PlayOneShot(AudioClip clip)
    {
        if (clip == null)
        {
            Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
            return;
        }
        remaining = Math.Max(remaining, clip.length);
        Track();
    }

    private void Track()
    {
        if (!EngineHost.playingSources.Contains(this))
        {
            EngineHost.playingSources.Add(this);
        }
    }

    internal void Tick(float deltaTime)
    {
        remaining -= deltaTime;
        if (remaining <= 0f)
        {
            Stop();
        }
    }
}

public class Collider : Component
{
    [field: SerializeField]
    public bool isTrigger { get; set; }

    [field: SerializeField]
    public bool enabled { get; set; } = true;
}

public class BoxCollider : Collider
{
}

public class SphereCollider : Collider
{
}

public class Rigidbody : Component
{
}

public sealed class CanvasGroup : Behaviour
{
    [field: SerializeField]
    public float alpha { get; set; } = 1f;

    [field: SerializeField]
    public bool interactable { get; set; } = true;

    [field: SerializeField]
    public bool blocksRaycasts { get; set; } = true;
}

/// <summary>A blank sprite: only its name means anything here.</summary>
public sealed class Sprite : Object
{
}

public class TextAsset : Object
{
    private readonly string content;
    private readonly byte[] raw;

    public TextAsset(string text)
    {
        content = text;
    }

    /// <summary>Binary data, such as a file loaded from disk: the raw bytes are kept.</summary>
    public TextAsset(byte[] bytes)
    {
        raw = bytes;
        content = Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
    }

    public string text => content;

    public byte[] bytes => raw ?? Encoding.UTF8.GetBytes(content ?? "");
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject
    {
        return (T)CreateInstance(typeof(T));
    }

    /// <summary>Constructs the object, then calls its Awake and OnEnable if it has them.</summary>
    public static ScriptableObject CreateInstance(Type type)
    {
        ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
        Serializer.FillNulls(instance, 0);
        EngineHost.Call(instance, "Awake", null);
        EngineHost.Call(instance, "OnEnable", null);
        return instance;
    }
}
