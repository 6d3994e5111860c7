using System;

/// <summary>
/// The colour states of a danger skin and the moves between them.
/// </summary>
public static class ColorTransition
{
    public enum State
    {
        None,
        Green,
        Yellow,
        Red
    }

    /// <summary>
    /// A move from one state to another; equal by value, so it serves as a dictionary key.
    /// </summary>
    public struct Transition
    {
        public readonly State from;
        public readonly State to;

        public Transition(State from, State to)
        {
            this.from = from;
            this.to = to;
        }

        public override string ToString()
        {
            return from + " -> " + to;
        }
    }

    /// <summary>
    /// Damage dealt every delay seconds.
    /// </summary>
    [Serializable]
    public class DamageData
    {
        public float damage;
        public float delay;
    }
}
