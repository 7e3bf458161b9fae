/// <summary>
/// Debug switches. IsBottomDead makes the bottom edge a death zone.
/// </summary>
public class Debugger : MonoBehaviourSingleton<Debugger>
{
    public bool IsBottomDead;
}
