/*
 * Tutorial on the main game layout for level 1, driven by Step. The first PlayerStart or
 * EndSlowmotion hides the opening hint and sets Step to 1. The next StartSlowmotion spawns a boss,
 * freezes both bodies and sets Step to 2. The following end unfreezes them and sets Step to 3,
 * which starts the countdown and the HP bar in Update.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using renrivel;

public class UITutorial : UI_MainBase
{
    private int Step = 0;

    private Boss Boss;
    private Player Player;

    private float TotalTime = 30;

    private GameConfigLevel LevelConfig;

    void Start()
    {
        Show(Ctn_Combo, false);
        SetText(Txt_Blood, string.Empty);
        Show(Txt_Timeout, false);
        Show(Btn_Pause, false);
        Show(Ctn_Blood, false);
        Show(Ctn_Time, false);
        Show(Ctn_tutorial2, false);
        Show(Ctn_Coin, false);

        Show(Txt_Tutorial, false);
        Show(Img_tutorialArrow, false);
        // The timer animator stays off until the last ten seconds.
        GetChildComponent<Animator>(Ctn_Time).enabled = false;

        Player = GetComponentInChildren<Player>();
        LevelConfig = GameConfig.GetSingleton().ConfigAll.levels.Find(l => l.levelId == 1);
        UIUtil.LoadAsset("ui/" + LevelConfig.bgPrefab, Vector3.zero, Child[Plh_bg].transform);

        // PlayerStart and EndSlowmotion both go to OnEndSlowmotion, so either one advances Step.
        SubscribeEvent((int)CmdEvent.Command.PlayerStart, OnEndSlowmotion);
        SubscribeEvent((int)CmdEvent.Command.GameFinish, OnGameFinish);

        SubscribeEvent((int)CmdEvent.Command.StartSlowmotion, OnStartSlowmotion);
        SubscribeEvent((int)CmdEvent.Command.EndSlowmotion, OnEndSlowmotion);

        var edge = Child[Ctn_BottomEdge].AddComponent<ZoneEdge>();
        edge.minY = 3;
    }

    void Update()
    {
        // The countdown and HP display run only after the boss is spawned and released; they stop
        // once the boss is destroyed.
        if (Step > 2 && Boss != null)
        {
            if (TotalTime > 0)
            {
                if (Time.timeScale > 0)
                {
                    // Unscaled time keeps slow motion from slowing the timer, while a timeScale of
                    // 0 still pauses it.
                    TotalTime -= Time.unscaledDeltaTime;
                    SetText(Txt_Time, UIUtil.GetTimeStr((int)TotalTime));
                }

                // TotalTime has already been reduced, so this is true in the frame before it
                // crosses 10: with 10.01 left and a delta of 0.02, the projected 9.99 turns on the
                // warning animator.
                if (TotalTime > 10
                && TotalTime - Time.unscaledDeltaTime < 10)
                {
                    GetChildComponent<Animator>(Ctn_Time).enabled = true;
                }
                if (TotalTime < 0)
                {
                    // Timeout is sent through the same handler as a real death, and because
                    // TotalTime is now below 0 this block does not run again.
                    OnGameFinish(new IEvent((int)CmdEvent.Command.GameFinish,
                    new CmdEvent.GameFinishArgs() { IsDead = true }));

                    Show(Txt_Timeout, true);
                }
            }

            SetText(Txt_Blood, Boss.GetHP() + "/" + Boss.GetTotalHP());
            GetChildComponent<Image>(Img_xuetiao).fillAmount = 1.0f * Boss.GetHP() / Boss.GetTotalHP();

            // Destroying the boss at zero HP and clearing the reference ends the Update block,
            // including the timer.
            if (Boss.GetHP() == 0)
            {
                Destroy(Boss.gameObject);
                Boss = null;
            }
        }
    }

    private bool OnStartSlowmotion(IEvent evt)
    {
        if (Step == 1)
        {
            // Runs only at Step 1, so exactly one boss is spawned.
            Boss = UIMain.GenBoss(110011, Child[Ctn_Obstacles].transform);
            // vec points from the player toward the local origin; the boss is placed 300 units
            // along it. A player at the origin gives a zero vector, which puts the boss on the
            // player.
            var vec = Vector3.Normalize(Vector3.zero - Player.transform.localPosition);
            Boss.transform.localPosition = Player.transform.localPosition + vec * 300;

            Boss.Rigidbody2D.simulated = false;

            Show(Txt_Tutorial, true);
            Show(Img_tutorialArrow, true);
            Show(Ctn_tutorial2, false);
            Child[Txt_Tutorial].transform.localPosition = Boss.transform.localPosition + new Vector3(0, -200);

            Child[Img_tutorialArrow].transform.localPosition = Player.transform.localPosition;
            // Turns the arrow so its up axis points at the boss.
            Child[Img_tutorialArrow].transform.up = vec;

            // Both bodies stay frozen until the next OnEndSlowmotion call.
            Player.m_Rigidbody.simulated = false;
        }

        // Slow motion that starts before the opening hint is dismissed leaves Step at 0.
        if (Step > 0)
        {
            Step++;
        }

        return true;
    }

    private bool OnEndSlowmotion(IEvent evt)
    {
        if (Step == 0)
        {
            Show(Img_baiquan, false);
            Show(Ctn_tutorial1, false);
            Show(Ctn_tutorial2, true);
        }
        else
        {
            Show(Ctn_Blood, true);
            Show(Ctn_Time, true);
            Show(Ctn_tutorial2, false);

            Show(Txt_Tutorial, false);
            Show(Img_tutorialArrow, false);

            // Boss is cleared once beaten.
            if (Boss != null) Boss.Rigidbody2D.simulated = true;
            Player.m_Rigidbody.simulated = true;
        }

        Step++;

        return true;
    }

    private bool OnGameFinish(IEvent evt)
    {
        // Args must be a GameFinishArgs, since IsDead is read without a null check.
        var args = evt.Args as CmdEvent.GameFinishArgs;
        if (args.IsDead == false)
        {
            gameObject.AddComponent<ShakeUI>();
        }
        else
        {
            UISoundHandler.GetSingleton().playSound("UIAudios/dead");
        }

        StartCoroutine(WaitAnim(args.IsDead));

        return true;
    }

    IEnumerator WaitAnim(bool isDead)
    {
        // Waits one second of scaled time so the shake or the death sound can play first.
        yield return new WaitForSeconds(1);

        if (isDead)
        {
            CloseSelf();
            // A death reloads a fresh tutorial, starting again at Step 0.
            UISystem.GetSingleton().LoadWidget<UITutorial>("UI/UI_Main");
        }
        else
        {
            Destroy(gameObject.GetComponent<ShakeUI>());
            Player.IsGameOver = true;
            Player.m_Rigidbody.simulated = false;

            // Sets the key that UIStart checks to skip the tutorial from now on.
            PlayerPrefs.SetInt("FinishTutorial", 1);
            EventUtil.CheckEvent("Guide_Finish", false);
            UIUtil.ShowMessageBox("UI/UI_Tu", "tutorial_4", (flag, args) =>
            {
                CloseSelf();
                UISystem.GetSingleton().LoadWidget<UILevelList>("UI/UI_LevelList");
            });
        }
    }

    private bool OnPlayerStart(IEvent evt)
    {
        Show(Img_baiquan, false);
        Show(Ctn_tutorial1, false);
        Show(Ctn_tutorial2, true);
        return true;
    }
}
