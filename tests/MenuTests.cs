/*
 * Boots the game through Host and walks the menus by clicking named objects: coins, sound, the
 * shop notice, the start, level list, upgrade and skin screens, the settle screen, the yes/no and
 * message boxes, status popups and the widget stack. Helpers read the screen: Shown and Text look
 * up the topmost object by name, Popups lists visible popups as name and text, and Cells and
 * Numbers list active level cells and their index labels. Saved state is checked by booting again
 * with the same save folder.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The boot, the menu screens and the dialogs, from GameMain on.
public class MenuTests
{
    static UISystem Ui { get { return UISystem.GetSingleton(); } }
    static GameUser User { get { return GameUser.GetSingleton(); } }
    /// <summary>
    /// FindTopmost gives null when nothing by that name is visible, so Shown is a visibility check,
    /// while Text dereferences the result and fails when the object is missing.
    /// </summary>
    static bool Shown(string name) { return EventSystem.FindTopmost(name) != null; }
    static string Text(string name) { return EventSystem.FindTopmost(name).GetComponent<Text>().text; }

    // Clicks and lets the new screen's rows start (they are added in its Start).
    static void Open(string name)
    {
        Host.Click(name);
        EngineHost.Run(0.1f);
    }

    static string[] Popups()
    {
        // Each entry is the popup object's name followed by its Text child, for example
        // "UI/UI_Popup:Not enough coins", so both order and content are compared as one array.
        return EngineHost.AllObjects.Where(o => o.GetComponent<UIPopup>() != null && o.GetComponent<UIPopup>().GetVisible())
            .Select(o => o.name + ":" + o.GetComponent<UIPopup>().GetChildComponent<Text>("Text").text).ToArray();
    }

    static List<UILevelListItem> Cells()
    {
        return EngineHost.AllObjects.Select(o => o.GetComponent<UILevelListItem>())
            .Where(c => c != null && c.gameObject.activeInHierarchy).ToList();
    }

    static string Numbers()
    {
        // Hidden index labels are left out, so the last page reads "11,12" and not ten numbers.
        var shown = Cells().Select(c => c.GetChildComponent<Text>("Txt_Index")).Where(t => t.gameObject.activeInHierarchy);
        return string.Join(",", shown.Select(t => t.text));
    }

    [Fact]
    public void BootShowsTheSavedCoinsOrZero()
    {
        var save = Host.Boot();
        // A new save folder starts at 0 coins; after SaveData, booting with the same folder shows
        // 250.
        Assert.Equal("0", Text("Txt_Coin"));
        User.UserInfo.Coin = 250;
        User.SaveData();
        Host.Boot(save);
        Assert.Equal("250", Text("Txt_Coin"));
    }

    [Fact]
    public void SoundButtonFlipsTheMusicIconAndTheChoiceSurvivesARestart()
    {
        var save = Host.Boot();
        Assert.True(Shown("Img_Music"));
        Host.Click("Btn_Sound");
        Assert.False(Shown("Img_Music"));
        Host.Boot(save);
        Assert.False(Shown("Img_Music"));
        // After the reboot the choice reads 0 from PlayerPrefs under GameSound, and one more click
        // brings the music icon back.
        Assert.Equal(0, PlayerPrefs.GetInt("GameSound"));
        Host.Click("Btn_Sound");
        Assert.True(Shown("Img_Music"));
    }

    [Fact]
    public void ShopAndBackgroundShowShopNotOpenThatGoesAwayByItself()
    {
        Host.Boot();
        foreach (var name in new[] { "Btn_Shop", "Img_bg" })
        {
            Open(name);
            Assert.Equal(new[] { "UI/UI_Popup:The shop is not open yet" }, Popups());
            // No click is made: the notice is gone after 3 seconds on its own, and the loop
            // repeats for the background.
            EngineHost.Run(3);
            Assert.Empty(Popups());
        }
    }

    [Fact]
    public void MenuButtonsOpenTutorialFirstThenLevelListUpgradesAndSkins()
    {
        var save = Host.Boot();
        // Without FinishTutorial set, Start opens the tutorial instead of the level list and the
        // start screen is gone.
        Open("Btn_Start");
        Assert.NotNull(Ui.getWidgetByClass<UITutorial>());
        Assert.Null(Ui.getWidgetByClass<UIStart>());

        // With FinishTutorial at 1 and a reboot on the same save, Start opens the level list.
        PlayerPrefs.SetInt("FinishTutorial", 1);
        Host.Boot(save);
        Open("Btn_Start");
        Assert.NotNull(Ui.getWidgetByClass<UILevelList>());
        Open("Btn_Return");
        Assert.Null(Ui.getWidgetByClass<UILevelList>());
        Assert.NotNull(Ui.getWidgetByClass<UIStart>());
        Open("Btn_Upgrade");
        Assert.NotNull(Ui.getWidgetByClass<UIUpgrade>());
        Open("Btn_Close");
        Open("Btn_Skin");
        Assert.NotNull(Ui.getWidgetByClass<UISkin>());
    }

    [Fact]
    public void LevelListPagesUnlocksByResultsAndOpensOnlyUnlockedLevels()
    {
        Host.Boot();
        PlayerPrefs.SetInt("FinishTutorial", 1);
        Open("Btn_Start");
        // Ten cells a page and twelve levels, so page two shows 11 and 12 and has no right arrow,
        // and page one has no left arrow.
        Assert.Equal("1,2,3,4,5,6,7,8,9,10", Numbers());
        Assert.Equal(1, Cells().Count(c => c.IsUnlock));
        Assert.True(Cells()[0].IsUnlock);
        Assert.False(Shown("Btn_Left"));
        Open("Btn_Right");
        Assert.Equal("11,12", Numbers());
        Assert.False(Shown("Btn_Right"));
        Open("Btn_Left");
        Assert.Equal("1,2,3,4,5,6,7,8,9,10", Numbers());
        // Level 2 is still locked, so clicking its cell leaves the list open.
        EventSystem.Click(Cells()[1].gameObject);
        EngineHost.Step();
        Assert.NotNull(Ui.getWidgetByClass<UILevelList>());

        // A saved result shows its stars and unlocks the next level, which then opens.
        Open("Btn_Return");
        // LevelIndex is zero-based: index 0 is the cell labelled 1, so this result unlocks the
        // cell labelled 2.
        User.UpdateLevelInfo(new jalvotia.UserInfo.LevelInfo { LevelIndex = 0, LevelStar = 2 });
        Open("Btn_Start");
        var first = Cells()[0];
        // Counts the three star slots Img_0 to Img_2 whose Star_0 child is active; 2 matches the
        // saved LevelStar.
        Assert.Equal(2, Enumerable.Range(0, 3).Count(i => first.Child["Img_" + i].transform.Find("Star_0").gameObject.activeSelf));
        Assert.Equal(new[] { true, true, false }, Cells().Take(3).Select(c => c.IsUnlock));
        // Clicking the index label inside the cell also opens the level, here the newly unlocked
        // level 2.
        EventSystem.Click(Cells()[1].GetChildComponent<Text>("Txt_Index").gameObject);
        EngineHost.Step();
        Assert.Null(Ui.getWidgetByClass<UILevelList>());
        Assert.NotNull(Ui.getWidgetByClass<UIMain>());
        Assert.Equal("00:59", Text("Txt_Time")); // level 2's clock starts at 60 s, level 1's at 45

    }

    /// <summary>
    /// Unloads any earlier settle screen and runs a frame before loading a fresh one, so each call
    /// shows only its own result; the arguments are level, seconds used and stars.
    /// </summary>
    static UISettle Settle(int level, int seconds, int stars)
    {
        Ui.UnloadWidget("UI/UI_Settle");
        EngineHost.Step();
        var ui = Ui.LoadWidget<UISettle>("UI/UI_Settle");
        ui.UpdateInfo(level, seconds, stars);
        EngineHost.Step();
        return ui;
    }

    [Fact]
    public void SettlePaysTheStarRewardKeepsTheBestStarsAndShowsLoseTexts()
    {
        var save = Host.Boot();
        // Zero stars is a loss: lose container, upgrade and shop buttons, no win parts, and
        // nothing saved under level info 1, the zero-based index of level 2.
        var ui = Settle(2, 60, 0);
        Assert.True(ui.GetVisible("Ctn_Lose") && ui.GetVisible("Btn_Upgrade") && ui.GetVisible("Btn_Shop"));
        Assert.False(ui.GetVisible("Ctn_Win") || ui.GetVisible("Btn_Start"));
        Assert.Equal("Time is up!", Text("Txt_Lose"));
        Assert.Equal("Upgrade your ball and try again", Text("Txt_Encourage"));
        Assert.False(Shown("Img_lvdian"));
        Assert.False(User.HasLevelInfo(1));

        ui = Settle(2, 25, 3);
        Assert.True(ui.GetVisible("Ctn_Win") && ui.GetVisible("Btn_Start"));
        // At level 2 three stars pay 60 coins; the later one-star result adds 20 (80 in all), yet
        // the saved stars stay at 3 after the reboot.
        Assert.Equal(60, User.UserInfo.Coin);
        Assert.Equal("60", Text("Txt_Reward"));
        Assert.Equal("00:25", Text("Txt_Time"));
        Assert.Equal(3, EngineHost.AllObjects.Count(o => o.name == "Star_0" && o.activeInHierarchy));

        Settle(2, 50, 1);
        Assert.Equal(80, User.UserInfo.Coin);
        // A zero-star result at level 3 pays nothing, leaving the 80 coins earned above.
        Settle(3, 60, 0);
        Assert.True(Shown("Img_lvdian")); // an upgrade is now affordable
        Host.Boot(save);
        Assert.Equal(3, User.GetLevelInfo(1).LevelStar);
    }

    [Fact]
    public void UpgradeChecksCoinsThenRaisesTheLevelSavesAndShowsMax()
    {
        var save = Host.Boot();
        // The third upgrade row is set to level 2 with 0 coins, so Buy is refused with a popup and
        // the level stays 2.
        User.UserInfo.UpgradeLevel[2] = 2;
        Open("Btn_Upgrade");
        Open("Btn_Buy");
        Assert.Equal(new[] { "UI/UI_Popup:Not enough coins" }, Popups());
        Assert.Equal(2, User.UserInfo.UpgradeLevel[2]);

        User.UserInfo.Coin = 500;
        // With 500 coins the purchase costs 100 (500 to 400), and the row then reads Lv3 with Max
        // shown and Buy hidden, so 3 is this row's last level.
        Open("Btn_Buy");
        Assert.Equal(400, User.UserInfo.Coin);
        var time = Ui.getWidgetByClass<UIUpgrade>().GetComponentsInChildren<UIUpgradeItem>()[2];
        Assert.Equal("Lv3", time.GetChildComponent<Text>("Txt_Name_Number").text);
        Assert.True(time.GetVisible("Txt_Max"));
        Assert.False(time.GetVisible("Btn_Buy"));
        Assert.Equal("400", Text("Txt_Coin"));

        Host.Boot(save);
        Assert.Equal(400, User.UserInfo.Coin);
        Assert.Equal(3, User.UserInfo.UpgradeLevel[2]);
    }

    [Fact]
    public void SkinBuyAsksFirstTakesCoinsOnYesAndUseMovesNowUsing()
    {
        var save = Host.Boot();
        // 440 coins; the Buy clicked here buys skin 3, and its price shows in the drop from 440 to
        // 140, which is 300.
        User.UserInfo.Coin = 440;
        Open("Btn_Skin");
        Open("Btn_Buy");
        Assert.Equal("Buy this skin?", Text("Txt_content"));
        // Btn_OFF declines: the box closes and coins and skins are unchanged.
        Open("Btn_OFF");
        Assert.False(Shown("Txt_content"));
        Assert.Equal(440, User.UserInfo.Coin);
        Assert.False(User.HasSkin(3));

        Open("Btn_Buy");
        Open("Btn_On");
        Assert.Equal(140, User.UserInfo.Coin);
        Assert.True(User.HasSkin(3));
        var rows = Ui.getWidgetByClass<UISkin>().Items;
        // rows[0] is the skin in use at the start and rows[2] the one just bought, matching
        // UseSkin 3 after Use moves NowUse to it.
        Assert.True(rows[0].GetVisible("Txt_NowUse") && rows[2].GetVisible("Btn_Use"));
        Open("Btn_Use");
        Assert.False(rows[0].GetVisible("Txt_NowUse"));
        Assert.True(rows[0].GetVisible("Btn_Use") && rows[2].GetVisible("Txt_NowUse"));

        Host.Boot(save);
        Assert.True(User.HasSkin(3));
        Assert.Equal(3, User.UserInfo.UseSkin);
    }

    [Fact]
    public void YesNoAnswersAndTheMessageBoxShowsOnlyOk()
    {
        Host.Boot();
        var answers = new List<bool>();
        foreach (var button in new[] { "Btn_On", "Btn_OFF" })
        {
            // Btn_On answers true and Btn_OFF false; the message box then adds a third true
            // through its only button, OK.
            Ui.BoxYesNo("BuySkin_Tips", "Yesno_No", "Yesno_Yes", (yes, args) => answers.Add(yes));
            EngineHost.Run(0.1f);
            Assert.True(Shown("Btn_On") && Shown("Btn_OFF") && !Shown("Btn_OK"));
            Open(button);
            Assert.Null(Ui.getWidgetByClass<UIYesNo>());
        }
        UIUtil.ShowMessageBox("LB_CoinNotEnough", (yes, args) => answers.Add(yes));
        EngineHost.Run(0.1f);
        Assert.Equal("Not enough coins", Text("Txt_content"));
        Assert.False(Shown("Btn_On") || Shown("Btn_OFF"));
        Open("Btn_OK");
        Assert.Equal(new[] { true, false, true }, answers);
    }

    [Fact]
    public void ShowStatusShowsQueuedTextsOneASecondNewestFirst()
    {
        Host.Boot();
        // Only the second call names the popup prefab, and the popup names show that the default
        // is the same one.
        Ui.ShowStatus("one");
        Ui.ShowStatus("two", "UI/UI_Popup");
        Ui.ShowStatus("three");
        // Newest first: at 0.5 s only three shows, by 1.3 s two has joined, and by 2.3 s three is
        // gone and one shows. By 4.3 s nothing is left.
        EngineHost.Run(0.5f);
        Assert.Equal(new[] { "UI/UI_Popup:three" }, Popups());
        EngineHost.Run(0.8f);
        Assert.Equal(new[] { "UI/UI_Popup:three", "UI/UI_Popup:two" }, Popups());
        EngineHost.Run(1f);
        Assert.Equal(new[] { "UI/UI_Popup:two", "UI/UI_Popup:one" }, Popups());
        EngineHost.Run(2f);
        Assert.Empty(Popups());
        Ui.ShowStatus("four");
        EngineHost.Run(0.1f);
        // HideStatus removes a showing status within one frame.
        Ui.HideStatus();
        EngineHost.Step();
        Assert.Empty(Popups());
    }

    /// <summary>
    /// The callback fires when the hint shows, and the coroutine resumes past the yield only after
    /// the widget is unloaded.
    /// </summary>
    IEnumerator WaitHint(List<string> log)
    {
        yield return Ui.WaitShowingWidget<UIHint>("UI/UI_Hint", "", hint => log.Add("shown"));
        log.Add("closed");
    }

    [Fact]
    public void WidgetStackLoadsFindsHidesAndUnloads()
    {
        Host.Boot();
        UIHint loaded = null;
        Ui.LoadWidgetAsync<UIHint>("UI/UI_Hint", hint => loaded = hint);
        Assert.Null(loaded);
        EngineHost.Run(0.1f);
        // LoadWidgetAsync does not call back during the call; a few frames later the widget it
        // passed is the one found both by class and by key.
        Assert.Same(loaded, Ui.getWidgetByClass<UIHint>());
        Assert.Same(loaded, Ui.getWidgetByKey<UIHint>("UI/UI_Hint"));

        // Hiding by key returns true, and a hidden widget is not found by class.
        Assert.True(Ui.ToolSetWidgetVisible("UI/UI_Hint", false));
        Assert.False(Shown("Btn_Bg"));
        Assert.Null(Ui.getWidgetByClass<UIHint>());
        // This overload takes the visibility first and then the class name.
        Ui.ToolSetWidgetVisible(true, "UIHint");
        Open("Btn_Bg");
        // Clicking the hint's background closes it.
        Assert.Null(Ui.getWidgetByKey<UIHint>("UI/UI_Hint"));

        var log = new List<string>();
        Ui.StartCoroutine(WaitHint(log));
        EngineHost.Run(0.5f);
        Assert.Equal(new[] { "shown" }, log);
        Ui.LoadWidget<UIUpgrade>("UI/UI_Upgrade");
        // UnloadAllWidget keeps the named classes and unloads the rest, including the waited hint,
        // which lets the coroutine log closed; the stack then holds UIStart and UIUpgrade in that
        // order.
        Ui.UnloadAllWidget("UIStart", "UIUpgrade");
        EngineHost.Run(0.1f);
        Assert.Equal(new[] { "shown", "closed" }, log);
        Assert.Equal(new[] { "UIStart", "UIUpgrade" }, Ui.WidgetList.Select(w => w.Widget.GetType().Name));
    }
}
