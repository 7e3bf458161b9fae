/// <summary>
/// Engine-level event ids, numbered apart from CmdEvent's.
/// </summary>
public enum GameEvent
{
    EVENT_UPDATE_REWARD = 1001,
}
