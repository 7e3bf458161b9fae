/// <summary>
/// Declares twenty-eight names and, in Awake, passes them to Install as literals in declaration
/// order, so changes must be made in both the constants and the array. Img_Coin and Img_coin differ
/// only in case and are installed as two separate strings. Img_PREFIX with 0, 1 and 2 yields the
/// installed Img_0 to Img_2; the prefix and Img_COUNT themselves are not installed. An overriding
/// Awake must call the base version for Install to run.
/// </summary>
public class UI_SettleBase : IUIWidget
{
	public const string UI_Settle = "UI_Settle";
	public const string Plh_bg = "Plh_bg";
	public const string Img_bgdiban = "Img_bgdiban";
	public const string Ctn_Win = "Ctn_Win";
	public const string Ctn_TitleBg = "Ctn_TitleBg";
	public const string Img_texiaoguang = "Img_texiaoguang";
	public const string Img_hengtiao = "Img_hengtiao";
	public const string Img_0 = "Img_0";
	public const string Img_1 = "Img_1";
	public const string Img_2 = "Img_2";
	public const string Txt_TitleWin = "Txt_TitleWin";
	public const string Txt_Reward = "Txt_Reward";
	public const string Txt_Time = "Txt_Time";
	public const string Img_Coin = "Img_Coin";
	public const string Ctn_Lose = "Ctn_Lose";
	public const string Img_shibaihengtiao = "Img_shibaihengtiao";
	public const string Txt_TitleLose = "Txt_TitleLose";
	public const string Txt_Lose = "Txt_Lose";
	public const string Txt_Encourage = "Txt_Encourage";
	public const string Img_bg = "Img_bg";
	public const string Img_coin = "Img_coin";
	public const string Txt_Coin = "Txt_Coin";
	public const string Btn_Restart = "Btn_Restart";
	public const string Btn_Start = "Btn_Start";
	public const string Btn_LevelList = "Btn_LevelList";
	public const string Btn_Upgrade = "Btn_Upgrade";
	public const string Img_lvdian = "Img_lvdian";
	public const string Btn_Shop = "Btn_Shop";
	public const string Img_PREFIX = "Img_";
	public const int Img_COUNT = 3;
	protected virtual void Awake()
	{
		this.Install(new string[]{
			"UI_Settle",
			"Plh_bg",
			"Img_bgdiban",
			"Ctn_Win",
			"Ctn_TitleBg",
			"Img_texiaoguang",
			"Img_hengtiao",
			"Img_0",
			"Img_1",
			"Img_2",
			"Txt_TitleWin",
			"Txt_Reward",
			"Txt_Time",
			"Img_Coin",
			"Ctn_Lose",
			"Img_shibaihengtiao",
			"Txt_TitleLose",
			"Txt_Lose",
			"Txt_Encourage",
			"Img_bg",
			"Img_coin",
			"Txt_Coin",
			"Btn_Restart",
			"Btn_Start",
			"Btn_LevelList",
			"Btn_Upgrade",
			"Img_lvdian",
			"Btn_Shop"
		});
	}
}
