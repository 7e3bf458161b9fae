/*
 * Pause dialog with a level-list button and a resume button. Each one sends its option code and
 * Args to OptCallback if set, then closes the dialog; the level-list button also opens the level
 * list.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIPause : UI_PauseBase
{
    /// <summary>
    /// Codes the callback compares against; UIMain checks OPT_LevelList.
    /// </summary>
    public static int OPT_LevelList = 0;
    public static int OPT_START = 1;

    public OptionBoxCallback OptCallback { get; set; }

    public object Args { get; set; }

    public int LevelIndex;

    private void Start()
    {
        RegisterClickEvent(Btn_LevelList, OnClickLevelList);
        RegisterClickEvent(Btn_Start, OnClickStart);
    }

    private void OnDestroy()
    {

    }

    public void OnClickLevelList(GameObject go, BaseEventData eventData)
    {
        if (OptCallback != null)
        {
            OptCallback(OPT_LevelList, Args);
        }

        CloseSelf();
        MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UILevelList>("UI/UI_LevelList");
    }

    public void OnClickStart(GameObject go, BaseEventData eventData)
    {
        if (OptCallback != null)
        {
            OptCallback(OPT_START, Args);
        }

        CloseSelf();
    }
}
