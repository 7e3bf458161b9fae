/// <summary>
/// Declares sixteen names and installs them in Awake as literals in the same order. The seven from
/// UI_StoreItem to Txt_Price repeat UI_StoreItemBase's list exactly. Img_Bg and Img_bg differ only
/// in case and are both installed. Overriding Awake must call the base version.
/// </summary>
public class UI_StoreBase : IUIWidget
{
	public const string UI_Store = "UI_Store";
	public const string Img_Bg = "Img_Bg";
	public const string Plh_bg = "Plh_bg";
	public const string Img_coin = "Img_coin";
	public const string Txt_Coin = "Txt_Coin";
	public const string Img_erjimianban = "Img_erjimianban";
	public const string Btn_Close = "Btn_Close";
	public const string Ctn_List = "Ctn_List";
	public const string UI_StoreItem = "UI_StoreItem";
	public const string Btn_Head = "Btn_Head";
	public const string Img_bg = "Img_bg";
	public const string Txt_Name = "Txt_Name";
	public const string Plh_Icon = "Plh_Icon";
	public const string Btn_Buy = "Btn_Buy";
	public const string Txt_Price = "Txt_Price";
	public const string Txt_Title = "Txt_Title";
	protected virtual void Awake()
	{
		this.Install(new string[]{
			"UI_Store",
			"Img_Bg",
			"Plh_bg",
			"Img_coin",
			"Txt_Coin",
			"Img_erjimianban",
			"Btn_Close",
			"Ctn_List",
			"UI_StoreItem",
			"Btn_Head",
			"Img_bg",
			"Txt_Name",
			"Plh_Icon",
			"Btn_Buy",
			"Txt_Price",
			"Txt_Title"
		});
	}
}
