using UnityEngine;

/// <summary>
/// The bottom edge in its deadly form (a trigger): the player touching it loses the level.
/// </summary>
public class ZoneDeath : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        var player = other.GetComponent<Player>();
        if (player == null || player.IsGameOver)
        {
            return;
        }
        GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.ID.GameFinish, new CmdEvent.GameFinishArgs() { IsDead = true }));
        player.Dead();
    }
}
