using System.Collections.Generic;

/// <summary>
/// Hands events to the registered observers in the order they were registered, skipping
/// destroyed ones, until one consumes it.
/// </summary>
public class IUIPlugin
{
    private List<KeyValuePair<string, IEventObserver>> observers = new List<KeyValuePair<string, IEventObserver>>();

    /// <summary>
    /// A name registered again replaces the earlier observer and moves to the end.
    /// </summary>
    public void RegisterObserver(string name, IEventObserver observer)
    {
        UnregisterObserver(name);
        observers.Add(new KeyValuePair<string, IEventObserver>(name, observer));
    }

    public void UnregisterObserver(string name)
    {
        observers.RemoveAll(o => o.Key == name);
    }

    /// <summary>
    /// Walks a copy, since a handler may load or unload widgets.
    /// </summary>
    public void SendEvent(IEvent evt)
    {
        foreach (var o in observers.ToArray())
        {
            if (o.Value != null && o.Value.OnEvent(evt))
            {
                break;
            }
        }
    }
}
