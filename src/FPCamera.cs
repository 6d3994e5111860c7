using UnityEngine;

/// <summary>
/// The player's camera; worn special items hang under its transform.
/// </summary>
public class FPCamera : MonoBehaviour
{
}
