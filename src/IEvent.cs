/// <summary>
/// An event id with optional arguments, sent through GameEngine.SendEvent.
/// </summary>
public class IEvent
{
    public int Id { get; private set; }
    public object Args { get; private set; }

    public IEvent(int id) : this(id, null)
    {
    }

    public IEvent(int id, object args)
    {
        Id = id;
        Args = args;
    }
}
