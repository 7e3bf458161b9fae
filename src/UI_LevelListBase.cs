/// <summary>
/// Installs, in Awake, its own names together with the full set UI_LevelListItemBase installs for
/// its item, written as literals that must match the constants. Img_PREFIX and Img_COUNT stay out
/// of the list; the prefix with 0, 1 and 2 gives Img_0 to Img_2. UILevelList indexes Child with
/// UI_LevelListItem and Ctn_Levels.
/// </summary>
public class UI_LevelListBase : IUIWidget
{
	public const string UI_LevelList = "UI_LevelList";
	public const string Btn_Return = "Btn_Return";
	public const string Btn_Left = "Btn_Left";
	public const string Btn_Right = "Btn_Right";
	public const string Ctn_Levels = "Ctn_Levels";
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
	public const string Txt_Title = "Txt_Title";
	public const string Img_PREFIX = "Img_";
	public const int Img_COUNT = 3;
	protected virtual void Awake()
	{
		this.Install(new string[]{
			"UI_LevelList",
			"Btn_Return",
			"Btn_Left",
			"Btn_Right",
			"Ctn_Levels",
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
			"Btn_Head",
			"Txt_Title"
		});
	}
}
