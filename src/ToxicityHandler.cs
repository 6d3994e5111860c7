using UnityEngine;

/// <summary>
/// The poison the player has taken in, between 0 and its maximum.
/// </summary>
public class ToxicityHandler : MonoBehaviour
{
    [SerializeField]
    private float maxToxicity = 100;

    private float toxicity;

    public float Toxicity
    {
        get { return toxicity; }
    }

    public void AddToxicity(float value)
    {
        toxicity = Mathf.Clamp(toxicity + value, 0, maxToxicity);
    }
}
