/// <summary>
/// Declares twenty-eight element names plus two prefix and count pairs, and in Awake hands the
/// twenty-eight names to Install as a literal array in the same order as the constants. The
/// literals are not tied to the constants, so an added or renamed name has to be edited in both
/// places. The prefix and count constants never reach Install. The order follows declaration, not
/// numbering: Ctn_tutorial2 comes before Ctn_tutorial1. A subclass that overrides Awake must call
/// the base version, otherwise Install is skipped.
/// </summary>
public class UI_MainBase : IUIWidget
{
	public const string UI_Main = "UI_Main";
	public const string Plh_bg = "Plh_bg";
	public const string Ctn_Coin = "Ctn_Coin";
	public const string Img_coin = "Img_coin";
	public const string Txt_Coin = "Txt_Coin";
	public const string Plh_Player = "Plh_Player";
	public const string Img_tutorialArrow = "Img_tutorialArrow";
	public const string Ctn_BottomEdge = "Ctn_BottomEdge";
	public const string Img_baiquan = "Img_baiquan";
	public const string Ctn_Obstacles = "Ctn_Obstacles";
	public const string Btn_Pause = "Btn_Pause";
	public const string Ctn_Combo = "Ctn_Combo";
	public const string Txt_Number = "Txt_Number";
	public const string Img_Combo = "Img_Combo";
	public const string Ctn_Time = "Ctn_Time";
	public const string Img_bg = "Img_bg";
	public const string Img_Time = "Img_Time";
	public const string Txt_Time = "Txt_Time";
	public const string Ctn_Blood = "Ctn_Blood";
	public const string Img_xuetiaobg = "Img_xuetiaobg";
	public const string Img_xuetiao = "Img_xuetiao";
	public const string Txt_Blood = "Txt_Blood";
	public const string Txt_Timeout = "Txt_Timeout";
	public const string Ctn_tutorial2 = "Ctn_tutorial2";
	public const string Img_yindao_1 = "Img_yindao_1";
	public const string Ctn_tutorial1 = "Ctn_tutorial1";
	public const string Img_yindao_2 = "Img_yindao_2";
	public const string Txt_Tutorial = "Txt_Tutorial";
	public const string Ctn_tutorialPREFIX = "Ctn_tutorial";
	public const int Ctn_tutorialCOUNT = 3;
	public const string Img_yindao_PREFIX = "Img_yindao_";
	public const int Img_yindao_COUNT = 3;
	protected virtual void Awake()
	{
		this.Install(new string[]{
			"UI_Main",
			"Plh_bg",
			"Ctn_Coin",
			"Img_coin",
			"Txt_Coin",
			"Plh_Player",
			"Img_tutorialArrow",
			"Ctn_BottomEdge",
			"Img_baiquan",
			"Ctn_Obstacles",
			"Btn_Pause",
			"Ctn_Combo",
			"Txt_Number",
			"Img_Combo",
			"Ctn_Time",
			"Img_bg",
			"Img_Time",
			"Txt_Time",
			"Ctn_Blood",
			"Img_xuetiaobg",
			"Img_xuetiao",
			"Txt_Blood",
			"Txt_Timeout",
			"Ctn_tutorial2",
			"Img_yindao_1",
			"Ctn_tutorial1",
			"Img_yindao_2",
			"Txt_Tutorial"
		});
	}
}
