/// <summary>
/// Declares twenty-five names and, in Awake, passes them to Install as a literal array in
/// declaration order; the literals and constants must be kept equal by hand. The sixteen names from
/// UI_UpgradeItem to Ctn_effect match UI_UpgradeItemBase's list one for one, so item names change
/// in both classes. Img_Bg and Img_bg differ only in case and are installed as two strings. An
/// overriding Awake must call the base version.
/// </summary>
public class UI_UpgradeBase : IUIWidget
{
	public const string UI_Upgrade = "UI_Upgrade";
	public const string Img_Bg = "Img_Bg";
	public const string Plh_bg = "Plh_bg";
	public const string Img_bg = "Img_bg";
	public const string Txt_Coin = "Txt_Coin";
	public const string Img_erjimianban = "Img_erjimianban";
	public const string Btn_Close = "Btn_Close";
	public const string Ctn_List = "Ctn_List";
	public const string UI_UpgradeItem = "UI_UpgradeItem";
	public const string Btn_Head = "Btn_Head";
	public const string Img_sanjikuang = "Img_sanjikuang";
	public const string Img_fengexian = "Img_fengexian";
	public const string Img_daojukuang = "Img_daojukuang";
	public const string Txt_Name = "Txt_Name";
	public const string Txt_Add = "Txt_Add";
	public const string Txt_Add_Number = "Txt_Add_Number";
	public const string Txt_Name_Number = "Txt_Name_Number";
	public const string Plh_Icon = "Plh_Icon";
	public const string Btn_Buy = "Btn_Buy";
	public const string Txt_Max = "Txt_Max";
	public const string Ctn_Price = "Ctn_Price";
	public const string Img_coin = "Img_coin";
	public const string Txt_Price = "Txt_Price";
	public const string Ctn_effect = "Ctn_effect";
	public const string Txt_Title = "Txt_Title";
	protected virtual void Awake()
	{
		this.Install(new string[]{
			"UI_Upgrade",
			"Img_Bg",
			"Plh_bg",
			"Img_bg",
			"Txt_Coin",
			"Img_erjimianban",
			"Btn_Close",
			"Ctn_List",
			"UI_UpgradeItem",
			"Btn_Head",
			"Img_sanjikuang",
			"Img_fengexian",
			"Img_daojukuang",
			"Txt_Name",
			"Txt_Add",
			"Txt_Add_Number",
			"Txt_Name_Number",
			"Plh_Icon",
			"Btn_Buy",
			"Txt_Max",
			"Ctn_Price",
			"Img_coin",
			"Txt_Price",
			"Ctn_effect",
			"Txt_Title"
		});
	}
}
