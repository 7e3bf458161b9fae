using UnityEngine;

/// <summary>
/// Something the player can hit: rocks, items and the boss. The obstacle side detects the hit,
/// through a solid contact or a trigger with the Player's object, and hands it to OnHitPlayer.
/// </summary>
public class Obstacle : MonoBehaviour
{
    /// <summary>
    /// Set once the obstacle is broken or beaten; UIMain removes it then.
    /// </summary>
    protected bool Broken;

    /// <summary>
    /// Set by Freeze, so that nothing puts the body back in motion.
    /// </summary>
    protected bool Frozen;

    /// <summary>
    /// Looked up on every call, because UIMain moves item components to another object.
    /// </summary>
    public Rigidbody2D Rigidbody2D
    {
        get { return GetComponent<Rigidbody2D>(); }
    }

    public bool IsAlive()
    {
        return !Broken;
    }

    /// <summary>
    /// Stops the body where it is. It turns kinematic, so it stays in place and can still be hit.
    /// </summary>
    public void Freeze()
    {
        var body = Rigidbody2D;
        if (body == null)
        {
            return;
        }
        Frozen = true;
        body.velocity = Vector2.zero;
        body.angularVelocity = 0;
        body.isKinematic = true;
    }

    protected virtual void OnHitPlayer(Player player)
    {
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        OnTouch(collision.gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        OnTouch(other.gameObject);
    }

    void OnTouch(GameObject other)
    {
        var player = other.GetComponent<Player>();
        if (player != null && IsAlive())
        {
            OnHitPlayer(player);
        }
    }
}
