using UnityEngine;

public class AdaptiPhoneX : MonoBehaviour
{
    public enum TYPE
    {
        ABSOLUTE,
        OFFSET,
    }

    /// <summary>
    /// Set per object in the Inspector.
    /// </summary>
    public TYPE Type;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
