using UnityEngine;

/// <summary>
/// The first-person player's state.
/// </summary>
public class FPPlayer : MonoBehaviour
{
    public class State
    {
        public bool Active;
    }

    /// <summary>
    /// Active once health has reached 0.
    /// </summary>
    public readonly State Dead = new State();

    public float GetPlayerHpPercent()
    {
        FPPlayerDamageHandler handler = transform.root.GetComponentInChildren<FPPlayerDamageHandler>();
        return handler.Health / handler.MaxHealth * 100;
    }
}
