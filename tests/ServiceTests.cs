/*
 * Drives the booted game through Host, EngineHost and the SDK singletons to check sound
 * preferences, audio source reuse, analytics events, the EU privacy prompt, reward-ad readiness, a
 * Lua yes/no widget and the network-time deadline. Most tests start with Host.Boot, which returns
 * the save folder that is later read back as user.bin; the GDPR test builds its scene by hand
 * after Host.Reset. Time advances only through EngineHost.Run and EngineHost.Step, so each
 * assertion depends on how many seconds or frames ran before it. Static recorders such as
 * Adjust.Tracked and FB.LoggedEvents are cleared before acting, so only the calls under test are
 * counted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using com.adjust.sdk;
using Facebook.Unity;
using jalvotia;
using Polymer;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// Lists the clip names of the UISoundHandler singleton's AudioSources that are playing now. A
    /// finished or stopped source drops out, so an empty array means silence.
    /// </summary>
    static string[] Playing()
    {
        return UISoundHandler.GetSingleton().GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name).ToArray();
    }

    [Fact]
    public void StartMenuClicksSoundOnlyWhenBothPreferencesAllow()
    {
        Host.Boot();
        Host.Click("Btn_Sound"); // GameSound off before the button's click sound asks
        Assert.Empty(Playing());
        Host.Click("Btn_Sound"); // on again: the common click
        Assert.Equal(new[] { "click" }, Playing());

        // ToggleSound flips the persisted SOUND_TOGGLE preference, read back here as 0 for off.
        // The half second lets the earlier click finish, so Playing shows only what follows.
        AudioSourceManager.ToggleSound();
        Assert.Equal(0, PlayerPrefs.GetInt("SOUND_TOGGLE"));
        EngineHost.Run(0.5f);
        Host.Click("Btn_Sound");
        Host.Click("Btn_Sound"); // GameSound on, SOUND_TOGGLE off: silent
        Assert.Empty(Playing());
        // Turning SOUND_TOGGLE back on plays its own OnButtonClick clip, not the common click
        // heard earlier.
        AudioSourceManager.ToggleSound(); // turned on: it clicks
        Assert.Equal(new[] { "OnButtonClick" }, Playing());
    }

    [Fact]
    public void FinishedSourcesAreReusedAndStopEndsThem()
    {
        Host.Boot();
        var sound = UISoundHandler.GetSingleton();
        var manager = sound.GetComponent<AudioSourceManager>();
        var first = sound.playSound("UIAudios/click");
        // After half a second the click clip has ended, so the next playSound returns that same
        // source instead of adding one. The upgrade sound, started while dead still plays, needs a
        // second source.
        EngineHost.Run(0.5f);
        Assert.Same(first, sound.playSound("UIAudios/dead"));
        var second = sound.playSound("UIAudios/upgrade");
        Assert.NotSame(first, second);

        // Sources are addressed as othername plus an index suffix. _1 is the second source
        // created, and stop returns true because it found it.
        Assert.True(manager.stop(manager.othername + "_1"));
        Assert.False(second.isPlaying);
        Assert.Equal(new[] { "dead" }, Playing());
        // StopAllSound silences the sources but keeps them, so a later playSound reuses one of the
        // two existing ones.
        sound.StopAllSound();
        Assert.Empty(Playing());
        Assert.Contains(sound.playSound("UIAudios/click"), new[] { first, second });
    }

    [Fact]
    public void ListedEventsAreSentAndOnceOnlyOnesOncePerInstall()
    {
        var save = Host.Boot();
        Adjust.Tracked.Clear();
        FB.LoggedEvents.Clear();
        Host.Click("Btn_Shop");
        Host.Click("Btn_Shop");
        Host.Click("Btn_Start");
        // Rebooting on the same save folder makes the second Start click send nothing, because its
        // event goes out once per install. Each shop click sends its event again.
        Host.Boot(save);
        Host.Click("Btn_Start");
        // An unlisted event name reaches neither Facebook nor Adjust.
        EventUtil.CheckEvent("No_Such_Event");
        Assert.Equal(new[] { "Shop_Main", "Shop_Main", "Frist_Start" }, FB.LoggedEvents);
        // The Adjust tokens arrive in the same order as the Facebook event names they pair with.
        Assert.Equal(new[] { "ADJUST_EVENT_TOKEN_19", "ADJUST_EVENT_TOKEN_19", "ADJUST_EVENT_TOKEN_01" },
            Adjust.Tracked.Select(e => e.eventToken));
    }

    [Fact]
    public void EuUserAnswersGdprThenTheSdkStarts()
    {
        // Pairs each GDPR button with the privacy status PolyBaseApi should report after that
        // answer.
        var answers = new[] { ("Btn_On", UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusAccepted),
            ("Btn_OFF", UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusDefined) };
        foreach (var (button, status) in answers)
        {
            Host.Reset();
            // The variable marks the player as EU, so GameMain holds SDK initialization until a
            // button answers the prompt.
            Environment.SetEnvironmentVariable("POLY_EU_USER", "1");
            PolyBaseApi.Initialized = false;
            new GameObject("UICamera", typeof(Camera));
            new GameObject("GameMain", typeof(GameMain));
            EngineHost.Run(0.1f);
            Assert.False(PolyBaseApi.Initialized);
            Host.Click(button);
            Assert.True(PolyBaseApi.Initialized);
            Assert.Equal(status, PolyBaseApi.getAccessPrivacyInfoStatus());
        }
        Host.Reset();
    }

    [Fact]
    public void RewardLoadsSetReadyAndAShowClearsItUntilTheNextLoad()
    {
        Host.Boot();
        var ads = UPSDKMgr.GetSingleton();
        // Boot already loads the initial reward placement, so the ad is ready before any show.
        Assert.True(ads.IsRewardReady);
        Assert.True(ads.IsRewardVideoLoaded(PolyBaseApi.InitRewardPlacement));
        int updates = 0;
        var probe = new GameObject("probe").AddComponent<IEventObserver>();
        probe.SubscribeEvent((int)GameEvent.EVENT_UPDATE_REWARD, e => { updates++; return false; });
        // Registering the probe with the UI plugin routes EVENT_UPDATE_REWARD to it, where it is
        // counted.
        GameEngine.GetSingleton().QueryPlugin<IUIPlugin>().RegisterObserver("probe", probe);

        // Showing consumes the loaded ad, so readiness drops at once. One engine step later the
        // next load has finished, readiness returns, and exactly one reward update event has gone
        // out.
        ads.showRewardAd(PolyBaseApi.InitRewardPlacement);
        Assert.False(ads.IsRewardReady);
        Assert.False(ads.IsRewardVideoLoaded(PolyBaseApi.InitRewardPlacement));
        EngineHost.Step();
        Assert.True(ads.IsRewardReady);
        Assert.True(ads.IsRewardVideoLoaded(PolyBaseApi.InitRewardPlacement));
        Assert.Equal(1, updates);
    }

    /// <summary>
    /// Collects every log message raised while run executes and prefixes non-Log types with ERROR.
    /// The handler is removed in finally, so a failing assertion inside run leaves nothing
    /// attached.
    /// </summary>
    static List<string> CatchLog(Action run)
    {
        var log = new List<string>();
        Application.LogCallback keep = (s, trace, type) => log.Add(type == LogType.Log ? s : "ERROR " + s);
        Application.logMessageReceived += keep;
        try { run(); }
        finally { Application.logMessageReceived -= keep; }
        return log;
    }

    [Fact]
    public void ShippedLuaYesNoRunsItsFunctionsAndClosesOnItsButtons()
    {
        Host.Boot();
        LuaWidget box = null;
        var log = CatchLog(() =>
        {
            box = UISystem.GetSingleton().LoadLuaWidget("UI/UI_Yesno", "ui/uiyesno");
            EngineHost.Run(0.1f);
            Assert.Contains("Txt_content \"Are you sure?\"", Host.Screen());
            Assert.DoesNotContain("Btn_OK", Host.Screen());
            Host.Click("Btn_OFF");
            EngineHost.Step();
        });
        // Unity's overloaded == treats the destroyed widget as null, which shows that the OFF
        // click closed it.
        Assert.True(box == null);
        Assert.Contains("uiyesno: no", log);
        // The closing message reports the time the box stayed open, which must be non-zero.
        Assert.Contains(log, s => s.StartsWith("uiyesno: closed after ") && !s.Contains("after 0 "));
        Assert.DoesNotContain(log, s => s.StartsWith("ERROR"));

        // A widget runs the script it is given, not the yes/no one.
        UISystem.GetSingleton().LoadLuaWidget("UI/UI_Yesno", "ui/none");
        // The same prefab given a missing module logs the lookup error, and the prefab's text is
        // never set.
        Assert.Contains(CatchLog(() => EngineHost.Run(0.1f)), s => s.Contains("module 'ui/none' not found"));
        Assert.DoesNotContain("Are you sure?", Host.Screen());
    }

    [Fact]
    public void NetworkTimeSetsTheFirstDeadlineAfterARetry()
    {
        var save = Host.Boot(); // no UNITY_WEB_HOST: the first request fails
        var user = GameUser.GetSingleton();
        // A fresh user owns skin 1 only and has no level records.
        Assert.True(user.HasSkin(1));
        Assert.False(user.HasSkin(2));
        Assert.Null(user.GetLevelInfo(0));

        const string date = "Thu, 02 Jan 2025 03:04:05 GMT";
        // LocalWebHost answers every request with the fixed Date header. It sees nothing during
        // the first nine seconds, so the retry comes in the tenth.
        using (var web = new LocalWebHost(context => context.Response.Headers["Date"] = date))
        {
            EngineHost.Run(9);
            Assert.Equal(0, web.Requests);
            Assert.Equal(0, user.UserInfo.NextRewardTime);
            EngineHost.Run(1);
            // The reply is handled asynchronously, so the loop polls for up to 300 steps of 10 ms
            // until the deadline is set.
            for (int i = 0; i < 300 && user.UserInfo.NextRewardTime == 0; i++)
            {
                Thread.Sleep(10);
                EngineHost.Step();
            }
            Assert.Equal(1, web.Requests);
            // The deadline is the Date header in whole seconds since DateTime's zero, which is
            // ticks divided by 10,000,000. The same value is also written to user.bin.
            int now = (int)(DateTime.Parse(date).Ticks / 10000000);
            Assert.Equal(now, user.UserInfo.NextRewardTime);
            Assert.Equal(now, ProtobufHelper.DeSerializeProto<UserInfo>(Path.Combine(save, "user.bin")).NextRewardTime);

            // Claiming the reward moves the deadline REWARD_TIME past now, with five seconds of
            // slack.
            user.GetRewardCoin();
            Assert.InRange(user.UserInfo.NextRewardTime - now, GameUser.REWARD_TIME, GameUser.REWARD_TIME + 5);
        }
    }
}
