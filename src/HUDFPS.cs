using UnityEngine;

/// <summary>
/// Frame rate display on the UI canvas; draws nothing here.
/// </summary>
public class HUDFPS : MonoBehaviour
{
}
