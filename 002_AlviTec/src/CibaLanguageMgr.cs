/// <summary>
/// 旧的语言接口: 取当前场景(Scene文件, sceneName类型)的文字
/// </summary>
public class CibaLanguageMgr
{
	public static string GetText(string key)
	{
		return CibaLocalization.GetScene(key);
	}
}
