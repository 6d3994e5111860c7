// A stand-in for the Unity engine: Transform and RectTransform (position and rotation only, no scale).
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();

    public Transform parent => parentTransform;

    /// <summary>Local position and rotation are kept in both overloads.</summary>
    public void SetParent(Transform parent)
    {
        SetParent(parent, true);
    }

    /// <summary>
    /// worldPositionStays is ignored in this stub, unlike Unity, where true keeps the world
    /// position by recomputing the local one.
    /// </summary>
    public void SetParent(Transform parent, bool worldPositionStays)
    {
        if (!ReferenceEquals(parent, parentTransform))
        {
            bool wasActive = owner.activeInHierarchy;
            Attach(parent);
            EngineHost.OnActiveChanged(owner, wasActive);
        }
    }

    internal void Attach(Transform parent)
    {
        parentTransform?.children.Remove(this);
        parentTransform = parent;
        parent?.children.Add(this);
    }

    public Transform root
    {
        get
        {
            Transform t = this;
            while (t.parentTransform is not null)
            {
                t = t.parentTransform;
            }
            return t;
        }
    }

    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];

    [field: SerializeField]
    public Vector3 localPosition { get; set; }

    [field: SerializeField]
    public Quaternion localRotation { get; set; } = Quaternion.identity;

    public Vector3 position
    {
        get
        {
            return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
        }
        set
        {
            localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }
    }

    public Quaternion rotation
    {
        get
        {
            return parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
        }
        set
        {
            localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
    }

    public Vector3 forward => rotation * Vector3.forward;

    public void Rotate(Vector3 axis, float angle)
    {
        localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
    }
}

public sealed class RectTransform : Transform
{
    [field: SerializeField]
    public Vector2 anchoredPosition { get; set; }

    [field: SerializeField]
    public Vector2 sizeDelta { get; set; }
}
