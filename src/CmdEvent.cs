using UnityEngine;

/// <summary>
/// Event ids. Command names requests, ID names notices; a name found in both is one event and
/// has one value, and ID.RefreshUpgrade is the Upgrade command seen by its listeners.
/// </summary>
public class CmdEvent
{
    public enum Command
    {
        Upgrade = 1,
        Purchase = 2,
        Free = 3,
        PlayerStart = 4,
        GameFinish = 5,
        StartSlowmotion = 6,
        EndSlowmotion = 7,
    }

    public enum ID
    {
        GameFinish = Command.GameFinish,
        PlayerStart = Command.PlayerStart,
        RefreshUpgrade = Command.Upgrade,
        GetScore = 101,
        FlyEnd = 102,
        ResetCombo = 103,
        HitEnemy = 104,
        FreezeAll = 105,
        RefreshCoin = 106,
        RefreshSkin = 107,
    }

    public class GameFinishArgs
    {
        public bool IsDead { get; set; }
    }

    public class GetRewardArgs
    {
        public int Score { get; set; }
    }

    public class FlyEndArgs
    {
        public long Count { get; set; }
    }

    public class FreezeArgs
    {
        public Vector3 Pos { get; set; }
    }

    public class PurchaseArgs
    {
        public string ProductName { get; set; }
    }
}
