/*
 * Forwards a click on its object to onClick, passing the object and the event data; Get gives
 * callers one listener per object, adding it only when none is there.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Calls onClick when its object is clicked.
/// </summary>
public class IUIEventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    public delegate void VoidDelegate(GameObject go, BaseEventData eventData);

    public VoidDelegate onClick;

    public static IUIEventTriggerListener Get(GameObject go)
    {
        // Assigning onClick with = on a reused listener replaces any earlier handler.
        IUIEventTriggerListener listener = go.GetComponent<IUIEventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<IUIEventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject, eventData);
        }
    }
}
