using UnityEngine;

/// <summary>
/// Rocks and the STONE item: broken by a hit, which counts toward the combo.
/// </summary>
public class ItemStone : ItemBase
{
    protected override void OnHitPlayer(Player player)
    {
        base.OnHitPlayer(player);
        GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.ID.HitEnemy));
    }
}
