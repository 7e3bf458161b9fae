/*
 * Fills one entry of the level list with its one-based label, its star row and a locked or
 * unlocked look. SetItem reads saved level info from GameUser to pick the state, then hands star
 * display to ShowStar. ShowStar needs the star widgets that InitStar adds, and SetItem calls
 * InitStar first, so an item can be refilled any number of times.
 */
using UnityEngine;

public class UILevelListItem : UI_LevelListItemBase
{

    /// <summary>
    /// Guards InitStar so each star image gets its widget only once, even when SetItem runs again
    /// on a reused item.
    /// </summary>
    public bool InitedStar = false;
    public bool IsUnlock;

    private void Start()
    {

    }

    private void Update()
    {

    }

    public void SetItem(int levelIndex)
    {
        InitStar();
        // levelIndex is zero-based, so index 0 shows the label "1".
        SetText(Txt_Index, (levelIndex + 1).ToString());
        // The first level counts as unlocked even before any info is saved for it.
        bool bStart = levelIndex == 0;
        bool bHasInfo = MonoBehaviourSingleton<GameUser>.GetSingleton().HasLevelInfo(levelIndex);
        if (bHasInfo)
        {
            int star = MonoBehaviourSingleton<GameUser>.GetSingleton().GetLevelInfo(levelIndex).LevelStar;
            ShowStar(star);
            IsUnlock = true;
        }
        else if (bStart)
        {
            ShowStar(0);
            IsUnlock = true;
        }
        else
        {
            // Unlocked when the previous level has saved info.
            bool bUnlocked = MonoBehaviourSingleton<GameUser>.GetSingleton().HasLevelInfo(levelIndex -1);
            if (bUnlocked)
            {
                ShowStar(0);
            }
            IsUnlock = bUnlocked;
        }
        // Exactly one of the two containers is visible: Ctn_unlock when unlocked, Ctn_guanka when
        // locked.
        Show(Ctn_unlock, IsUnlock);
        Show(Ctn_guanka, !IsUnlock);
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
            // AddComponent here is why the InitedStar guard matters, since ShowStar later fetches
            // this one widget with GetComponent.
            IUIWidget widget = Child[Img_PREFIX + i].AddComponent<IUIWidget>();
            widget.Install("Star_0", "Star_1");
        }
    }

    void ShowStar(int levelStar)
    {
        for (int i = 0; i < Img_COUNT; i++)
        {
            IUIWidget widget = Child[Img_PREFIX + i].GetComponent<IUIWidget>();
            // Images below the star count show Star_0 and the rest show Star_1; for example,
            // levelStar 2 with three images gives Star_0, Star_0, Star_1.
            bool bShow = levelStar > i;
            Show(widget.Child["Star_0"], bShow);
            Show(widget.Child["Star_1"], !bShow);
        }
    }
}
