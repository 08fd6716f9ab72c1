/// <summary>
/// 语言文件id: Text为通用文字(Common), Core为核心文字
/// </summary>
public class LocaleType
{
	public const int Text = CibaLocalization.Common;
	public const int Core = CibaLocalization.Core;
}
