/// <summary>
/// Declares ten names and installs the same ten in Awake as literals; the same ten also appear
/// inside UI_SkinBase's list, so a rename touches both classes and both arrays.
/// </summary>
public class UI_SkinItemBase : IUIWidget
{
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
