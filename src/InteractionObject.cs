using UnityEngine;

/// <summary>
/// Something in the world the player can look at and use.
/// </summary>
public interface InteractionObject
{
    string GetName { get; }
    Sprite GetSprite { get; }
    void OnUse(Player actor);
    bool CanInteract(Player actor);
}
