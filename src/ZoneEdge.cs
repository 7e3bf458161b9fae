using UnityEngine;

/// <summary>
/// The bottom edge (a trigger): the player touching it goes up at no less than minY, and the
/// combo ends.
/// </summary>
public class ZoneEdge : MonoBehaviour
{
    public float minY;

    void OnTriggerEnter2D(Collider2D other)
    {
        var player = other.GetComponent<Player>();
        if (player == null)
        {
            return;
        }
        var velocity = player.m_Rigidbody.velocity;
        velocity.y = Mathf.Max(velocity.y, minY);
        player.m_Rigidbody.velocity = velocity;
        GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.ID.ResetCombo));
    }
}
