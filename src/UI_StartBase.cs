/// <summary>
/// Declares seventeen names and passes the identical strings to Install in Awake, as a literal
/// array in declaration order, so each name lives in two places that must agree. No prefix or count
/// constants are declared here. A subclass overriding Awake has to call the base version, since
/// this class calls Install nowhere else.
/// </summary>
public class UI_StartBase : IUIWidget
{
	public const string UI_Start = "UI_Start";
	public const string Btn_Sound = "Btn_Sound";
	public const string Img_musicOff = "Img_musicOff";
	public const string Img_Music = "Img_Music";
	public const string Img_hengtiao = "Img_hengtiao";
	public const string Img_xian = "Img_xian";
	public const string Img_bg = "Img_bg";
	public const string Img_coin = "Img_coin";
	public const string Txt_Coin = "Txt_Coin";
	public const string Btn_Start = "Btn_Start";
	public const string Btn_Upgrade = "Btn_Upgrade";
	public const string Btn_Skin = "Btn_Skin";
	public const string Btn_Shop = "Btn_Shop";
	public const string Img_waiquan = "Img_waiquan";
	public const string Txt_upgrade = "Txt_upgrade";
	public const string Txt_Skin = "Txt_Skin";
	public const string Txt_Shop = "Txt_Shop";
	protected virtual void Awake()
	{
		this.Install(new string[]{
			"UI_Start",
			"Btn_Sound",
			"Img_musicOff",
			"Img_Music",
			"Img_hengtiao",
			"Img_xian",
			"Img_bg",
			"Img_coin",
			"Txt_Coin",
			"Btn_Start",
			"Btn_Upgrade",
			"Btn_Skin",
			"Btn_Shop",
			"Img_waiquan",
			"Txt_upgrade",
			"Txt_Skin",
			"Txt_Shop"
		});
	}
}
