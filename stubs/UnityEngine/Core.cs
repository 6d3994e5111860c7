// A stand-in for the Unity engine: Mathf, Random, Time, Debug and Application.
using System;
using System.IO;

namespace UnityEngine;

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
    public static float Clamp01(float value) => Clamp(value, 0f, 1f);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);

    /// <summary>Halves round to even, as Unity's.</summary>
    public static int RoundToInt(float f) => (int)Math.Round(f);
    public static float Min(float a, float b) => a < b ? a : b;
    public static int Min(int a, int b) => a < b ? a : b;
    public static float Max(float a, float b) => a > b ? a : b;
    public static int Max(int a, int b) => a > b ? a : b;
}

public static class Random
{
    private static System.Random generator = new System.Random();

    public static float value => (float)generator.NextDouble();

    /// <summary>max is exclusive.</summary>
    public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

    public static float Range(float min, float max) => min + (max - min) * (float)generator.NextDouble();
}

public static class Time
{
    public static float deltaTime { get; internal set; }

    public static float unscaledDeltaTime { get; internal set; }

    public static float timeScale { get; set; } = 1f;

    public static float time => (float)EngineHost.scaledTime;
}

public enum LogType
{
    Error,
    Assert,
    Warning,
    Log,
    Exception
}

public static class Debug
{
    public static void Log(object message) => Write(message, LogType.Log);

    public static void LogWarning(object message) => Write(message, LogType.Warning);

    public static void LogError(object message) => Write(message, LogType.Error);

    /// <summary>An exception from a message or a coroutine, logged as an error.</summary>
    internal static void LogException(Exception e)
    {
        string condition = e.GetType().FullName + ": " + e.Message;
        Console.Error.WriteLine(condition + Environment.NewLine + e.StackTrace);
        Application.Report(condition, e.StackTrace ?? "", LogType.Error);
    }

    private static void Write(object message, LogType type)
    {
        string text = message is null ? "Null" : message.ToString();
        string stackTrace = "";
        if (type == LogType.Log)
        {
            Console.WriteLine(text);
        }
        else
        {
            stackTrace = new System.Diagnostics.StackTrace(2, true).ToString();
            (type == LogType.Error ? Console.Error : Console.Out).WriteLine(type + ": " + text);
        }
        Application.Report(text, stackTrace, type);
    }
}

public static class Application
{
    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static event LogCallback logMessageReceived;

    private static string dataPath = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);

    /// <summary>Settable by the host; the folder is created when read.</summary>
    public static string persistentDataPath
    {
        get
        {
            Directory.CreateDirectory(dataPath);
            return dataPath;
        }
        set
        {
            dataPath = value;
        }
    }

    /// <summary>
    /// Fixed true in this stub; Unity gives false in the editor outside play mode.
    /// </summary>
    public static bool isPlaying => true;

    internal static void Report(string condition, string stackTrace, LogType type)
    {
        logMessageReceived?.Invoke(condition, stackTrace, type);
    }
}
