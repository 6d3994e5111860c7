using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Shows and hides through its CanvasGroup. Game time is paused while the panel is shown, and the
/// time scale that was running before it opened is restored on hide.
/// </summary>
public class Panel : MonoBehaviour
{
    [SerializeField]
    private UnityEvent onShow;
    [SerializeField]
    private UnityEvent onHide;

    private float openTimescale;

    private CanvasGroup group;
    /// <summary>
    /// Needs a CanvasGroup on the same GameObject. It is looked up once, on first use.
    /// </summary>
    public CanvasGroup Group
    {
        get
        {
            if (group == null)
            {
                group = GetComponent<CanvasGroup>();
            }
            return group;
        }
    }

    private void Start()
    {
        openTimescale = Time.timeScale;
    }

    public void Show()
    {
        ChangeVisibilityState(true);
    }

    public void Hide()
    {
        ChangeVisibilityState(false);
    }

    public void ChangeVisibilityState(bool state)
    {
        bool wasShown = Group.alpha == 1;

        // Only alpha and input change. The GameObject stays active, so its scripts keep running
        // while hidden.
        Group.alpha = state ? 1 : 0;

        Group.interactable = state;
        Group.blocksRaycasts = state;

        if (!state)
        {
            Time.timeScale = openTimescale;
            onHide.Invoke();
        }
        else
        {
            // The current scale is saved before it is zeroed, so Hide can return to it. A panel
            // that is already shown keeps the scale it saved when it opened.
            if (!wasShown)
            {
                openTimescale = Time.timeScale;
            }
            Time.timeScale = 0;
            onShow.Invoke();
        }
    }
}
