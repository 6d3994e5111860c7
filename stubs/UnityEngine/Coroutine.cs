// A stand-in for the Unity engine: coroutines and the values they yield.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class YieldInstruction
{
}

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public sealed class WaitForEndOfFrame : YieldInstruction
{
}

public sealed class Coroutine : YieldInstruction
{
    internal readonly MonoBehaviour owner;
    internal readonly IEnumerator routine;
    internal readonly string methodName;
    internal bool done;
    private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    private object waitingOn;
    private int yieldFrame;
    private int endFrame;
    private double yieldTime;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
    {
        this.owner = owner;
        this.routine = routine;
        this.methodName = methodName;
        stack.Push(routine);
    }

    /// <summary>Whether the coroutine should resume in this phase of the current frame.</summary>
    internal bool IsReady(bool endOfFrame)
    {
        if (done)
        {
            return false;
        }
        if (waitingOn is WaitForEndOfFrame)
        {
            return endOfFrame && EngineHost.frameCount >= endFrame;
        }
        if (endOfFrame)
        {
            return false;
        }
        if (waitingOn is Coroutine inner)
        {
            return inner.done;
        }
        if (EngineHost.frameCount <= yieldFrame)
        {
            return false;
        }
        if (waitingOn is WaitForSeconds wait)
        {
            return EngineHost.scaledTime - yieldTime >= wait.seconds - 1e-5;
        }
        return true;
    }

    /// <summary>Runs the coroutine up to its next yield (nested enumerators run at once).</summary>
    internal void Advance()
    {
        while (!done)
        {
            IEnumerator top = stack.Peek();
            bool more;
            try
            {
                more = top.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                EngineHost.EndCoroutine(this);
                return;
            }
            if (done)
            {
                return;
            }
            if (!more)
            {
                stack.Pop();
                if (stack.Count == 0)
                {
                    EngineHost.EndCoroutine(this);
                    return;
                }
                continue;
            }
            object current = top.Current;
            if (current is IEnumerator nested)
            {
                stack.Push(nested);
                continue;
            }
            if (current is Coroutine inner && inner.done)
            {
                continue;
            }
            waitingOn = current;
            yieldFrame = EngineHost.frameCount;
            yieldTime = EngineHost.scaledTime;
            endFrame = EngineHost.inFrame && !EngineHost.inEndOfFrame ? EngineHost.frameCount : EngineHost.frameCount + 1;
            return;
        }
    }
}
