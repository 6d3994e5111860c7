using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// One button of the action popup: a Button with a child Text and a child Image. It is shown and
/// hidden through a CanvasGroup, so its object stays active and the popup keeps finding it.
/// </summary>
public class ActionButton : MonoBehaviour
{
    private Button button;
    private Text label;
    private Image icon;
    private CanvasGroup view;
    private UnityAction onClick;

    /// <summary>
    /// The parts are looked up on first use, whatever order they were added in.
    /// </summary>
    private void FindParts()
    {
        if (button != null)
        {
            return;
        }
        button = GetComponent<Button>();
        label = GetComponentInChildren<Text>();
        // The Button's own Image is the background; the icon is the Image of a child.
        foreach (Image image in GetComponentsInChildren<Image>())
        {
            if (image.gameObject != gameObject)
            {
                icon = image;
                break;
            }
        }
        view = GetComponent<CanvasGroup>();
        if (view == null)
        {
            view = gameObject.AddComponent<CanvasGroup>();
        }
    }

    public void SetupButton(ActionPopUp.ButtonDescription description, Action action)
    {
        ResetButton();
        if (label != null)
        {
            label.text = description.name;
        }
        if (icon != null)
        {
            icon.sprite = description.icon;
        }
        RectTransform rect = GetComponent<RectTransform>();
        if (rect != null && description.rectData != null)
        {
            rect.anchoredPosition = description.rectData.anchoredPosition;
            rect.sizeDelta = description.rectData.sizeDelta;
        }
        onClick = () => action();
        button.onClick.AddListener(onClick);
        button.interactable = true;
        SetVisible(true);
    }

    public void ResetButton()
    {
        FindParts();
        if (onClick != null)
        {
            button.onClick.RemoveListener(onClick);
            onClick = null;
        }
        button.interactable = false;
        SetVisible(false);
    }

    private void SetVisible(bool visible)
    {
        view.alpha = visible ? 1 : 0;
        view.blocksRaycasts = visible;
        view.interactable = visible;
    }
}
