/*
 * Holds the game configuration, which Init deserializes once from a zipped asset, and answers
 * lookups over its lists. Init must run before any other member, since every lookup reads
 * ConfigAll; it also sets 2D gravity from the configured g. Most lookups return the first match in
 * list order, or null when nothing matches.
 */
using System;
using renrivel;
using UnityEngine;

/// <summary>
/// 配置管理类
/// </summary>
public class GameConfig : MonoBehaviourSingleton<GameConfig>
{
    public GameConfigAll ConfigAll { get; set; }

    public void Init()
    {
        TextAsset asset = NBAssetBundleManager.GetSingleton().LoadAsset<TextAsset>("Data/GameConfig");
        ConfigAll = GameUtil.DeserializeFromZip<GameConfigAll>(asset.bytes);
        Physics2D.gravity = new Vector2(0, -ConfigAll.constants.g);
        Resources.UnloadAsset(asset);
    }

    #region Player
    /// <summary>
    /// 获取当前的等级数据
    /// </summary>
    public GameConfigPlayerLevel GetLevel(uint exp)
    {
        GameConfigPlayerLevel level;
        // Takes the first level whose maxExp is above exp, so the list must be in rising order;
        // with maxExp 100 then 250, exp 120 gives the second level, and exp 300 falls back to the
        // last.
        level = ConfigAll.playerLevels.Find(l => exp < l.maxExp);
        if (level == null)
        {
            level = ConfigAll.playerLevels[ConfigAll.playerLevels.Count - 1];
        }
        return level;
    }

    public GameConfigPlayerLevel GetLevelById(int level)
    {
        return ConfigAll.playerLevels.Find(l => l.level == level);
    }

    #endregion

    #region Wave
    /// <summary>
    /// 获取关卡信息
    /// </summary>
    public GameConfigWave GetWave(int level, int wave)
    {
        return ConfigAll.waves.Find(w => w.levelId == level && w.waveId == wave);
    }

    /// <summary>
    /// 获取对应类型的障碍物
    /// </summary>
    public GameConfigObstacle GetObstacle(int typeId)
    {
        return ConfigAll.obstacles.Find(o => o.typeId == typeId);
    }
    #endregion

    #region Item
    /// <summary>
    /// 获得道具数据
    /// </summary>
    public GameConfigItem GetItem(int typeId)
    {
        return ConfigAll.items.Find(o => o.typeId == typeId);
    }
    #endregion

    public int GetRandomDrop(int groupId)
    {
        var group = ConfigAll.dropGroups.FindAll(d => d.groupId == groupId);
        // r is in 0..99 and is walked down the group's weights; with weights 30 and 50, r = 45
        // skips the first (45 - 30 = 15) and picks the second, while r of 80 or more returns 0.
        int r = GameUtil.Random.Next(100);
        int typeId = 0;
        foreach (var d in group)
        {
            if (r < d.weight)
            {
                typeId = d.typeId;
                break;
            }
            r -= d.weight;
        }
        return typeId;
    }

    public GameConfigUpgradeLevel GetUpgradeLevelByIdAndLevel(int itemType,int level)
    {
        return ConfigAll.upgradeLevels.Find(l => (int)l.itemType == itemType && l.level == level);
    }

    public float GetRandomSpeedX()
    {
        // Square root of 2·g·10·h, with h drawn evenly between the obstacle min and max heights; g
        // = 10 and h = 5 give about 31.6.
        return (float)Math.Sqrt(2 * ConfigAll.constants.g * 10 * (ConfigAll.constants.OBSTACLE_MIN_HEIGHT + (ConfigAll.constants.OBSTACLE_MAX_HEIGHT - ConfigAll.constants.OBSTACLE_MIN_HEIGHT) * GameUtil.Random.NextDouble()));
    }

    public void InitIap(UnityEngine.Purchasing.ProductCollection products)
    {
        foreach (var p in products.all)
        {
            ConfigAll.iaps.Find(i => i.sku.Equals(p.definition.id)).iapPrice = p.metadata.localizedPriceString;
        }
    }
}
