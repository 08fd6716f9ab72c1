/// <summary>
/// 模态窗口的退出结果
/// </summary>
public enum ModalDialogExitCode
{
	/// <summary>
	/// NoAction is 0, so a field of this type that was never set reads as NoAction.
	/// </summary>
	NoAction,
	OK,
	Cancel,
	Close,
	Yes,
	No,
	Abort,
	Ignore,
	Accept,
	Confirm,
	Esc,
	Exit,
	ExitAll,
	Left,
	Normal,
	Reset,
	Fire,
	FastFight,
	SwitchWindow,
	ChangeToNextPage,
	forForceUsing,
	Custom3,
	Custom6,
}

/// <summary>
/// 模态窗口退出时的回调
/// </summary>
public delegate void ModalDialogExitCallback(CibaModalDialog dlg);
