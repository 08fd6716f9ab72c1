/// <summary>
/// CibaTextLocalize所用的语言文件, 值即CibaLocalization的文件id
/// </summary>
public enum TextLocalizationType
{
    UI = CibaLocalization.UI,
}
