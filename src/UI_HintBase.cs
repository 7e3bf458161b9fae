/// <summary>
/// Holds six name constants and passes the same six strings, as literals, to Install in Awake;
/// overriding Awake requires calling the base.
/// </summary>
public class UI_HintBase : IUIWidget
{
	public const string UI_Hint = "UI_Hint";
	public const string Btn_Bg = "Btn_Bg";
	public const string Txt_Hint = "Txt_Hint";
	public const string Plh_Bottom = "Plh_Bottom";
	public const string Btn_OK = "Btn_OK";
	public const string Btn_Skip = "Btn_Skip";
	protected virtual void Awake()
	{
		this.Install(new string[]{
			"UI_Hint",
			"Btn_Bg",
			"Txt_Hint",
			"Plh_Bottom",
			"Btn_OK",
			"Btn_Skip"
		});
	}
}
