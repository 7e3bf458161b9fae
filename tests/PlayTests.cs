/*
 * Plays the tutorial and levels through the real boot and frame loop, driving the pointer in
 * canvas coordinates and reading results from the screen, the boss, the player body and the saved
 * user. Pointer turns a canvas point into screen pixels and runs one frame, and Shoot is a press
 * frame followed by a release frame. Level boots and loads the main widget for a level directly,
 * without the menus, and BeatBoss keeps shooting until the boss's HP is 0. Hit fakes a trigger
 * contact between the player's collider and an object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Play: the tutorial and level 1 through GameMain, the real prefabs and data,
/// the frame loop and the pointer; then the rules they rest on.
/// </summary>
public class PlayTests
{
    // The pointer at a canvas point (origin at the screen's centre), then one frame.
    static void Pointer(Vector3 p, bool pressed)
    {
        // Adding 667 and 375 moves the origin from the screen centre to the corner, so canvas (0,
        // 0) becomes pixel (667, 375).
        Input.SetPointer(new Vector3(p.x + 667, p.y + 375), pressed);
        EngineHost.Step();
    }

    static void Shoot(Vector3 p)
    {
        Pointer(p, true);
        Pointer(p, false);
    }

    static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
    static bool Shown(string name) { return EventSystem.FindTopmost(name) != null; }
    static string Text(string name) { return EventSystem.FindTopmost(name).GetComponent<Text>().text; }
    /// <summary>
    /// SendMessage calls OnTriggerEnter2D on the target's components with the player's collider, as
    /// a contact would, without moving anything.
    /// </summary>
    static void Hit(Component target) { target.gameObject.SendMessage("OnTriggerEnter2D", Find<Player>().GetComponent<Collider2D>()); }

    static UIMain Level(int level = 1)
    {
        Host.Boot();
        var ui = UISystem.GetSingleton().LoadWidget<UIMain>("UI/UI_Main");
        ui.SetLevel(level);
        EngineHost.Step();
        return ui;
    }

    // Shoots at the boss (a little above, for the fall) until it is beaten; returns the shots.
    static int BeatBoss()
    {
        int shots = 0;
        // At most 40 shots. Each aims at the boss's world position times 100 (the scale these
        // tests use for canvas units) and then waits up to 90 frames while the boss lives and the
        // player is above y -3.
        for (var boss = Find<Boss>(); boss != null && boss.GetHP() > 0 && shots < 40; shots++)
        {
            Shoot(boss.transform.position * 100 + new Vector3(0, 40));
            for (int i = 0; i < 90 && boss && boss.GetHP() > 0 && Find<Player>().transform.position.y > -3; i++)
            {
                EngineHost.Step();
            }
        }
        Assert.True(Find<Boss>() == null || Find<Boss>().GetHP() == 0, "boss not beaten in 40 shots");
        return shots;
    }

    static UILevelListItem Cell(string number)
    {
        // Finds the active cell whose texts, hidden ones included, contain the given number.
        return EngineHost.AllObjects.Select(o => o.GetComponent<UILevelListItem>())
            .First(c => c != null && c.gameObject.activeInHierarchy && c.GetComponentsInChildren<Text>(true).Any(t => t.text == number));
    }

    static GameObject Obstacles() { return EventSystem.FindTopmost("Ctn_Obstacles"); }

    [Fact]
    public void TutorialWonOpensTheLevelListAndIsNotShownAgain()
    {
        var save = Host.Boot();
        Host.Click("Btn_Start");
        Assert.True(Shown("Ctn_tutorial1"));
        // The first shot clears tutorial step one and shows step two.
        Shoot(Vector3.zero);
        Assert.False(Shown("Ctn_tutorial1"));
        Assert.True(Shown("Ctn_tutorial2"));
        Pointer(Vector3.zero, true);
        var boss = Find<Boss>();
        Assert.True(Shown("Txt_Tutorial") && Shown("Img_tutorialArrow"));
        var at = boss.transform.position;
        // The boss is expected about 3 units from the ball, compared to two decimal places.
        Assert.Equal(3f, Vector3.Distance(at, Find<Player>().transform.position), 2);
        EngineHost.Run(0.5f);
        // While the pointer stays pressed for half a second the boss does not move and the
        // player's body is not simulated.
        Assert.Equal(at, boss.transform.position);
        Assert.False(Find<Player>().m_Rigidbody.simulated);
        // Releasing over the boss, in canvas units, starts play: health and clock show and the
        // tutorial text goes.
        Pointer(at * 100, false);
        Assert.True(Shown("Txt_Blood") && Shown("Txt_Time") && !Shown("Txt_Tutorial"));
        BeatBoss();
        // A shot after the beaten boss is gone ends its slow motion cleanly.
        Assert.DoesNotContain(LibraryTests.Logs(() => { EngineHost.Step(); Shoot(Vector3.zero); }), l => l.Contains("Exception"));
        // 1.2 s after the win FinishTutorial is 1, and OK on the result opens the level list.
        EngineHost.Run(1.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("FinishTutorial"));
        Host.Click("Btn_OK");
        Assert.NotNull(Find<UILevelList>());
        Assert.Null(Find<UITutorial>());

        Host.Boot(save);
        Host.Click("Btn_Start");
        Assert.NotNull(Find<UILevelList>());
    }

    [Fact]
    public void TutorialTimeOutStartsItAgain()
    {
        Host.Boot();
        Host.Click("Btn_Start");
        var first = Find<UITutorial>();
        Shoot(Vector3.zero);
        Pointer(Vector3.zero, true);
        // Releasing toward the lower right sends the ball away from the boss. The timeout text
        // shows at 30.2 s, and 1.2 s later a new tutorial instance starts again from step one.
        Pointer(new Vector3(600, -300), false);
        EngineHost.Run(30.2f);
        Assert.True(Shown("Txt_Timeout"));
        EngineHost.Run(1.2f);
        var again = Find<UITutorial>();
        Assert.True(again != null && again != first);
        Assert.True(Shown("Ctn_tutorial1"));
        Assert.Equal(0, PlayerPrefs.GetInt("FinishTutorial"));
    }

    [Fact]
    public void LevelWonPaysSavesAndUnlocksTheNext()
    {
        var save = Host.Boot();
        PlayerPrefs.SetInt("FinishTutorial", 1);
        Host.Click("Btn_Start");
        EventSystem.Click(Cell("1").gameObject);
        EngineHost.Step();
        Shoot(Vector3.zero);
        // After the first shot and 4.2 s the boss's health reads 5/5.
        EngineHost.Run(4.2f);
        Assert.Equal("5/5", Text("Txt_Blood"));
        BeatBoss();
        EngineHost.Run(1.2f);
        Assert.Null(Find<UIMain>());
        Assert.True(Shown("Ctn_Win"));
        var user = GameUser.GetSingleton();
        int stars = user.GetLevelInfo(0).LevelStar;
        Assert.InRange(stars, 1, 3);
        // Coins are 5 plus the star reward of 10, 20 or 30 for one to three stars, so two stars
        // give 5 + 20 = 25.
        Assert.Equal(5 + new[] { 10, 20, 30 }[stars - 1], user.UserInfo.Coin);

        Host.Boot(save);
        Assert.Equal(stars, GameUser.GetSingleton().GetLevelInfo(0).LevelStar);
        Host.Click("Btn_Start");
        Assert.True(Cell("2").IsUnlock);
    }

    [Fact]
    public void LevelLostByWaitingShowsTimeoutBurstAndLoseScreen()
    {
        Level();
        // Level 1's clock is 45 s, so waiting 45.2 s without a shot times out, the ball is gone
        // and 50 clones named qiutisiwang(Clone) exist.
        EngineHost.Run(45.2f);
        Assert.True(Shown("Txt_Timeout"));
        Assert.False(Shown("Player"));
        Assert.Equal(50, EngineHost.AllObjects.Count(o => o.name == "qiutisiwang(Clone)"));
        EngineHost.Run(1.2f);
        Assert.True(Shown("Ctn_Lose") && Shown("Btn_Upgrade"));
        Assert.False(GameUser.GetSingleton().HasLevelInfo(0));
    }

    [Fact]
    public void PauseStopsTimeAndBodiesThenResumesOrLeaves()
    {
        Level();
        Shoot(Vector3.zero);
        EngineHost.Run(1f);
        Host.Click("Btn_Pause");
        // Pausing sets timeScale to 0; three seconds later the clock text and the ball's position
        // are unchanged.
        Assert.Equal(0, Time.timeScale);
        string time = Text("Txt_Time");
        var ball = Find<Player>().transform.position;
        EngineHost.Run(3f);
        Assert.Equal(time, Text("Txt_Time"));
        Assert.Equal(ball, Find<Player>().transform.position);
        Host.Click("Btn_Start");
        EngineHost.Run(1.1f);
        Assert.NotEqual(time, Text("Txt_Time"));

        // The application-pause message alone also sets timeScale to 0, and leaving for the level
        // list sets it back to 1.
        EngineHost.Broadcast("OnApplicationPause", true);
        EngineHost.Step();
        Assert.Equal(0, Time.timeScale);
        Host.Click("Btn_LevelList");
        EngineHost.Step();
        Assert.Null(Find<UIMain>());
        Assert.NotNull(Find<UILevelList>());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void StarsComeFromTheTimeUsed()
    {
        // Each pair is seconds waited and expected stars: a win event sent after 10 s gives 3
        // stars, after 35 s 1 star, each on a fresh boot.
        foreach (var (used, stars) in new[] { (10f, 3), (35f, 1) })
        {
            Level();
            EngineHost.Run(used);
            GameEngine.GetSingleton().SendEvent(new IEvent((int)CmdEvent.ID.GameFinish, new CmdEvent.GameFinishArgs { IsDead = false }));
            EngineHost.Run(1.2f);
            Assert.Equal(stars, GameUser.GetSingleton().GetLevelInfo(0).LevelStar);
        }
    }

    [Fact]
    public void ComboShowsFromTheSecondHitAndEndsAfterTwoSeconds()
    {
        Level();
        // The first HitEnemy shows no combo; the second shows a combo of 1.
        var hit = new IEvent((int)CmdEvent.ID.HitEnemy);
        GameEngine.GetSingleton().SendEvent(hit);
        Assert.False(Shown("Ctn_Combo"));
        GameEngine.GetSingleton().SendEvent(hit);
        Assert.Equal("1", Text("Txt_Number"));
        // The combo is still up at 1.8 s and gone by 2.1 s, and the next hit starts over with no
        // combo shown.
        EngineHost.Run(1.8f);
        Assert.True(Shown("Ctn_Combo"));
        EngineHost.Run(0.3f);
        Assert.False(Shown("Ctn_Combo"));
        GameEngine.GetSingleton().SendEvent(hit);
        Assert.False(Shown("Ctn_Combo"));
    }

    [Fact]
    public void BossHpStopsAtZeroAndFinishesOnce()
    {
        var ui = Level();
        // Upgrade row 0 is set to level 4 after the level starts; one hit then leaves the boss at
        // 1 HP, and two more hits stop it at 0 rather than going below.
        GameUser.GetSingleton().UserInfo.UpgradeLevel[0] = 4;
        EngineHost.Run(4.2f);
        var boss = Find<Boss>();
        Hit(boss);
        Assert.Equal(1, boss.GetHP());
        Hit(boss);
        Hit(boss);
        Assert.Equal(0, boss.GetHP());
        // A single ShakeUI after the extra hit, and coins of 8 plus 30, show that the finish ran
        // and paid only once.
        Assert.Single(ui.GetComponents<ShakeUI>());
        EngineHost.Run(1.2f);
        Assert.Equal(8 + 30, GameUser.GetSingleton().UserInfo.Coin);
    }

    [Fact]
    public void FreezeItemStopsEveryObstacle()
    {
        Level();
        EngineHost.Run(6.2f);
        // The freeze item exists by 6.2 s; hitting it spawns a chufabingdong(Clone), and every
        // obstacle body keeps its position for the next second.
        Hit(Find<ItemFreeze>());
        EngineHost.Step();
        Assert.NotNull(GameObject.Find("chufabingdong(Clone)"));
        var before = Obstacles().GetComponentsInChildren<Rigidbody2D>().Select(b => b.transform.position).ToArray();
        EngineHost.Run(1f);
        Assert.Equal(before, Obstacles().GetComponentsInChildren<Rigidbody2D>().Select(b => b.transform.position).ToArray());
    }

    [Fact]
    public void ItemWithoutBodyIsWrappedInOb13()
    {
        Level();
        EngineHost.Run(6.2f);
        var item = Find<ItemFreeze>();
        // The item sits in the obstacle container and carries its own Rigidbody2D, while its first
        // child holds the circle collider without an ItemFreeze.
        Assert.Equal(Obstacles().transform, item.transform.parent);
        Assert.NotNull(item.GetComponent<Rigidbody2D>());
        var inner = item.transform.GetChild(0);
        Assert.Null(inner.GetComponent<ItemFreeze>());
        Assert.NotNull(inner.GetComponent<CircleCollider2D>());
        Hit(item);
        EngineHost.Step();
        // A destroyed Unity object tests as false, so the hit removed the item within one frame.
        Assert.False(item);
    }

    [Fact]
    public void ObstaclesGoWhenBrokenOrFallenOffScreen()
    {
        Level();
        var rocks = Obstacles().GetComponentsInChildren<ItemStone>();
        // Level 1 starts with three stones; a hit removes one by the next frame, and 3.5 s later
        // the container is empty.
        Assert.Equal(3, rocks.Length);
        Hit(rocks[0]);
        EngineHost.Step();
        Assert.False(rocks[0]);
        EngineHost.Run(3.5f);
        Assert.Equal(0, Obstacles().transform.childCount);
    }

    [Fact]
    public void NoInputWhilePaused()
    {
        Level();
        Shoot(Vector3.zero);
        Host.Click("Btn_Pause");
        var body = Find<Player>().m_Rigidbody;
        var v = body.velocity;
        // While paused, a shot aimed elsewhere changes neither timeScale nor the ball's velocity.
        Shoot(new Vector3(600, 300));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(v, body.velocity);
    }
}
