using UnityEngine;

/// <summary>
/// On-screen log console, toggled by UISystem.UpdateConsole; draws nothing here.
/// </summary>
public class LogConsole : MonoBehaviour
{
    public bool show;
}
