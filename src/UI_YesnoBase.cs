/// <summary>
/// Declares five names and installs the same five as literals in Awake; an overriding Awake must
/// call the base.
/// </summary>
public class UI_YesnoBase : IUIWidget
{
	public const string UI_Yesno = "UI_Yesno";
	public const string Txt_content = "Txt_content";
	public const string Btn_OFF = "Btn_OFF";
	public const string Btn_On = "Btn_On";
	public const string Btn_OK = "Btn_OK";
	protected virtual void Awake()
	{
		this.Install(new string[]{
			"UI_Yesno",
			"Txt_content",
			"Btn_OFF",
			"Btn_On",
			"Btn_OK"
		});
	}
}
