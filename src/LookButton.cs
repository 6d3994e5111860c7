/*
 * Shows the name of the current interaction object on a button's child Text, and makes the button
 * clickable while the object has a name. Targets arrive through
 * EventManager.OnGetInteractionObject; the subscriptions are added in OnEnable and removed in
 * OnDisable. Text.enabled tracks whether there is a target, while weapon zoom and conversations
 * toggle the Text's GameObject. Those events therefore hide the label without losing the last
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

public class LookButton : MonoBehaviour
{
    private Button m_button;
    private Text m_text;
    private InteractionObject m_InteractionObject;

    public bool isActive
    {
        get { return m_text.enabled == true; }
    }

    private void Awake()
    {
        m_button = GetComponent<Button>();
        m_text = GetComponentInChildren<Text>();
        // The label starts hidden until an interaction object with a name arrives.
        if (m_text.enabled) m_text.enabled = false;
    }

    private void OnEnable()
    {
        EventManager.Instance.OnGetInteractionObject += SetText;
        EventManager.Instance.OnWeaponZoom += HideText;
        EventManager.Instance.OnStartConversation += Hide;
        EventManager.Instance.OnStopConversation += Unhide;
    }

    private void OnDisable()
    {
        EventManager.Instance.OnGetInteractionObject -= SetText;
        EventManager.Instance.OnWeaponZoom -= HideText;
        EventManager.Instance.OnStartConversation -= Hide;
        EventManager.Instance.OnStopConversation -= Unhide;
    }

    private void Hide()
    {
        HideText(true);
    }

    private void Unhide()
    {
        HideText(false);
    }

    /// <summary>
    /// A true argument hides the label's GameObject and false shows it, the reverse of SetActive.
    /// </summary>
    private void HideText(bool enabled)
    {
        m_text.gameObject.SetActive(!enabled);
    }

    /// <summary>
    /// Fetches the Button itself if it is not cached yet, so listeners can be added even before
    /// Awake.
    /// </summary>
    public void AddListener(UnityEngine.Events.UnityAction action)
    {
        if (m_button != null)
        {
            m_button.onClick.AddListener(action);
        }
        else
        {
            m_button = GetComponent<Button>();
            m_button.onClick.AddListener(action);
        }
    }

    public void SetText(InteractionObject interactionObject)
    {
        if (interactionObject != null && interactionObject.GetName != null)
        {
            if (!m_text.enabled)
            {
                m_text.enabled = true;
            }
            m_text.text = interactionObject.GetName;
            m_button.interactable = true;
        }
        else
        {
            // The button is made non-interactable only when the label was enabled. If the label
            // was already off, interactable is left unchanged.
            if (m_text.enabled)
            {
                m_text.enabled = false;
                m_button.interactable = false;
            }
        }
        // Stored even when null, so SetTextEnabled does nothing while there is no target.
        m_InteractionObject = interactionObject;
    }

    public void SetTextEnabled(bool enabled)
    {
        // The XOR is true only when the requested state differs from the current one, so enabled
        // is written only on a change.
        if (m_InteractionObject != null && m_text.enabled ^ enabled)
        {
            m_text.enabled = enabled;
        }
    }
}
