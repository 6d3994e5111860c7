using System;
using UnityEngine;

/// <summary>
/// Where a popup button sits: its RectTransform's anchored position and size.
/// </summary>
[Serializable]
public class RectTransformData
{
    public Vector2 anchoredPosition;
    public Vector2 sizeDelta;
}
