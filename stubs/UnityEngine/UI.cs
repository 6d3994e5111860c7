// A stand-in for the Unity engine: the UI components (state only, nothing is drawn).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI;

public abstract class Graphic : Behaviour
{
    [field: SerializeField]
    public Color color { get; set; } = Color.white;
}

public abstract class MaskableGraphic : Graphic
{
}

public class Image : MaskableGraphic
{
    [field: SerializeField]
    public Sprite sprite { get; set; }
}

public class Text : MaskableGraphic
{
    [field: SerializeField]
    public string text { get; set; } = "";
}

public class Selectable : Behaviour
{
    [field: SerializeField]
    public bool interactable { get; set; } = true;
}

public class Button : Selectable
{
    [Serializable]
    public class ButtonClickedEvent : UnityEvent
    {
    }

    [SerializeField]
    private ButtonClickedEvent m_OnClick;

    public Button()
    {
        m_OnClick = new ButtonClickedEvent();
    }

    public ButtonClickedEvent onClick
    {
        get { return m_OnClick; }
        set { m_OnClick = value; }
    }
}

/// <summary>value stays within minValue..maxValue; onValueChanged fires only when the stored value changes.</summary>
public class Slider : Selectable
{
    [Serializable]
    public class SliderEvent : UnityEvent<float>
    {
    }

    [SerializeField]
    private float m_MinValue;
    [SerializeField]
    private float m_MaxValue = 1f;
    [SerializeField]
    private float m_Value;
    [SerializeField]
    private SliderEvent m_OnValueChanged = new SliderEvent();

    public SliderEvent onValueChanged
    {
        get { return m_OnValueChanged; }
        set { m_OnValueChanged = value; }
    }

    public float minValue
    {
        get { return m_MinValue; }
        set
        {
            m_MinValue = value;
            Set(m_Value);
        }
    }

    public float maxValue
    {
        get { return m_MaxValue; }
        set
        {
            m_MaxValue = value;
            Set(m_Value);
        }
    }

    public float value
    {
        get { return m_Value; }
        set { Set(value); }
    }

    private void Set(float input)
    {
        // This stub has no wholeNumbers option, unlike Unity's Slider, which rounds the clamped
        // value when wholeNumbers is set.
        float clamped = Mathf.Clamp(input, m_MinValue, m_MaxValue);
        if (clamped != m_Value)
        {
            m_Value = clamped;
            m_OnValueChanged.Invoke(clamped);
        }
    }
}
