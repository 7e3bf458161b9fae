/// <summary>
/// Declares sixteen names and installs the same sixteen in Awake as a literal array in declaration
/// order, so constants and literals must be edited together. UI_UpgradeBase carries the same
/// sixteen inside its own list, making a third place to update. No prefix or count constants exist
/// here. An overriding Awake has to call the base version.
/// </summary>
public class UI_UpgradeItemBase : IUIWidget
{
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
	protected virtual void Awake()
	{
		this.Install(new string[]{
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
			"Ctn_effect"
		});
	}
}
