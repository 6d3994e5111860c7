/*
 * Base for every test: it clears the engine host, points the data folder at a new temporary
 * directory, resets the prefab cache, and collects log messages. Helpers build components with
 * their serialized fields set before activation, register audio clips as resources, assemble a
 * full player, and advance frames by a chosen delta time. Tests are not run in parallel because
 * all of them share the static engine, the data path and the managers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and a fresh data folder, and hears the log.
/// </summary>
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// Receives every log message that is not an error, including warnings.
    /// </summary>
    protected readonly List<string> logs = new List<string>();
    /// <summary>
    /// Receives only LogType.Error messages, so tests can count errors exactly.
    /// </summary>
    protected readonly List<string> errors = new List<string>();

    protected SceneTest()
    {
        EngineHost.Clear();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.logMessageReceived += OnLog;
        // A new empty cache keeps prefabs loaded by an earlier test from being found in this one.
        EngineHost.SetField(ObjectManager.Instance, "prefabCache", new Dictionary<string, GameObject>());
    }

    public void Dispose()
    {
        // Without this, log messages from later tests would also go into this instance's lists.
        Application.logMessageReceived -= OnLog;
    }

    private void OnLog(string text, string stackTrace, LogType type)
    {
        (type == LogType.Error ? errors : logs).Add(text);
    }

    /// <summary>
    /// A GameObject with T, its serialized fields set as a scene file would, then activated.
    /// </summary>
    protected static T Make<T>(string name, Transform parent = null, params object[] fields) where T : Component
    {
        GameObject go = new GameObject(name);
        // The object stays inactive while fields are set, so the component starts up with the
        // values a scene file would give it.
        go.SetActive(false);
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        T component = go.AddComponent<T>();
        // The fields come as name/value pairs, so an odd count leaves a name without a value.
        for (int i = 0; i < fields.Length; i += 2)
        {
            EngineHost.SetField(component, (string)fields[i], fields[i + 1]);
        }
        go.SetActive(true);
        return component;
    }

    protected static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return go;
    }

    protected static T Part<T>(string name, Transform parent) where T : Component
    {
        return Child(name, parent).AddComponent<T>();
    }

    protected static AudioClip Clip(string name, float seconds = 1)
    {
        // Mono at 1000 samples per second, so seconds × 1000 samples lasts that many seconds. For
        // example, 0.5 gives 500 samples.
        AudioClip clip = AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
        EngineHost.AddResource("Sounds/" + name, clip);
        return clip;
    }

    /// <summary>
    /// The managers and the player: root with its collider on layer 30, handlers in children, the
    /// radiation skin. Yellow hurts by 5 and red by 10 every second.
    /// </summary>
    protected static Player MakePlayer()
    {
        Clip("pant");
        Make<AudioManager>("Audio");
        // The UIManager is created only when there is no instance, so a second call does not build
        // another one.
        if (UIManager.Instance == null)
        {
            Make<UIManager>("UI");
        }
        GameObject root = new GameObject("Player");
        // Layer 30 is the player layer that the chemical-zone test relies on.
        root.SetActive(false);
        root.layer = 30;
        root.AddComponent<BoxCollider>();
        Player player = root.AddComponent<Player>();
        GameObject body = Child("Body", root.transform);
        body.AddComponent<FPPlayer>();
        body.AddComponent<FPPlayerDamageHandler>();
        body.AddComponent<ToxicityHandler>();
        RadiationHandler radiation = Child("Radiation", root.transform).AddComponent<RadiationHandler>();
        EngineHost.SetField(radiation, "skin", Child("Skin", root.transform).AddComponent<UnityEngine.UI.Image>());
        EngineHost.SetField(radiation, "radiationSound", new[] { Clip("geiger", 0.5f) });
        EngineHost.SetField(radiation, "yellowStateDamage", new ColorTransition.DamageData { damage = 5, delay = 1 });
        EngineHost.SetField(radiation, "redStateDamage", new ColorTransition.DamageData { damage = 10, delay = 1 });
        root.SetActive(true);
        return player;
    }

    /// <summary>
    /// Each frame advances the engine by deltaTime, 0.1 s unless given, so count × deltaTime is the
    /// time that passes.
    /// </summary>
    protected static void Frames(int count, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.Frame(deltaTime);
        }
    }
}
