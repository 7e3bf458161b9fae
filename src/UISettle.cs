/*
 * Shows the result screen after a level. UpdateInfo takes the level id, elapsed seconds and stars,
 * and treats any star count above 0 as a win. On a win it pays the star reward, records level info
 * in GameUser, then toggles the win or lose panels and buttons. Button handlers use the LevelIndex
 * stored there to reopen the level list, restart, start the next level, open upgrades or show a
 * shop popup. Subscribed events refresh the coin label and upgrade hint.
 */
using System;
using UnityEngine;

public class UISettle : UI_SettleBase
{
    /// <summary>
    /// Zero-based: levelId − 1, turned back into ids by adding 1 for restart and 2 for the next
    /// level.
    /// </summary>
    int LevelIndex;
    bool LevelCmpl = false;
    public renrivel.GameConfigLevel LevelConfig { get; private set; }
    int LevelStar = 0;
    bool InitedStar = false;

    private void Start()
    {
        AddButtonOnClick(Btn_LevelList, OnClickLevelList);
        AddButtonOnClick(Btn_Restart, OnClickRestart);
        AddButtonOnClick(Btn_Start, OnClickStart);
        AddButtonOnClick(Btn_Upgrade, OnClickUpgrade);
        AddButtonOnClick(Btn_Shop, OnClickShop);
        RegisterClickEvent(Img_bg, OnClickCoin);
        SubscribeEvent((int)CmdEvent.ID.RefreshCoin, RefreshCoin);
        SubscribeEvent((int)CmdEvent.ID.RefreshUpgrade, OnUpgradeHint);
        // Sets the upgrade hint at once instead of waiting for the first RefreshUpgrade event.
        OnUpgradeHint(null);
    }

    private void OnClickCoin(GameObject go, UnityEngine.EventSystems.BaseEventData eventData)
    {
        EventUtil.CheckEvent("Energy", true);
        OnClickShop();
    }

    private void OnClickShop()
    {
        if (!LevelCmpl)
        {
            EventUtil.CheckEvent("Shop_Lose", true);
        }
        MonoBehaviourSingleton<UISystem>.GetSingleton().popup("LB_ShopNotOpen");
    }

    private void OnClickUpgrade()
    {
        if (!LevelCmpl)
        {
            EventUtil.CheckEvent("Upgrade_Lose", true);
        }

        UIUpgrade ui = MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIUpgrade>("UI/UI_Upgrade");
        ui.UpdateBgUrl = "ui/" + LevelConfig.bgPrefab;
    }

    bool RefreshCoin(IEvent evt)
    {
        SetText(Txt_Coin, MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin.ToString());
        return false;
    }

    bool OnUpgradeHint(IEvent evt)
    {
        Show(Img_lvdian, MonoBehaviourSingleton<GameUser>.GetSingleton().Upgradable());
        return false;
    }

    public void UpdateInfo(int levelId, int tm, int rwd, int levelStar)
    {
        // This four-argument overload does nothing except log an error.
        Debug.LogError(" This Function is obsolete, Use UpdateInfo(int levelId, int tm, int maxComb, int levelStar)");
    }

    public void UpdateInfo(int levelId, int tm, int levelStar)
    {
        // Star widgets must exist before ShowStar looks them up.
        InitStar();
        LevelStar = levelStar;
        LevelIndex = levelId - 1;
        LevelCmpl = levelStar > 0;
        LevelConfig = MonoBehaviourSingleton<GameConfig>.GetSingleton().ConfigAll.levels.Find(l => l.levelId == levelId);
        Show(Ctn_TitleBg, LevelCmpl);
        if (LevelCmpl)
        {
            // Per-level finish events are sent only for levels 1–5 and 10.
            if (levelId < 6 || levelId == 10)
            {
                EventUtil.CheckEvent("Level_" + levelId + "_Finish", false);
            }
            EventUtil.CheckEvent("Level_Finish_" + LevelStar + "star", true);
            // rewards is indexed by stars − 1, so 3 stars pays rewards[2]; the list needs at least
            // levelStar entries.
            int reward = LevelConfig.rewards[levelStar - 1];
            MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin += reward;
            var info = new jalvotia.UserInfo.LevelInfo()
            {
                LevelIndex = LevelIndex,
                LevelStar = levelStar,
            };
            // Saving this level's info is what unlocks the next entry in the level list, which
            // checks the previous level's info.
            MonoBehaviourSingleton<GameUser>.GetSingleton().UpdateLevelInfo(info);
            ShowStar(this, LevelStar);
            SetText(Txt_Reward, reward.ToString());
            SetText(Txt_Time, GetTmStr(tm));
        }
        else
        {
            SetText(Txt_Lose, "Settle_Lose");
            SetText(Txt_Encourage, "Settle_Encourage");
        }
        Show(Btn_Start, LevelCmpl);
        Show(Btn_Upgrade, !LevelCmpl);
        Show(Ctn_Win, LevelCmpl);
        Show(Ctn_Lose, !LevelCmpl);
        Show(Btn_Shop, !LevelCmpl);
        RefreshCoin(null);

        UIUtil.LoadAsset("ui/" + LevelConfig.bgPrefab, Vector3.zero, Child[Plh_bg].transform);
    }

    public string GetTmStr(int s)
    {
        // Only minutes and seconds are shown: 75 gives "01:15", and 3725 drops the hour to
        // "02:05".
        TimeSpan ts = new TimeSpan(0, 0, s);
        return ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
    }

    void OnClickLevelList()
    {
        Debug.Log("OnClickLevelList");
        CloseSelf();
        MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UILevelList>("UI/UI_LevelList");
    }

    void OnClickRestart()
    {
        Debug.Log("OnClickRestart");
        CloseSelf();
        UIMain ui = MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIMain>("UI/UI_Main");
        ui.SetLevel(LevelIndex + 1);
    }

    void OnClickStart()
    {
        Debug.Log("OnClickStart");
        // Zero stars means the level was lost, so the next level stays blocked.
        if (LevelStar == 0)
        {
            MonoBehaviourSingleton<UISystem>.GetSingleton().popup("Settle_NextLevel_StarNotEnough");
            return;
        }

        // Level ids run from 1 to the level count; after level 10 of 10 (index 9), 9 + 2 = 11
        // exceeds 10 and the popup shows.
        if (LevelIndex + 2 > MonoBehaviourSingleton<GameConfig>.GetSingleton().ConfigAll.levels.Count)
        {
            MonoBehaviourSingleton<UISystem>.GetSingleton().popup("Settle_NextLevel_LevelNotEnough");
            return;
        }

        CloseSelf();

        bool bPlay = MonoBehaviourSingleton<GameUser>.GetSingleton().HasLevelInfo(LevelIndex);
        UIMain ui = MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIMain>("UI/UI_Main");
        ui.SetLevel(LevelIndex + 2);

    }

    void InitStar()
    {
        if (InitedStar)
        {
            return;
        }

        InitedStar = true;

        for (int i = 0; i < Img_COUNT; i++)
        {
            IUIWidget widget = Child[Img_PREFIX + i].AddComponent<IUIWidget>();
            widget.Install("Star_0", "Star_1");
        }
    }

    void ShowStar(IUIWidget ui, int levelStar)
    {
        for (int i = 0; i < Img_COUNT; i++)
        {
            IUIWidget widget = ui.Child[Img_PREFIX + i].GetComponent<IUIWidget>();
            // Earned stars show Star_0 and the rest show Star_1, the same rule as the level list.
            bool bShow = levelStar > i;
            Show(widget.Child["Star_0"], bShow);
            Show(widget.Child["Star_1"], !bShow);
        }
    }

    void Update()
    {

    }
}
