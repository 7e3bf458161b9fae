using XLua;

/// <summary>
/// Holds the Lua state every LuaWidget shares.
/// </summary>
public class GameScript : MonoBehaviourSingleton<GameScript>
{
    public LuaEnv Global { get; private set; }

    void Awake()
    {
        Global = new LuaEnv();
    }

    void OnDestroy()
    {
        Global.Dispose();
    }
}
