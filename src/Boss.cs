using renrivel;
using UnityEngine;

/// <summary>
/// The level's boss. Every player hit takes the ATK upgrade's damage off its HP and pays that
/// much as score; at 0 HP the level is won.
/// </summary>
public class Boss : Obstacle
{
    /// <summary>
    /// Set in the boss prefab.
    /// </summary>
    public int TotalHP = 100;

    /// <summary>
    /// Local y (canvas units) below which the boss turns back up: the bottom edge is a trigger,
    /// not a wall, and the boss must stay on screen to be beaten.
    /// </summary>
    public float FloorY = -100;

    int HP;

    void Awake()
    {
        HP = TotalHP;
    }

    void Update()
    {
        var body = Rigidbody2D;
        if (body != null && transform.localPosition.y < FloorY && body.velocity.y < 0)
        {
            body.velocity = new Vector2(body.velocity.x, -body.velocity.y);
        }
    }

    public int GetHP()
    {
        return HP;
    }

    public int GetTotalHP()
    {
        return TotalHP;
    }

    /// <summary>
    /// A world point on the collider's circle, in a random direction.
    /// </summary>
    public Vector3 GetRandomEdgePoint()
    {
        var circle = GetComponent<CircleCollider2D>();
        if (circle == null)
        {
            return transform.position;
        }
        float angle = Random.Range(0, 2 * Mathf.PI);
        return transform.TransformPoint(circle.offset + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * circle.radius);
    }

    protected override void OnHitPlayer(Player player)
    {
        int atkType = (int)GameConfigUpgradeLevel.ITEMTYPE.ATK;
        int level = MonoBehaviourSingleton<GameUser>.GetSingleton().GetUpgradeLevelById(atkType);
        int damage = (int)MonoBehaviourSingleton<GameConfig>.GetSingleton().GetUpgradeLevelByIdAndLevel(atkType, level).data;
        HP = Mathf.Max(0, HP - damage);

        GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.ID.HitEnemy));
        GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.ID.GetScore, new CmdEvent.GetRewardArgs() { Score = damage }));
        if (HP == 0)
        {
            // Broken also keeps later hits out, so the win is sent once.
            Broken = true;
            GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.ID.GameFinish, new CmdEvent.GameFinishArgs() { IsDead = false }));
        }
    }
}
