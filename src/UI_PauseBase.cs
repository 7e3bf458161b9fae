/// <summary>
/// Declares five names and installs the same five, as literals, in Awake; an overriding Awake must
/// call the base version.
/// </summary>
public class UI_PauseBase : IUIWidget
{
	public const string UI_Pause = "UI_Pause";
	public const string Btn_LevelList = "Btn_LevelList";
	public const string Btn_Start = "Btn_Start";
	public const string Txt_Restart = "Txt_Restart";
	public const string Txt_Start = "Txt_Start";
	protected virtual void Awake()
	{
		this.Install(new string[]{
			"UI_Pause",
			"Btn_LevelList",
			"Btn_Start",
			"Txt_Restart",
			"Txt_Start"
		});
	}
}
