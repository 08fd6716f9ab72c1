/// <summary>
/// 配置(商店、合同)文字所在的语言文件: VSFirstLoading中InitEnv的"Shop"文件
/// </summary>
public class LocalizationType
{
	public const int Config = CibaLocalization.UseDefineStart + 1;
}
