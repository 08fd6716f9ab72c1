/// <summary>
/// Platform utility contract: initialised from a channel config, it shows messages and calls the
/// exit UI.
/// </summary>
public interface ICibaSystemUtils
{
	void Init(CibaChlCfg cfg);
	void Free();

	void ShowMessage(string msg);
	void CallExitUI();
}
