/*
 * Asks the player for a quantity. Open stores a Response, the item, the slider maximum and an
 * optional callback, then shows the window and its background. Slider changes are rounded into
 * dropCount and shown on the label. Confirm runs the callback, then calls the Response with the
 * count if it is positive, resets and hides. Close hides the window without calling the Response.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopUpHowMany : BaseUIWindow
{
    /// <summary>
    /// Receives the chosen item and count when the player confirms.
    /// </summary>
    public delegate void Response(IconItem item, int count);

    [SerializeField]
    private Slider m_slider;
    [SerializeField]
    private Text countLabel;
    [SerializeField]
    private Button confirmButton;
    [SerializeField]
    private Button selectAllButton;
    [SerializeField]
    private Button closeButton;
    [SerializeField]
    private RectTransform background;

    private IconItem curItem;
    private int dropCount;
    private Response action;
    private Action OnAnyButtonClick;

    protected override void Awake()
    {
        base.Awake();
        m_slider.onValueChanged.AddListener(UpdateTextCount);
        confirmButton.onClick.AddListener(OnConfirmClick);
        selectAllButton.onClick.AddListener(OnTakeAllClick);
        closeButton.onClick.AddListener(OnCloseClick);
        background.gameObject.SetActive(false);
    }

    private void UpdateTextCount(float n_value)
    {
        // Rounds the slider value, so 2.6 becomes 3.
        dropCount = Mathf.RoundToInt(n_value);
        countLabel.text = dropCount.ToString();
    }

    private void OnConfirmClick()
    {
        if (OnAnyButtonClick != null)
            OnAnyButtonClick();
        // The callback has already run at this point, but a count of 0 skips the Response.
        if (dropCount > 0 && action != null)
            action.Invoke(curItem, dropCount);
        m_slider.value = 0;
        dropCount = 0;
        Singleton<AudioManager>.Instance.PlaySound("howManyPopUp_onOkClick");
        SetActive(false);
        background.gameObject.SetActive(false);
    }

    private void OnTakeAllClick()
    {
        // Setting the value fires onValueChanged when it changes, which updates dropCount and the
        // label through UpdateTextCount.
        m_slider.value = m_slider.maxValue;
    }

    private void OnCloseClick()
    {
        SetActive(false);
        m_slider.value = 0;
        dropCount = 0;
        // Unlike confirm, closing drops the stored Response, so a later confirm without a new Open
        // calls nothing.
        action = null;
        background.gameObject.SetActive(false);
        if (OnAnyButtonClick != null)
            OnAnyButtonClick();
    }

    public void Open(Response action, IconItem item, int maxValue, Action clickCallback = null)
    {
        this.action = action;
        OnAnyButtonClick = clickCallback;
        m_slider.maxValue = maxValue;
        // maxValue is set before the value is reset, so the slider's range applies to the new item
        // from the start.
        m_slider.value = 0;
        curItem = item;
        background.gameObject.SetActive(true);
        SetActive(true);
    }

    public void Close()
    {
        OnCloseClick();
    }
}
