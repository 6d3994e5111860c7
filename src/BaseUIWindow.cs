using UnityEngine;

/// <summary>
/// A window shown and hidden through its CanvasGroup; its object stays active.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class BaseUIWindow : MonoBehaviour
{
    private CanvasGroup view;

    /// <summary>
    /// Looked up on first use, so SetActive works before Awake too.
    /// </summary>
    private CanvasGroup View
    {
        get
        {
            if (view == null)
            {
                view = GetComponent<CanvasGroup>();
            }
            return view;
        }
    }

    protected virtual void Awake()
    {
        view = GetComponent<CanvasGroup>();
    }

    public void SetActive(bool enable)
    {
        View.alpha = enable ? 1 : 0;
        View.blocksRaycasts = enable;
        View.interactable = enable;
    }
}
