/// <summary>
/// Declares seven names and installs them as literals in Awake; UI_StoreBase repeats all seven, so
/// renames touch both classes.
/// </summary>
public class UI_StoreItemBase : IUIWidget
{
	public const string UI_StoreItem = "UI_StoreItem";
	public const string Btn_Head = "Btn_Head";
	public const string Img_bg = "Img_bg";
	public const string Txt_Name = "Txt_Name";
	public const string Plh_Icon = "Plh_Icon";
	public const string Btn_Buy = "Btn_Buy";
	public const string Txt_Price = "Txt_Price";
	protected virtual void Awake()
	{
		this.Install(new string[]{
			"UI_StoreItem",
			"Btn_Head",
			"Img_bg",
			"Txt_Name",
			"Plh_Icon",
			"Btn_Buy",
			"Txt_Price"
		});
	}
}
