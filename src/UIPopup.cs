/*
 * Text popup that registers its Text child in Awake, so SetText works from then on; dismissPopup
 * unloads the widget by its GameObject name.
 */
using UnityEngine;

public class UIPopup : IUIWidget
{
    public const string US_TEXT = "Text";
    private void Awake()
    {
        Install(US_TEXT);
    }

    public void Start()
    {
        RemoveFullScreenBg();
    }

    public void SetText(string text)
    {
        SetText(US_TEXT, text);
    }

    public void dismissPopup()
    {
        MonoBehaviourSingleton<UISystem>.GetSingleton().UnloadWidget(name);
    }
}
