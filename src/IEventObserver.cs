using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Receives events from the UI plugin once registered there. A handler returning true consumes
/// the event, so observers registered later do not get it.
/// </summary>
public class IEventObserver : MonoBehaviour
{
    public delegate bool EventHandler(IEvent evt);

    private Dictionary<int, EventHandler> handlers = new Dictionary<int, EventHandler>();

    /// <summary>
    /// One handler per id; subscribing again replaces it.
    /// </summary>
    public void SubscribeEvent(int id, EventHandler handler)
    {
        handlers[id] = handler;
    }

    /// <summary>
    /// Returns whether the event was consumed; false when nothing here handles its id.
    /// </summary>
    public bool OnEvent(IEvent evt)
    {
        EventHandler handler;
        if (handlers.TryGetValue(evt.Id, out handler) && handler != null)
        {
            return handler(evt);
        }
        return false;
    }
}
