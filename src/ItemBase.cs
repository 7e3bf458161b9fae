using UnityEngine;

/// <summary>
/// Rocks and items. Once UIMain makes the body kinematic (after the boss appears), the item flies
/// along its up direction at Speed world units a second. A hit by the player breaks it.
/// </summary>
public class ItemBase : Obstacle
{
    public double Speed;

    void Update()
    {
        var body = Rigidbody2D;
        if (body != null && body.isKinematic && !Frozen)
        {
            body.velocity = transform.up * (float)Speed;
        }
    }

    protected override void OnHitPlayer(Player player)
    {
        Broken = true;
    }
}
