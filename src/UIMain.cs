/*
 * Runs the play screen of one level. SetLevel loads the level config, the countdown and the pool
 * of obstacle types, and Start wires the UI, subscribes to game events and starts the
 * GenerateRocks wave loop. Each configured wave either launches rocks from the bottom edge or,
 * when its obCount is 0, spawns a boss; rocks spawned after that are placed around the boss.
 * Update runs the countdown and combo timers only while timeScale is positive, shows boss HP and
 * destroys lost obstacles. A finish, by timeout or event, scores stars from elapsed time and opens
 * the settle screen one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIMain : UI_MainBase
{
    Boss Boss;
    Player Player;
    /// <summary>
    /// Set by SetLevel and read by the wave loop, scoring and spawning; until SetLevel runs it is
    /// null.
    /// </summary>
    renrivel.GameConfigLevel LevelConfig;
    /// <summary>
    /// One-based wave number passed to GameConfig.GetWave and advanced by GenerateRocks.
    /// </summary>
    int Wave;
    /// <summary>
    /// Rocks, the boss and wrapped items; Update prunes this list and OnFreezeAll freezes every
    /// entry in it.
    /// </summary>
    List<Obstacle> Obstacles = new List<Obstacle>();
    /// <summary>
    /// Pool of obstacle type ids from the level's drop group; GenObstacles removes each pick while
    /// more than one remains.
    /// </summary>
    List<int> ObTypes = new List<int>();
    /// <summary>
    /// Unpaused seconds spent in the current wave; overshoot past nextTime carries into the next
    /// wave.
    /// </summary>
    float WaveTime;
    /// <summary>
    /// Seconds left on the clock; it starts at scores[0] and ends the game once it drops below
    /// zero.
    /// </summary>
    float TotalTime;
    int Score;
    int Star;
    /// <summary>
    /// -1 means no hits yet. The first hit makes it 0, which keeps the combo hidden, and the second
    /// hit shows 1.
    /// </summary>
    int Combo = -1;
    /// <summary>
    /// Seconds until the combo resets; each hit restarts it at 2.
    /// </summary>
    float ComboTime;
    public float ObstacleStartSpeed = 2.5f;

    #region ----------Unity lifecycle----------
    void Start()
    {
        AddButtonOnClick(Btn_Pause, OnClickBack);

        Show(Ctn_tutorial1, false);
        Show(Ctn_tutorial2, false);
        Show(Ctn_Combo, false);
        SetText(Txt_Blood, string.Empty);
        Show(Txt_Timeout, false);
        Show(Txt_Tutorial, false);
        Show(Img_tutorialArrow, false);
        SetText(Txt_Coin, MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin.ToString());

        // The time animator stays off until about 10 seconds remain; Update turns it on.
        GetChildComponent<Animator>(Ctn_Time).enabled = false;

        Player = GetComponentInChildren<Player>();
        SubscribeEvent((int)CmdEvent.ID.GameFinish, OnGameFinish);
        SubscribeEvent((int)CmdEvent.ID.PlayerStart, OnPlayerStart);
        SubscribeEvent((int)CmdEvent.ID.GetScore, OnGetScore);
        SubscribeEvent((int)CmdEvent.ID.FlyEnd, OnFlyEnd);
        SubscribeEvent((int)CmdEvent.ID.ResetCombo, OnResetCombo);
        SubscribeEvent((int)CmdEvent.ID.HitEnemy, OnHitEnemy);
        SubscribeEvent((int)CmdEvent.ID.FreezeAll, OnFreezeAll);

        // The first pass of the coroutine runs inside this call and reads LevelConfig.levelId, so
        // SetLevel must already have run.
        StartCoroutine(GenerateRocks());
        // A debug flag decides whether the bottom edge kills (ZoneDeath) or acts as a plain edge
        // with minY 3.
        if (MonoBehaviourSingleton<Debugger>.GetSingleton().IsBottomDead)
        {
            Child[Ctn_BottomEdge].AddComponent<ZoneDeath>();
        }
        else
        {
            var edge = Child[Ctn_BottomEdge].AddComponent<ZoneEdge>();
            edge.minY = 3;
        }
    }

    void Update()
    {
        // Once TotalTime goes below zero, later frames skip this block, so the timeout finish
        // fires only once.
        if (TotalTime > 0)
        {
            // Pause sets timeScale to 0, which stops the clock; unscaled delta keeps the clock at
            // real speed under any other timeScale.
            if (Time.timeScale > 0)
            {
                TotalTime -= Time.unscaledDeltaTime;
                SetText(Txt_Time, UIUtil.GetTimeStr((int)TotalTime));
                if (ComboTime > 0)
                {
                    ComboTime -= Time.unscaledDeltaTime;
                    // The combo resets once 2 unpaused seconds pass without a hit.
                    if (ComboTime < 0)
                    {
                        OnResetCombo(null);
                    }
                }
            }


            // Checks whether another frame of this length would cross 10 seconds. With TotalTime
            // 10.01 and delta 0.02 it is true, so the animator starts about when the clock passes
            // 10.
            if (TotalTime > 10 && TotalTime - Time.unscaledDeltaTime < 10)
            {
                GetChildComponent<Animator>(Ctn_Time).enabled = true;
            }

            // Running out of time is handled as a death: IsDead true, so Star stays 0 and the
            // settle screen shows a loss.
            if (TotalTime < 0)
            {
                OnGameFinish(new IEvent((int)CmdEvent.ID.GameFinish, new CmdEvent.GameFinishArgs() { IsDead = true }));
                Show(Txt_Timeout, true);
                Player.Dead();
            }
        }
        // Boss is set only when a wave with obCount 0 spawns it, so the HP bar waits for it.
        if (Boss != null)
        {
            SetText(Txt_Blood, Boss.GetHP() + "/" + Boss.GetTotalHP());
            // Multiplying by 1f forces float division; 30 of 120 HP gives a fill of 0.25 instead
            // of integer 0.
            GetChildComponent<Image>(Img_xuetiao).fillAmount = (1f * Boss.GetHP()) / Boss.GetTotalHP();
        }

        // Removal targets are collected before deleting, so the list is not changed while FindAll
        // walks it. An obstacle leaves at local y below -800 or when no longer alive.
        var toDeletes = Obstacles.FindAll(o => o.transform.localPosition.y < -800 || !o.IsAlive());
        toDeletes.ForEach(o =>
        {
            Destroy(o.gameObject);
            Obstacles.Remove(o);
        });
    }
    #endregion

    #region ----------Public Void----------
    public void SetLevel(int level)
    {
        // If no level has this id, Find returns null and the next lines throw.
        LevelConfig = MonoBehaviourSingleton<GameConfig>.GetSingleton().ConfigAll.levels.Find(l => l.levelId == level);
        Wave = 1;
        EventUtil.CheckEvent("Level_" + level + "_Enter");
        // scores[0] is both the time limit and the reference that star thresholds are compared
        // against.
        TotalTime = LevelConfig.scores[0];

        // Each drop-group row adds its type, duplicates included, so a type listed twice is picked
        // more often.
        MonoBehaviourSingleton<GameConfig>.GetSingleton().ConfigAll.dropGroups.FindAll(d => d.groupId == LevelConfig.obstacleDG).ForEach(d =>
        {
            ObTypes.Add(d.typeId);
        });

        UIUtil.LoadAsset("ui/" + LevelConfig.bgPrefab, Vector3.zero, Child[Plh_bg].transform);
    }
    #endregion

    #region ----------Actions----------
    void OnClickBack()
    {
        // Freezing timeScale halts both the countdown and wave timing, which check timeScale > 0.
        Time.timeScale = 0;
        UIPause ui = MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIPause>("UI/UI_Pause");
        EventUtil.CheckEvent("Pause", true);
        // Either pause option resumes time; the level-list option also closes this screen, while
        // UIPause itself opens the level list.
        ui.OptCallback = (int iFlag, object args) =>
        {
            Time.timeScale = 1;
            if (iFlag == UIPause.OPT_LevelList)
            {
                EventUtil.CheckEvent("Pause_Menu", true);
                CloseSelf();
            }
        };
    }

    bool OnGameFinish(IEvent evt)
    {
        CmdEvent.GameFinishArgs args = evt.Args as CmdEvent.GameFinishArgs;
        if (args.IsDead)
        {
            // On death, 50 effect balls fly from the player to random points within 1–10 units of
            // it, each destroyed after 1 second.
            for (int i = 0; i < 50; i++)
            {
                var ball = UIUtil.LoadAsset("UI/qiutisiwang", Player.transform.position, transform).AddComponent<CurveMov>();
                ball.on = true;
                float speed = Random.Range(1, 10f);
                ball.target = Random.insideUnitCircle * speed;
                ball.target += Player.transform.position;
                ball.speed = speed;
                ball.middleOffset = Random.Range(-5f, 5f);
                Destroy(ball.gameObject, 1);
            }
            MonoBehaviourSingleton<UISoundHandler>.GetSingleton().playSound("UIAudios/dead");
        }
        else
        {
            // Star becomes the last index+1 whose threshold exceeds the elapsed time. With scores
            // [120, 90, 60] and 50 s used, all three pass and Star is 3; at 70 s Star is 2; at 120
            // s or more it stays 0.
            for (int i = 0; i < LevelConfig.scores.Count; i++)
            {
                if (LevelConfig.scores[0] - TotalTime < LevelConfig.scores[i])
                {
                    Star = i + 1;
                }
            }
            gameObject.AddComponent<ShakeUI>();
        }
        // Progress is saved before the delayed settle screen opens.
        MonoBehaviourSingleton<GameUser>.GetSingleton().SaveData();
        StartCoroutine(WaitAnim(args.IsDead));

        return true;
    }

    IEnumerator WaitAnim(bool isDead)
    {
        // The one-second delay lets the death burst or shake play before this screen closes.
        yield return new WaitForSeconds(1);
        var ui = MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UISettle>("UI/UI_Settle");
        // Passes elapsed whole seconds: scores[0] minus the truncated time left.
        ui.UpdateInfo(LevelConfig.levelId, LevelConfig.scores[0] - ((int)TotalTime), Star);
        CloseSelf();
    }

    bool OnPlayerStart(IEvent evt)
    {
        Show(Img_baiquan, false);
        return true;
    }

    bool OnGetScore(IEvent evt)
    {
        int score = (evt.Args as CmdEvent.GetRewardArgs).Score;
        MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin += score;
        // The coin starts at a random point on the boss's edge, so a GetScore event needs Boss to
        // be set.
        var coin = UIUtil.LoadAsset("obstacles/ob_coin", Boss.GetRandomEdgePoint(), transform).AddComponent<ObCoin>();
        // CoinCount gets the new running total, not the amount earned; the coin label is updated
        // in OnFlyEnd from that event's count rather than here.
        coin.CoinCount = MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin;
        coin.Target = Child[Img_coin].transform.position;
        return true;
    }

    bool OnFlyEnd(IEvent evt)
    {
        long totalCoin = (evt.Args as CmdEvent.FlyEndArgs).Count;
        SetText(Txt_Coin, totalCoin.ToString());
        return true;
    }

    bool OnResetCombo(IEvent evt)
    {
        Combo = -1;
        Show(Ctn_Combo, false);
        return true;
    }

    bool OnHitEnemy(IEvent evt)
    {
        Combo++;
        ComboTime = 2;

        Show(Ctn_Combo, Combo > 0);

        SetText(Txt_Number, Combo.ToString());
        GetChildComponent<Animator>(Ctn_Combo).Rebind();
        return true;
    }

    bool OnFreezeAll(IEvent evt)
    {
        // Plays the freeze effect at the event's position for 1.5 seconds, then freezes every
        // tracked obstacle.
        var ef = UIUtil.LoadAsset("ui/chufabingdong", (evt.Args as CmdEvent.FreezeArgs).Pos, transform);
        Destroy(ef, 1.5f);
        Obstacles.ForEach(o =>
        {
            o.Freeze();
        });
        return true;
    }
    #endregion

    #region ----------Methods----------
    IEnumerator GenerateRocks()
    {
        while (true)
        {
            var waveConfig = MonoBehaviourSingleton<GameConfig>.GetSingleton().GetWave(LevelConfig.levelId, Wave);

            // A null wave means the level has no more waves; the loop ends, but play goes on until
            // time runs out or a finish event arrives.
            if (waveConfig == null)
            {
                break;
            }

            GenObstacles(waveConfig);

            if (!string.IsNullOrEmpty(waveConfig.items))
            {
                // items is a comma-separated list of delays in seconds, each starting its own
                // GenItem; int.Parse throws on a non-integer entry.
                string[] items = waveConfig.items.Split(',');
                foreach (var item in items)
                {
                    StartCoroutine(GenItem(int.Parse(item)));
                }
            }

            while (WaveTime < waveConfig.nextTime)
            {
                if (Time.timeScale > 0)
                {
                    WaveTime += Time.unscaledDeltaTime;
                }
                yield return null;
            }

            // Subtracting keeps the overshoot: nextTime 5 and WaveTime 5.03 leave 0.03 toward the
            // next wave.
            WaveTime -= waveConfig.nextTime;
            Wave++;
            Debug.Log("Wave:" + Wave);
        }
    }

    void GenObstacles(renrivel.GameConfigWave waveConfig)
    {
        if (waveConfig.obCount > 0)
        {
            for (int i = 0; i < waveConfig.obCount; i++)
            {
                int type = ObTypes[GameUtil.Random.Next(ObTypes.Count)];
                var obConfig = MonoBehaviourSingleton<GameConfig>.GetSingleton().GetObstacle(type);
                // With pool [3, 4, 5], picks remove types until one is left, and that last type is
                // then picked every time.
                if (ObTypes.Count > 1)
                {
                    ObTypes.Remove(type);
                }

                ItemStone ob = UIUtil.LoadAsset("obstacles/" + obConfig.prefab, Vector3.zero, Child[Ctn_Obstacles].transform).AddComponent<ItemStone>();
                Obstacles.Add(ob);
                // Spreads launch positions: obstacle i of n gets a value in [i/n, (i+1)/n), so
                // with n 4, i 1 falls in 0.25–0.5.
                SetObstacle(ob, (Random.value + i) / waveConfig.obCount);
                // minScale and maxScale are percentages; a roll of 80 gives scale 0.8.
                ob.transform.localScale = Vector3.one * 0.01f * GameUtil.Random.Next(LevelConfig.minScale, LevelConfig.maxScale);
            }
        }
        else
        {
            // A wave with obCount 0 is a boss wave; the boss joins Obstacles so it is pruned and
            // frozen like the rest.
            Boss = GenBoss(LevelConfig.bossTypeId, Child[Ctn_Obstacles].transform);
            Obstacles.Add(Boss);
        }
    }

    public static Boss GenBoss(int bossTypeId, Transform parent)
    {
        var obConfig = MonoBehaviourSingleton<GameConfig>.GetSingleton().GetObstacle(bossTypeId);
        Boss boss = UIUtil.LoadAsset("obstacles/" + obConfig.prefab, Vector3.zero, parent).GetComponent<Boss>();
        // Sets the boss moving in a random direction at the configured bossSpeed, with its
        // configured spin.
        boss.Rigidbody2D.velocity = Random.insideUnitCircle.normalized * (float)obConfig.bossSpeed;
        boss.Rigidbody2D.angularVelocity = (float)obConfig.angularSpeed;
        // A quarter of the screen height puts the boss at local y 187.5.
        boss.transform.localPosition = Vector3.up * UISystem.SCREEN_H / 4;
        return boss;
    }

    void SetObstacle(ItemBase item, float posX)
    {
        // With a boss present, the obstacle is placed 200 units from the boss and rotated around
        // it until it lies inside SCREEN_RECT. The angle argument grows 90, 180, 270, so there are
        // at most three retries, and the last try stays if none fit.
        if (Boss != null)
        {
            item.transform.Rotate(0, 0, Random.value * 360);
            // As first sibling it is drawn behind the other obstacles.
            item.transform.SetAsFirstSibling();
            var vec = Random.insideUnitCircle.normalized * 200;
            item.transform.localPosition = Boss.transform.localPosition + new Vector3(vec.x, vec.y);
            int angle = 90;
            while (!UISystem.SCREEN_RECT.Contains(item.transform.localPosition) && angle < 360)
            {
                vec = vec.Rotate(angle);
                angle += 90;
                item.transform.localPosition = Boss.transform.localPosition + new Vector3(vec.x, vec.y);
            }
            item.Speed = LevelConfig.obSpeed;
            item.Rigidbody2D.isKinematic = true;
        }
        else
        {
            // Without a boss, it launches from the bottom edge at x = SCREEN_W·(posX − 0.45), so
            // posX 0 gives −0.45·width and posX 1 gives 0.55·width. Its horizontal velocity points
            // toward the centre, and the vertical part comes from GetRandomSpeedX.
            item.transform.localPosition = new Vector3(UISystem.SCREEN_W * (posX - .45f), -UISystem.SCREEN_H / 2);
            Vector2 v = new Vector2(((item.transform.localPosition.x > 0 ? -1 : 1) * (float)MonoBehaviourSingleton<GameConfig>.GetSingleton().ConfigAll.constants.OBSTACLE_SPEED_X), MonoBehaviourSingleton<GameConfig>.GetSingleton().GetRandomSpeedX());
            item.GetComponent<Rigidbody2D>().velocity = v;
        }
    }

    IEnumerator GenItem(int time)
    {
        // WaitForSeconds counts scaled time, so the delay also stops while paused.
        yield return new WaitForSeconds(time);
        int typeId = MonoBehaviourSingleton<GameConfig>.GetSingleton().GetRandomDrop(LevelConfig.itemDG);
        var itemConfig = MonoBehaviourSingleton<GameConfig>.GetSingleton().GetItem(typeId);
        var item = UIUtil.LoadAsset("obstacles/" + itemConfig.prefab, Vector3.zero, null).GetComponent<ItemBase>();
        // An item without a Rigidbody2D is wrapped in an ob_13 container. The item becomes its
        // child, the container takes the item's name, and a new component of the same type
        // replaces the original on the container. Only these wrapped items are added to Obstacles.
        if (item.Rigidbody2D == null)
        {
            var go = UIUtil.LoadAsset("obstacles/ob_13", Vector3.zero, Child[Ctn_Obstacles].transform);
            item.transform.SetParent(go.transform, false);//have to set parent to temp gameobject
            go.name = item.name;
            var type = item.GetType();//copy not support, use temp
            Destroy(item);
            item = go.AddComponent(type) as ItemBase;
            Obstacles.Add(item);
        }
        else
        {
            item.transform.SetParent(Child[Ctn_Obstacles].transform, false);
        }
        // posX in 0–0.5 puts items between −0.45 and +0.05 of the screen width when no boss is
        // present.
        SetObstacle(item, Random.value / 2);
    }


    /// <summary>
    /// Sending the app to the background opens the same pause dialog as the pause button.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            OnClickBack();
        }
    }
    #endregion
}
