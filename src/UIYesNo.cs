/*
 * Two-button message box. The left button sends false and both the right and OK buttons send true
 * to MsgCallback, together with Args. After that the box unloads itself by its GameObject name.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIYesNo : IUIBox
{
    // Use this for initialization
    void Start()
    {
        RegisterClickEvent(Btn_OFF, OnLeftBtnClicked);
        RegisterClickEvent(Btn_On, OnRightBtnClicked);
        RegisterClickEvent(Btn_OK, OnRightBtnClicked);
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// A null argument leaves that button's current label unchanged.
    /// </summary>
    public void setBtnLabel(string leftLabel = null, string rightLabel = null)
    {
        if (leftLabel != null)
        {
            SetText(Btn_OFF, leftLabel);
        }
        if (rightLabel != null)
        {
            SetText(Btn_On, rightLabel);
        }
    }

    /// <summary>
    /// The inherited single-string SetText writes the message body to Txt_content.
    /// </summary>
    public override void SetText(string text)
    {
        SetText(Txt_content, text);
    }

    public void OnLeftBtnClicked(GameObject go, BaseEventData eventData)
    {
        if (MsgCallback != null)
        {
            MsgCallback(false, Args);
        }
        // The widget is unloaded even when no callback is set; any callback runs before the
        // unload.
        UISystem.GetSingleton().UnloadWidget(this.name);
    }

    public void OnRightBtnClicked(GameObject go, BaseEventData eventData)
    {
        if (MsgCallback != null)
        {
            MsgCallback(true, Args);
        }
        // Same order as the left button: the callback gets true, then the box is unloaded.
        UISystem.GetSingleton().UnloadWidget(this.name);
    }
}
