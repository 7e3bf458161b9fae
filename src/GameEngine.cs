/// <summary>
/// Routes events to the UI plugin.
/// </summary>
public class GameEngine : ScriptableSingleton<GameEngine>
{
    private IUIPlugin uiPlugin = new IUIPlugin();

    public void SendEvent(IEvent evt)
    {
        uiPlugin.SendEvent(evt);
    }

    public T QueryPlugin<T>() where T : class
    {
        return uiPlugin as T;
    }
}
