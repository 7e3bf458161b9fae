/*
 * Checks GameUser's level records and its upgrade rule after a fresh Boot.
 */
using jalvotia;
using UnityEngine;
using Xunit;

public class UserTests
{
    [Fact]
    public void LevelInfoIsReplacedByMoreStars()
    {
        Host.Boot();
        var user = GameUser.GetSingleton();
        // A second record for the same level with more stars replaces the first, so the list keeps
        // a single entry.
        user.UpdateLevelInfo(new UserInfo.LevelInfo { LevelIndex = 0, LevelStar = 2 });
        user.UpdateLevelInfo(new UserInfo.LevelInfo { LevelIndex = 0, LevelStar = 3 });
        Assert.Equal(3, user.GetLevelInfo(0).LevelStar);
        Assert.Single(user.UserInfo.LevelInfos);
    }

    [Fact]
    public void UpgradableWhenANextLevelIsAffordable()
    {
        Host.Boot();
        var user = GameUser.GetSingleton();
        // The cheapest level-2 upgrade among ids 0 to 2 is the threshold: one coin short is not
        // upgradable, and the exact price is.
        var cheapest = int.MaxValue;
        for (int i = 0; i < 3; i++)
        {
            cheapest = Mathf.Min(cheapest, GameConfig.GetSingleton().GetUpgradeLevelByIdAndLevel(i, 2).price);
        }
        user.UserInfo.Coin = cheapest - 1;
        Assert.False(user.Upgradable());
        user.UserInfo.Coin = cheapest;
        Assert.True(user.Upgradable());
        for (int i = 0; i < 3; i++)
        {
            // At level 99 no next level exists, so even a million coins cannot upgrade.
            user.UserInfo.UpgradeLevel[i] = 99;
        }
        user.UserInfo.Coin = 1000000;
        Assert.False(user.Upgradable());
    }
}
