// Stand-in for Unity, not the engine: slider and toggle.
using System;

namespace UnityEngine.UI;

public class Slider : Component
{
    /// <summary>
    /// Unclamped here; Unity clamps to minValue..maxValue, 0..1 by default.
    /// </summary>
    public float value;
}

public class Toggle : Component
{
    bool on;
    public readonly ToggleEvent onValueChanged = new();

    public bool isOn
    {
        get => on;
        set
        {
            if (on != value)
            {
                on = value;
                onValueChanged.listeners?.Invoke(value);
            }
        }
    }
}

public class ToggleEvent
{
    internal Action<bool> listeners;
    public void AddListener(Action<bool> call) => listeners += call;
}
