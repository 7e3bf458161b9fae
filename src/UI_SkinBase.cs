/// <summary>
/// Declares eighteen names and installs them in Awake as a literal array in the same order. From
/// UI_SkinItem on, the list repeats all ten names UI_SkinItemBase installs, so item names change in
/// both classes. Img_coin and Img_Coin differ only in case and are separate strings. Overriding
/// Awake must call the base version.
/// </summary>
public class UI_SkinBase : IUIWidget
{
	public const string UI_Skin = "UI_Skin";
	public const string Img_CoinBg = "Img_CoinBg";
	public const string Img_coin = "Img_coin";
	public const string Txt_Coin = "Txt_Coin";
	public const string Img_erjimianban = "Img_erjimianban";
	public const string Btn_Close = "Btn_Close";
	public const string Txt_Title = "Txt_Title";
	public const string Ctn_List = "Ctn_List";
	public const string UI_SkinItem = "UI_SkinItem";
	public const string Img_bg = "Img_bg";
	public const string Ctn_Price = "Ctn_Price";
	public const string Txt_Price = "Txt_Price";
	public const string Img_Coin = "Img_Coin";
	public const string Plh_Icon = "Plh_Icon";
	public const string Btn_Buy = "Btn_Buy";
	public const string Txt_yiyongyou = "Txt_yiyongyou";
	public const string Btn_Use = "Btn_Use";
	public const string Txt_NowUse = "Txt_NowUse";
	protected virtual void Awake()
	{
		this.Install(new string[]{
			"UI_Skin",
			"Img_CoinBg",
			"Img_coin",
			"Txt_Coin",
			"Img_erjimianban",
			"Btn_Close",
			"Txt_Title",
			"Ctn_List",
			"UI_SkinItem",
			"Img_bg",
			"Ctn_Price",
			"Txt_Price",
			"Img_Coin",
			"Plh_Icon",
			"Btn_Buy",
			"Txt_yiyongyou",
			"Btn_Use",
			"Txt_NowUse"
		});
	}
}
