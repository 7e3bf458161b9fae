/// <summary>
/// Declares the item's names and installs them in Awake as literal strings that must match the
/// constants. Img_PREFIX plus 0 to Img_COUNT - 1 yields Img_0, Img_1 and Img_2, which are
/// installed; the prefix and count themselves are not.
/// </summary>
public class UI_LevelListItemBase : IUIWidget
{
	public const string UI_LevelListItem = "UI_LevelListItem";
	public const string Ctn_unlock = "Ctn_unlock";
	public const string Img_tongguanbg = "Img_tongguanbg";
	public const string Txt_Index = "Txt_Index";
	public const string Img_0 = "Img_0";
	public const string Img_1 = "Img_1";
	public const string Img_2 = "Img_2";
	public const string Ctn_guanka = "Ctn_guanka";
	public const string Img_bg = "Img_bg";
	public const string Img_suo = "Img_suo";
	public const string Btn_Head = "Btn_Head";
	public const string Img_PREFIX = "Img_";
	public const int Img_COUNT = 3;
	protected virtual void Awake()
	{
		this.Install(new string[]{
			"UI_LevelListItem",
			"Ctn_unlock",
			"Img_tongguanbg",
			"Txt_Index",
			"Img_0",
			"Img_1",
			"Img_2",
			"Ctn_guanka",
			"Img_bg",
			"Img_suo",
			"Btn_Head"
		});
	}
}
