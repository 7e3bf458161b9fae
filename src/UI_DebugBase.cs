/// <summary>
/// Declares eleven name strings as constants and, in Awake, passes the same strings, written again
/// as literals, to Install, so adding or renaming one means editing both places. A subclass that
/// overrides Awake must call the base version or Install never runs.
/// </summary>
public class UI_DebugBase : IUIWidget
{
	public const string UI_Debug = "UI_Debug";
	public const string Btn_Close = "Btn_Close";
	public const string Btn_ResetAccount = "Btn_ResetAccount";
	public const string Btn_Share = "Btn_Share";
	public const string Btn_Save = "Btn_Save";
	public const string Btn_Load = "Btn_Load";
	public const string Btn_UnlockAll = "Btn_UnlockAll";
	public const string Btn_AddGold = "Btn_AddGold";
	public const string Ctn_slowSpeed = "Ctn_slowSpeed";
	public const string Ctn_deadBottom = "Ctn_deadBottom";
	public const string Ctn_slowTime = "Ctn_slowTime";
	protected virtual void Awake()
	{
		this.Install(new string[]{
			"UI_Debug",
			"Btn_Close",
			"Btn_ResetAccount",
			"Btn_Share",
			"Btn_Save",
			"Btn_Load",
			"Btn_UnlockAll",
			"Btn_AddGold",
			"Ctn_slowSpeed",
			"Ctn_deadBottom",
			"Ctn_slowTime"
		});
	}
}
