public delegate void MessageBoxCallback(bool bFlag, object args);

public delegate void OptionBoxCallback(int iFlag, object args);

public enum BoxStyle
{
    YESNO,
    FLYWORD,
}

/// <summary>
/// Base of the dialog boxes: the callback gets the answer and Args.
/// </summary>
public class IUIBox : UI_YesnoBase
{
    public MessageBoxCallback MsgCallback { get; set; }

    public object Args { get; set; }

    public virtual void SetText(string text)
    {
    }
}
