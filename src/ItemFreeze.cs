using UnityEngine;

/// <summary>
/// The FREEZE item: a hit freezes every obstacle on screen, with the effect at this item.
/// </summary>
public class ItemFreeze : ItemBase
{
    protected override void OnHitPlayer(Player player)
    {
        base.OnHitPlayer(player);
        GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.ID.FreezeAll, new CmdEvent.FreezeArgs() { Pos = transform.position }));
    }
}
