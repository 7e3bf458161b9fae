/*
 * Loads, creates and saves the player's profile as a protobuf file in persistent data, and ties
 * reward timing to a clock read from a web response. Init needs GameConfig to be initialised
 * first, because a new profile gets an upgrade level of 1 for each configured upgrade. GetTime
 * then reads the server time once and turns the stored next-reward moment into a local
 * realtimeSinceStartup deadline in NextRewardTime. Level results, skins and upgrade levels are
 * read and written through UserInfo, and changes reach disk only when SaveData runs.
 */
using jalvotia;
using renrivel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class GameUser : MonoBehaviourSingleton<GameUser>
{
    /// <summary>
    /// Six hours in seconds, 21600.
    /// </summary>
    public const int REWARD_TIME = 6 * 3600;

    public UserInfo UserInfo { get; set; }
    public float NextRewardTime { get; set; }

    /// <summary>
    /// Network seconds minus realtimeSinceStartup at the moment of reading, so NetTime plus
    /// realtimeSinceStartup estimates the current network time; it stays 0 until GetTime succeeds.
    /// </summary>
    private int NetTime;

    public void Init()
    {
        if (File.Exists(Application.persistentDataPath + "/user.bin"))
        {
            UserInfo = ProtobufHelper.DeSerializeProto<UserInfo>(Application.persistentDataPath + "/user.bin");
        }

        if(UserInfo == null)
        {
            UserInfo = new UserInfo();
            UserInfo.UpgradeLevel.Clear();
            for (int i = 0; i < GameConfig.GetSingleton().ConfigAll.upgrades.Count; i++)
            {
                UserInfo.UpgradeLevel.Add(1);
            }

            UserInfo.OwnSkins.Add(1);
            UserInfo.UseSkin = 1;

            SaveData();
        }

        StartCoroutine(GetTime());
    }

    public bool HasSkin(int typeId)
    {
        return UserInfo.OwnSkins.Contains(typeId);
    }

    public UserInfo.LevelInfo GetLevelInfo(int index)
    {
        return UserInfo.LevelInfos.Find(l => l.LevelIndex == index);
    }

    public void SaveData()
    {
        ProtobufHelper.SerializeToFile<UserInfo>(Application.persistentDataPath + "/user.bin", UserInfo);
    }

    public bool HasLevelInfo(GameLevels.GameLevel level)
    {
        return UserInfo.LevelInfos.Find(l => l.LevelIndex == level.Index) != null;
    }

    public bool HasLevelInfo(int index)
    {
        return UserInfo.LevelInfos.Find(l => l.LevelIndex == index) != null;
    }

    public void UpdateLevelInfo(UserInfo.LevelInfo info)
    {
        var old = UserInfo.LevelInfos.Find(l => l.LevelIndex == info.LevelIndex);
        if (old != null)
        {
            // Only a strictly higher star count replaces the stored entry; an equal or lower
            // result is dropped without saving.
            if (old.LevelStar >= info.LevelStar)
                return;

            UserInfo.LevelInfos.Remove(old);
        }

        UserInfo.LevelInfos.Add(info);
        SaveData();
    }

    public void BuyProduct(string productId)
    {
        Debug.Log("BuyProduct:" + productId);
    }

    public bool HasProduct(string productId)
    {
        return UserInfo.BoughtProducts.Contains(productId);
    }

    public void GetRewardCoin()
    {
        UserInfo.NextRewardTime = NetTime + (int)Time.realtimeSinceStartup + REWARD_TIME;
        NextRewardTime = Time.realtimeSinceStartup + REWARD_TIME;
        SaveData();
    }

    IEnumerator GetTime()
    {
        while (true)
        {
            UnityWebRequest www = UnityWebRequest.Get("https://www.google.cn");
            yield return www.SendWebRequest();
            // Only network errors retry, every 10 seconds; the loop ends after the first response.
            if (www.isNetworkError)
            {
                www.Dispose();
                yield return new WaitForSeconds(10);
            }
            else
            {
                string time = www.GetResponseHeader("Date");
                www.Dispose();
                DateTime t = DateTime.Parse(time);
                // Ticks are 100-nanosecond units, so dividing by 10,000,000 gives whole seconds.
                var ts = (int)(t.Ticks / 10000000);

                NetTime = ts - (int)Time.realtimeSinceStartup;
                // A stored time of zero marks a fresh profile, which gets a reward that is
                // available at once.
                if(UserInfo.NextRewardTime == 0)
                {
                    UserInfo.NextRewardTime = ts;
                    SaveData();
                }

                NextRewardTime = Time.realtimeSinceStartup + Math.Max(0,UserInfo.NextRewardTime - ts);

                break;
            }
        }
    }

    public int GetUpgradeLevelById(int typeId)
    {
        return UserInfo.UpgradeLevel[typeId];
    }

    public bool Upgradable()
    {
        for (int i = 0; i < UserInfo.UpgradeLevel.Count; i++)
        {
            var level = GameConfig.GetSingleton().GetUpgradeLevelByIdAndLevel(i, UserInfo.UpgradeLevel[i] + 1);
            if (level != null && level.price <= UserInfo.Coin)
            {
                return true;
            }
        }

        return false;
    }
}
