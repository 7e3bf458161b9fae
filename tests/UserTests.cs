using System.IO;
using jalvotia;
using UnityEngine;
using Xunit;

public class UserTests
{
    [Fact]
    public void FreshProfileIsSavedAndReadBack()
    {
        var save = Host.Boot();
        var user = GameUser.GetSingleton().UserInfo;
        Assert.Equal(new[] { 1 }, user.OwnSkins);
        Assert.Equal(1, user.UseSkin);
        Assert.Equal(new[] { 1, 1, 1 }, user.UpgradeLevel);
        Assert.True(File.Exists(Path.Combine(save, "user.bin")));

        user.Coin = 321;
        GameUser.GetSingleton().SaveData();
        Host.Boot(save);
        Assert.Equal(321, GameUser.GetSingleton().UserInfo.Coin);
        Assert.Equal(new[] { 1, 1, 1 }, GameUser.GetSingleton().UserInfo.UpgradeLevel);
    }

    [Fact]
    public void LevelInfoKeepsTheBestStars()
    {
        var save = Host.Boot();
        var user = GameUser.GetSingleton();
        user.UpdateLevelInfo(new UserInfo.LevelInfo { LevelIndex = 0, LevelStar = 2 });
        user.UpdateLevelInfo(new UserInfo.LevelInfo { LevelIndex = 0, LevelStar = 1 });
        Assert.Equal(2, user.GetLevelInfo(0).LevelStar);
        user.UpdateLevelInfo(new UserInfo.LevelInfo { LevelIndex = 0, LevelStar = 3 });
        Host.Boot(save);
        Assert.Equal(3, GameUser.GetSingleton().GetLevelInfo(0).LevelStar);
        Assert.Single(GameUser.GetSingleton().UserInfo.LevelInfos);
    }

    [Fact]
    public void UpgradableWhenANextLevelIsAffordable()
    {
        Host.Boot();
        var user = GameUser.GetSingleton();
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
            user.UserInfo.UpgradeLevel[i] = 99;
        }
        user.UserInfo.Coin = 1000000;
        Assert.False(user.Upgradable());
    }
}
