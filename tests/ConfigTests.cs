/*
 * Checks GameConfig by serializing a small GameConfigAll with protobuf, handing the bytes to the
 * host as the "GameConfig" data bundle and calling Init on the singleton before querying it. Each
 * test reloads the same sample through Load. The tests cover keyed lookups and the gravity taken
 * from the constants, player level by experience, and weighted random drops sampled 400 times.
 */
using System.IO;
using System.Linq;
using System.Text;
using renrivel;
using UnityEngine;
using Xunit;

public class ConfigTests
{
    /// <summary>
    /// A config built here, zipped as the game ships it and read back by GameConfig.Init.
    /// </summary>
    static GameConfig Load(GameConfigAll all)
    {
        Host.Reset();
        var proto = new MemoryStream();
        ProtoBuf.Serializer.Serialize(proto, all);
        Host.UseDataBundle(("GameConfig", proto.ToArray()));
        GameConfig.GetSingleton().Init();
        return GameConfig.GetSingleton();
    }

    static GameConfigAll Sample()
    {
        // The constant g = 12 is what the first test expects to see as Physics2D.gravity after
        // Init.
        var all = new GameConfigAll { constants = new GameConfigConstant { g = 12 } };
        all.waves.Add(new GameConfigWave { levelId = 1, waveId = 1, obCount = 3, items = "2", nextTime = 4 });
        all.waves.Add(new GameConfigWave { levelId = 1, waveId = 2, obCount = 0, items = "", nextTime = 6 });
        all.waves.Add(new GameConfigWave { levelId = 2, waveId = 1, obCount = 5, items = "", nextTime = 5 });
        all.obstacles.Add(new GameConfigObstacle { typeId = 1001, prefab = "ob_1" });
        all.obstacles.Add(new GameConfigObstacle { typeId = 2001, prefab = "ob_boss1", bossSpeed = 1.5 });
        all.items.Add(new GameConfigItem { typeId = 3002, prefab = "ob_12", itemType = GameConfigItem.ITEMTYPE.FREEZE });
        all.upgradeLevels.Add(new GameConfigUpgradeLevel { itemType = GameConfigUpgradeLevel.ITEMTYPE.ATK, level = 2, price = 50, data = 2 });
        all.upgradeLevels.Add(new GameConfigUpgradeLevel { itemType = GameConfigUpgradeLevel.ITEMTYPE.SPD, level = 2, price = 60, data = 0.1 });
        all.playerLevels.Add(new GameConfigPlayerLevel { level = 1, maxExp = 100 });
        all.playerLevels.Add(new GameConfigPlayerLevel { level = 2, maxExp = 300 });
        // Group 1's weights add up to 100 (30 for 11, 70 for 12). Group 2 has a single weight of
        // 10, which the drop test relies on to get some empty results.
        all.dropGroups.Add(new GameConfigDropGroup { groupId = 1, typeId = 11, weight = 30 });
        all.dropGroups.Add(new GameConfigDropGroup { groupId = 1, typeId = 12, weight = 70 });
        all.dropGroups.Add(new GameConfigDropGroup { groupId = 2, typeId = 21, weight = 10 });
        return all;
    }

    [Fact]
    public void LookupsFindByTheirKeys()
    {
        var config = Load(Sample());
        Assert.Equal(6, config.GetWave(1, 2).nextTime);
        Assert.Equal(5, config.GetWave(2, 1).obCount);
        // Level 1 has only waves 1 and 2, so asking for wave 3 is expected to give null, not an
        // exception.
        Assert.Null(config.GetWave(1, 3));
        Assert.Equal(1.5, config.GetObstacle(2001).bossSpeed);
        Assert.Equal(GameConfigItem.ITEMTYPE.FREEZE, config.GetItem(3002).itemType);
        Assert.Equal(60, config.GetUpgradeLevelByIdAndLevel((int)GameConfigUpgradeLevel.ITEMTYPE.SPD, 2).price);
        // ATK is configured only at level 2, so level 3 is expected to find nothing.
        Assert.Null(config.GetUpgradeLevelByIdAndLevel((int)GameConfigUpgradeLevel.ITEMTYPE.ATK, 3));
        // This is 12 from the constants, negated on y. It overrides the stub's default of -9.81,
        // so it shows that Init pushed the config into the physics settings.
        Assert.Equal(new Vector2(0, -12), Physics2D.gravity);
    }

    [Fact]
    public void PlayerLevelByExpFallsBackToTheLast()
    {
        var config = Load(Sample());
        // 99 is below level 1's maxExp of 100, so the player is level 1. At exactly 100 the player
        // counts as level 2. 5000 is past every maxExp, so the last level, 2, is expected.
        Assert.Equal(1, config.GetLevel(99).level);
        Assert.Equal(2, config.GetLevel(100).level);
        Assert.Equal(2, config.GetLevel(5000).level);
    }

    [Fact]
    public void RandomDropFollowsWeightsAndGivesNothingPastTheirSum()
    {
        var config = Load(Sample());
        var full = Enumerable.Range(0, 400).Select(i => config.GetRandomDrop(1)).ToList();
        Assert.All(full, t => Assert.Contains(t, new[] { 11, 12 }));
        // 70 of 100 weight gives about 280 of 400 draws for 12. The range 220 to 340 leaves room
        // for chance.
        Assert.InRange(full.Count(t => t == 12), 220, 340);
        // Group 2's only weight is 10. The test expects some of 400 draws to land past it and give
        // 0, and the others to give 21. Distinct and OrderBy reduce the draws to the sorted set of
        // outcomes.
        var partial = Enumerable.Range(0, 400).Select(i => config.GetRandomDrop(2)).Distinct().OrderBy(t => t);
        Assert.Equal(new[] { 0, 21 }, partial);
    }
}
