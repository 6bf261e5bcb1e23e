/*
 * Turns a Button into an on/off toggle. Each click, when Togglable, flips IsOn, raises OnToggled
 * with the new value and shows OnGraphic or OffGraphic to match. Setting IsOn directly updates the
 * graphics but raises no event. It runs in edit mode too, and Button is serialized but hidden, so
 * it is fetched only when empty.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[ExecuteInEditMode]
public class ToggleButton : MonoBehaviour
{
    /// <summary>
    /// Serializable so the bool event can be wired up in the inspector.
    /// </summary>
    [System.Serializable]
    public class OnToggleStateChangedEvent : UnityEvent<bool>
    {

    }

    [Tooltip("The graphic activated when the toggle is in the \"on\" state")]
    public RectTransform OnGraphic;
    [Tooltip("The graphic activated when the toggle is in the \"off\" state")]
    public RectTransform OffGraphic;
    [Tooltip("The state of the toggle")]
    [SerializeField]
    private bool isOn = true;
    public bool IsOn
    {
        get
        {
            return isOn;
        }
        set
        {
            isOn = value;
            _updateState();
        }
    }
    [Tooltip("Whether or not this toggle button is togglable")]
    public bool Togglable = true;

    public OnToggleStateChangedEvent OnToggled;

    [SerializeField]
    [HideInInspector]
    public Button Button;

    void Awake()
    {
        if (Button == null)
        {
            Button = GetComponent<Button>();
        }
        Button.onClick.AddListener(_button_OnClick);
    }

    public void Toggle()
    {
        IsOn = !IsOn;

        OnToggled.Invoke(IsOn);

        _updateState();
    }

    void _button_OnClick()
    {
        if (Togglable)
        {
            Toggle();
        }
    }

    void _updateState()
    {
        // Either graphic may be left unassigned; only the assigned ones are switched.
        if (OnGraphic != null)
        {
            OnGraphic.gameObject.SetActive(IsOn);
        }

        if (OffGraphic != null)
        {
            OffGraphic.gameObject.SetActive(!IsOn);
        }
    }
}
